/*
 * Reads and writes unit-of-measure records in the Unidades table of the SQL Server database
 * reached through RegraNegocio.Conexao, and offers lists of units for selection controls. The
 * single-record operations check the record with Consistir and with Existe, each on its own short
 * connection, before opening a connection for the write. Bulk insertion shares one command and
 * transaction across the list, while the code-replacement overload of Alterar rewrites the unit
 * code in many referencing tables and can then delete the old code. Failures are rethrown as plain
 * Exception objects whose message starts with "UnidadeDAL - " and carries the inner message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    public class UnidadeDAL
    {
        /// <summary>
        /// Fills the given object in place from the row whose Codigo matches, and returns "" when
        /// found or a "Não existe unidade" message when not. A missing unit is reported through the
        /// return value, not by an exception. With top 1 the loop runs at most once. An error
        /// inside the query is wrapped by the inner catch and then wrapped again by the outer one,
        /// so the final message carries both prefixes before the original text.
        /// </summary>
        public static string Ler(Unidade unidade)
        {
            string retorno = "";
            try
            {
                using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    objConexao.Open();
                    SqlCommand command = objConexao.CreateCommand();
                    command.Connection = objConexao;
                    try
                    {
                        string S = "";
                        S += " select top 1  ";
                        S += " Codigo, ";
                        S += " Nome ";
                        S += "   from Unidades ";
                        S += "  where Codigo = @Codigo ";
                        command.CommandText = S;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", unidade.Codigo));

                        bool achou = false;
                        // The flag stays false when the reader yields no row, which is how a
                        // missing code is detected.
                        using (var dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                achou = true;
                                unidade.Codigo = dataReader["Codigo"].ToString();
                                unidade.Nome = dataReader["Nome"].ToString();
                            }
                        }
                        if (!achou)
                        {
                            retorno = "Não existe unidade " + unidade.Codigo;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("UnidadeDAL - Falha na leitura de unidade. \n" + ex.Message);
                    }

                    return retorno;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("UnidadeDAL - Falha na leitura ampla de unidade. \n" + ex.Message);
            }
        }
        /// <summary>
        /// Returns true when at least one row in Unidades has this code and false when the count is
        /// zero. The code is passed as given, without trimming.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool retorno = true;
            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                objConexao.Open();
                SqlCommand command = objConexao.CreateCommand();
                command.Connection = objConexao;
                try
                {
                    command.CommandText = "select count(*) from Unidades where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // COUNT(*) comes back from SQL Server as an int, so the direct cast matches
                    // the scalar's type.
                    int contagem = (int)command.ExecuteScalar();
                    if (contagem == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("UnidadeDAL - Falha em ver se existe de unidade. \n" + ex.Message);
                }
                return retorno;
            }
        }
        /// <summary>
        /// Inserts one unit on its own connection and returns "" on success. Consistir validates
        /// only the name. The existence check runs first, on a separate connection, so a duplicate
        /// code is rejected with an exception before the insert is attempted. The insert itself is
        /// delegated to the command-based overload.
        /// </summary>
        public static string Incluir(Unidade unidade)
        {
            string retorno = Consistir(unidade);
            if (!retorno.Equals(""))
            {
                throw new Exception("UnidadeDAL - Erros detectados \n" + retorno);
            }
            if (Existe(unidade.Codigo))
            {
                throw new Exception("UnidadeDAL - Já existe a unidade.");
            }
            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = objConexao.CreateCommand())
                {
                    objConexao.Open();
                    try
                    {
                        Incluir(unidade, command);
                        // Together with the entry written inside the command-based overload, one
                        // insertion produces two INCL log calls for the same code.
                        LoggDAL.Incluir("Unidade", unidade.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("UnidadeDAL - Falha na inclusão de unidade. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }
        /// <summary>
        /// Inserts every unit in the list through one command bound to one transaction, then
        /// commits. If any insert throws, the catch rethrows before Commit, and disposing the
        /// uncommitted SqlTransaction rolls back all inserts made so far. An empty list inserts
        /// nothing but still logs and commits. Unlike the single-unit overload, no Existe check is
        /// made here, so a duplicate code fails only if the database rejects it.
        /// </summary>
        public static string Incluir(List<Unidade> unidades)
        {
            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                objConexao.Open();
                using (SqlTransaction objTransacao = objConexao.BeginTransaction())
                {
                    using (SqlCommand command = objConexao.CreateCommand())
                    {
                        // The command must carry the transaction, because SqlClient refuses to
                        // execute a command on a connection that has an open transaction unless
                        // the command is enlisted in it.
                        command.Transaction = objTransacao;
                        try
                        {
                            foreach (Unidade unidade in unidades)
                            {
                                Incluir(unidade, command);
                            }
                            LoggDAL.Incluir("Unidade", "Coleção", "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("UnidadeDAL - Falha na inclusão de coleção de unidades. \n" + ex.Message);
                        }
                        objTransacao.Commit();
                        return "";
                    }
                }
            }
        }
        /// <summary>
        /// Performs the insert on a command whose connection, opening and transaction belong to the
        /// caller, so it can run alone or inside the bulk loop. The Consistir result is computed
        /// but does not stop the insert; only the single-unit public overload rejects on validation
        /// errors.
        /// </summary>
        public static string Incluir(Unidade unidade, SqlCommand command)
        {
            string retorno = Consistir(unidade);
            try
            {
                command.CommandText = " insert into Unidades (\r\n" +
                    "   Codigo, \r\n" +
                    "   Nome\r\n" +
                    ") values (\r\n" +
                    "   @Codigo, \r\n" +
                    "   @Nome\r\n" +
                    ") ";
                // Clearing is required because the same command is reused for each item of a list,
                // and the previous item's parameters would otherwise remain.
                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@Codigo", unidade.Codigo));
                command.Parameters.Add(new SqlParameter("@Nome", unidade.Nome));
                command.ExecuteNonQuery();
                LoggDAL.Incluir("Unidade", unidade.Codigo, "INCL", "");
            }
            catch (Exception ex)
            {
                throw new Exception("UnidadeDAL - Falha na inclusão de unidade. \n" + ex.Message);
            }
            return "";
        }
        /// <summary>
        /// Updates only the Nome of an existing unit, keyed by Codigo, so the code itself cannot be
        /// changed here. Validation runs first and then an existence check on a separate
        /// connection. Either failure throws. On success it returns the empty validation result.
        /// </summary>
        public static string Alterar(Unidade unidade)
        {
            string retorno = Consistir(unidade);
            if (!retorno.Equals(""))
            {
                throw new Exception("UnidadeDAL - Erros detectados \n" + retorno);
            }
            if (!Existe(unidade.Codigo))
            {
                throw new Exception("UnidadeDAL - Não existe a unidade.");
            }
            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = objConexao.CreateCommand())
                {
                    objConexao.Open();
                    try
                    {
                        command.CommandText = " update Unidades set "
                        + " Nome = @Nome "
                        + " where Codigo = @Codigo ";
                        command.Connection = objConexao;
                        // The command is new, so its parameter collection starts empty and no
                        // Clear is needed before adding.
                        command.Parameters.Add(new SqlParameter("@Codigo", unidade.Codigo));
                        command.Parameters.Add(new SqlParameter("@Nome", unidade.Nome));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("Unidade", unidade.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("UnidadeDAL - Falha na alteração de unidade. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            string retorno = ConsistirCodigo(nova);
            if (!retorno.Equals(""))
            {
                throw new Exception("UnidadeDAL - Nova unidade inválida");
            }
            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = objConexao.CreateCommand())
                {
                    objConexao.Open();
                    command.Connection = objConexao;
                    try
                    {
                        command.CommandText = "update ComprasColetasPropostas set Unidade = @Nova where Unidade = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update ComprasSolicitacoes set Unidade = @Nova where Unidade = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update MDFE set UnidMedida = @Nova where UnidMedida = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update MVItens set Unidade = @Nova where Unidade = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update MVItensLog set Unidade = @Nova where Unidade = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PatBensCIAP set NfeUnidItem = @Nova where NfeUnidItem = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PedidosItens set Unidade = @Nova where Unidade = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update Produtos set Unidade = @Nova where Unidade = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update ProdutosCodigos set Unidade = @Nova where Unidade = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update ProdutosTerceiros set Unidade = @Nova where Unidade = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        // UnidadesConversiveis references units in two columns, so source and
                        // target codes are each rewritten by their own statement.
                        command.CommandText = "update UnidadesConversiveis set UnidadeDe = @Nova where UnidadeDe = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update UnidadesConversiveis set UnidadePara = @Nova where UnidadePara = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        // The delete runs only after all references have been moved to the new
                        // code. This method does not insert nova into Unidades.
                        if (excluir)
                        {
                            command.CommandText = "delete from Unidades where Codigo = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("UnidadeDAL - Falha na alteração global de unidade. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }
        /// <summary>
        /// Deletes one unit by code after confirming that it exists, and throws if it does not.
        /// Returns "" on success. Rows in other tables that still hold this code are not changed
        /// here; the code-replacement overload of Alterar is the method that rewrites them.
        /// </summary>
        public static string Excluir(Unidade local)
        {
            string retorno = "";
            if (!Existe(local.Codigo))
            {
                throw new Exception("UnidadeDAL - Não existe a unidade.");
            }
            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = objConexao.CreateCommand())
                {
                    objConexao.Open();
                    try
                    {
                        command.CommandText = " delete from Unidades where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", local.Codigo));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("Unidade", local.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("UnidadeDAL - Falha na exclusão de unidade. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }
        /// <summary>
        /// Collects validation messages for a unit, each ending in a newline, and returns "" when
        /// there are none. Only the name is checked; the code is not validated here.
        /// </summary>
        public static string Consistir(Unidade unidade)
        {
            string retorno = "";
            retorno += ConsistirNome(unidade.Nome);
            return retorno;
        }
        /// <summary>
        /// A code is valid only when its trimmed form is a key of the Unidade.Padroes dictionary;
        /// the message quotes the untrimmed input. A null code throws when Trim is called instead
        /// of producing a message.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string retorno = "";
            if (!Unidade.Padroes.ContainsKey(codigo.Trim()))
            {
                retorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return retorno;
        }
        /// <summary>
        /// Any non-empty result from Util.ConsistirAlfa with the limit argument 30 marks the name
        /// invalid. The specific error returned by that helper is replaced by a generic message
        /// quoting the value.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string retorno = "";
            if (!Modelo._Util.Util.ConsistirAlfa(x, 30).Equals(""))  retorno = "Nome inválido. " + x + Environment.NewLine;                                                            
            return retorno;
        }

        /// <summary>
        /// Builds the selection list from the Unidade.Padroes dictionary rather than from the
        /// database, so it offers the standard codes whether or not they are stored in Unidades.
        /// Each row keeps the key as codigo and shows "value [key]" as nome. For example, key "KG"
        /// with value "Quilograma " becomes "Quilograma [KG]". The key column itself is not
        /// trimmed.
        /// </summary>
        public static DataSet GetComboUnidades()
        {
            DataSet dataSet = new DataSet();
            DataTable dataTable = new DataTable("Unidades");
            dataTable.Columns.Add("codigo", typeof(string));
            dataTable.Columns.Add("nome", typeof(string));
            foreach (KeyValuePair<string, string> dado in Unidade.Padroes)
            {
                dataTable.Rows.Add(dado.Key, dado.Value.Trim() + " [" + dado.Key.Trim() + "]");
            }
            dataSet.Tables.Add(dataTable);
            return dataSet;
        }
        /// <summary>
        /// Builds the selection list from the rows actually stored in Unidades, ordered by code,
        /// with the same "name [code]" display text. RTRIM strips trailing padding from both fields
        /// before they are joined and returned.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dataSet = new DataSet();
            PesquisaDAL.Pesquisar(" select " +
                "   (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome, " +
                "   RTRIM(Codigo) as Codigo " +
                " from Unidades " +
                " order by Codigo ", dataSet, null);
            return dataSet;
        }
        /// <summary>
        /// Loads every stored unit into a new Unidade per row, ordered by code. An empty table
        /// yields an empty list, never null. Column values are converted with ToString, so a
        /// database null becomes an empty string.
        /// </summary>
        public static IList<Unidade> GetTable()
        {
            IList<Unidade> retorno = new List<Unidade>();
            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                objConexao.Open();
                SqlCommand command = objConexao.CreateCommand();
                command.Connection = objConexao;
                try
                {
                    string S = "";
                    S += " select  ";
                    S += " Codigo,  ";
                    S += " Nome  ";
                    S += " from Unidades ";
                    S += " order by Codigo ";
                    command.CommandText = S;
                    using (var dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            Unidade unidade = new Unidade();
                            unidade.Codigo = dataReader["Codigo"].ToString();
                            unidade.Nome = dataReader["Nome"].ToString();
                            retorno.Add(unidade);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("UnidadeDAL - Falha na coleta de Unidades. \n" + ex.Message);
                }

                return retorno;
            }
        }
    }
}
