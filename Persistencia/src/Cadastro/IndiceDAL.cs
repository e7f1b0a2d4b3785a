/*
 * Maintains indices stored as a header row in Indices plus dated values in IndicesDatas, both
 * keyed by the same Codigo. Ler(Indice) loads the header and all its dated values through one left
 * join, while Ler(string) only reports presence, returning "" when found. Incluir and Alterar
 * validate with Consistir, check presence, write the header and then call Editar on the same
 * command and transaction, which replaces every IndicesDatas row for the code. Excluir removes the
 * rows from both tables in one transaction, and GetCombo returns the list with an extra 'Nenhum'
 * entry.
 */
namespace Persistencia.Cadastro
{
    using Microsoft.Data.SqlClient;
    using Modelo.Cadastro;
    using Modelo.Configuracao;
    using System;
    using System.Data;
    using System.Text.RegularExpressions;

    /// <summary>
    /// All members are static and there are no fields; each public write opens its own connection,
    /// and only Editar works on a command handed in by its caller.
    /// </summary>
    public class IndiceDAL
    {
        /// <summary>
        /// Fills the passed Indice in place and returns "" when the header exists or a not-found
        /// message otherwise.
        /// </summary>
        public static string Ler(Indice indice)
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
                        string sql = "";
                        sql += " select ";
                        sql += " Indices.Codigo, ";
                        sql += " Indices.Nome, ";
                        sql += " Indices.Observacao, ";
                        // With no dated values the left join still yields one row, whose coalesced
                        // CodigoData is '' and whose Data and Valor are 0.
                        sql += " coalesce(IndicesDatas.Codigo, '') as CodigoData, ";
                        sql += " coalesce(IndicesDatas.Data, 0) as Data, ";
                        sql += " coalesce(IndicesDatas.Valor, 0) as Valor ";
                        sql += "   from Indices ";
                        sql += "        left join IndicesDatas ";
                        sql += "               on IndicesDatas.Codigo = Indices.Codigo ";
                        sql += "  where Indices.Codigo = @Codigo ";

                        command.CommandText = sql;
                        command.Parameters.Add(new SqlParameter("@Codigo", indice.Codigo));
                        bool reg = false;
                        using (var reader = command.ExecuteReader())
                        {
                            // Cleared before reading so that loading the same object again does
                            // not accumulate dates.
                            indice.Datas.Clear();
                            while (reader.Read())
                            {
                                reg = true;
                                // Header fields repeat on every joined row and are reassigned each
                                // time with the same values.
                                indice.Codigo = reader["Codigo"].ToString();
                                indice.Nome = reader["Nome"].ToString();
                                indice.Observacao = reader["Observacao"].ToString();


                                // Only rows that came from a real IndicesDatas match add a date,
                                // which filters out the single placeholder row of an index with no
                                // values.
                                if (reader["Codigo"].ToString().Equals(reader["CodigoData"].ToString()))
                                {
                                    IndiceData data = new IndiceData();
                                    data.Codigo = indice.Codigo;
                                    // Data and Valor pass through their string form and are parsed
                                    // with the current culture.
                                    data.Data = DateTime.Parse(reader["Data"].ToString());
                                    data.Valor = decimal.Parse(reader["Valor"].ToString());
                                    indice.Datas.Add(data);
                                }
                            }
                        }

                        if (!reg)
                        {
                            strRetorno = "Não existe índice " + indice.Codigo;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("IndiceDAL - Falha na leitura de índices. \n" + ex.Message);

                    }
                    return strRetorno;
                }
            }
        }
        /// <summary>
        /// Presence test: returns "" when at least one Indices row has the code and "Não Existe"
        /// when the count is zero; the write methods depend on this convention.
        /// </summary>
        public static string Ler(string codigo)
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
                        command.CommandText = "select count(*) from Indices where Codigo = @Codigo ";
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
                        throw new Exception("IndiceDAL - Falha na leitura rápida de índice. \n" + ex.Message);

                    }
                    return strRetorno;
                }
            }
        }
        public static string Incluir(Indice Indice)
        {
            string strRetorno = Consistir(Indice);
            if (!strRetorno.Equals(""))
                throw new Exception("IndiceDAL - Erros detectados. \n" + strRetorno);
            // An empty result means the code is already taken, so the insert is refused.
            if (Ler(Indice.Codigo).Equals(""))
            {
                throw new Exception("IndiceDAL - Já existe o índice.");
            }
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    // The header insert and the dated values written by Editar share this
                    // transaction, so a failure in either leaves neither committed.
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            // SqlClient requires a command on a connection with a pending local
                            // transaction to name that transaction; Editar inherits it through
                            // this same command.
                            command.Transaction = transaction;
                            string sql = "";
                            sql += " insert into Indices ( ";
                            sql += " Codigo, ";
                            sql += " Nome, ";
                            sql += " Observacao ";
                            sql += " ) Values ( ";
                            sql += " @Codigo, ";
                            sql += " @Nome, ";
                            sql += " @Observacao ";
                            sql += " ) ";
                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", Indice.Codigo));
                            command.Parameters.Add(new SqlParameter("@Nome", Indice.Nome));
                            command.Parameters.Add(new SqlParameter("@Observacao", Indice.Observacao));
                            command.ExecuteNonQuery();
                            // Editar reuses this command; for a new code its first delete finds no
                            // rows, and it then inserts each date.
                            Editar(Indice, command);
                            transaction.Commit();
                            // Logged only after Commit, yet a logging failure is still caught
                            // below and reported as an inclusion failure.
                            LoggDAL.Incluir("Indice", Indice.Codigo, "INCL", "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("IndiceDAL - Falha na inclusão de índice. \n" + ex.Message);
                }
            }
            return "";
        }
        public static string Alterar(Indice Indice)
        {
            string strRetorno = Consistir(Indice);
            if (!strRetorno.Equals(""))
                throw new Exception("IndiceDAL - Erros detectados. \n" + strRetorno);
            // The index must exist; a non-empty result means no header row was found.
            if (!Ler(Indice.Codigo).Equals(""))
            {
                throw new Exception("IndiceDAL - Não existe o índice.");
            }
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            string sql = "";
                            sql += " update Indices  set ";
                            sql += " Nome = @Nome, ";
                            sql += " Observacao = @Observacao ";
                            sql += " where Codigo = @Codigo ";
                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", Indice.Codigo));
                            command.Parameters.Add(new SqlParameter("@Nome", Indice.Nome));
                            command.Parameters.Add(new SqlParameter("@Observacao", Indice.Observacao));
                            command.ExecuteNonQuery();
                            // Clears the update parameters so Editar's delete runs with only
                            // @Codex.
                            command.Parameters.Clear();
                            Editar(Indice, command);
                            transaction.Commit();
                            LoggDAL.Incluir("Indice", Indice.Codigo, "ALTE", "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("IndiceDAL - Falha na alteração de índice. \n" + ex.Message);
                }
            }
            return strRetorno;
        }
        /// <summary>
        /// Função auxiliar para incluir ou editar
        /// </summary>
        /// <param name="Indice"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string Editar(Indice Indice, SqlCommand command)
        {
            string strRetorno = "";

            try
            {

                command.CommandText = " delete from IndicesDatas " +
                " where IndicesDatas.Codigo = @Codex ";
                command.Parameters.Add(new SqlParameter("@Codex", Indice.Codigo));
                command.ExecuteNonQuery();
                command.Parameters.Clear();
                for (int i = 0; i < Indice.Datas.Count; i++)
                {
                    string sql = "";
                    sql += " insert into IndicesDatas ( ";
                    sql += " Codigo, ";
                    sql += " Data, ";
                    sql += " Valor ";
                    sql += " ) values ( ";
                    sql += " @Codigo, ";
                    sql += " @Data, ";
                    sql += " @Valor ";
                    sql += " ) ";
                    command.CommandText = sql;
                    // Each insert clears and re-adds its three parameters, since the same command
                    // is reused for every row.
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", Indice.Codigo));
                    command.Parameters.Add(new SqlParameter("@Data", Indice.Datas[i].Data));
                    command.Parameters.Add(new SqlParameter("@Valor", Indice.Datas[i].Valor));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Failures are wrapped and rethrown, the caller's catch wraps them again, and the
                // caller's Commit is not reached.
                throw new Exception("IndiceDAL - Falha na edição de índice e valor. \n" + ex.Message);
            }

            return strRetorno;
        }
        public static string Excluir(Indice Indice)
        {
            string strRetorno = "";
            // The index must exist before it is deleted.
            if (!Ler(Indice.Codigo).Equals(""))
            {
                throw new Exception("IndiceDAL - Não existe o índice.");
            }
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            // Dated values are deleted before the header, so no IndicesDatas rows
                            // stay behind for a code whose Indices row is gone; both deletes
                            // commit together.
                            command.CommandText = " delete from IndicesDatas " +
                            " where Codigo = @Codigo ";
                            command.Parameters.Add(new SqlParameter("@Codigo", Indice.Codigo));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from Indices " +
                            " where Codigo = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", Indice.Codigo));
                            command.ExecuteNonQuery();
                            transaction.Commit();
                            // Logged only after Commit.
                            LoggDAL.Incluir("Indice", Indice.Codigo, "EXCL", "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("IndiceDAL - Falha na exclusão de índice. \n" + ex.Message);
                }
            }
            return strRetorno;
        }
        /// <summary>
        /// Joins the messages for code, name, observation and every dated value, so "" means all
        /// passed; a null Codigo makes Trim throw, and that is rewrapped here as a consistency
        /// failure.
        /// </summary>
        public static string Consistir(Indice Indice)
        {
            string strRetorno = "";
            try
            {
                strRetorno = ConsistirCodigo(Indice.Codigo);
                strRetorno += ConsistirNome(Indice.Nome);
                strRetorno += ConsistirObservacao(Indice.Observacao);
                for (int i = 0; i < Indice.Datas.Count; i++)
                {
                    strRetorno += ConsistirParcela(Indice.Datas[i]);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("IndiceDAL - Falha na consistência de índice. \n" + ex.Message);
            }
            return strRetorno;
        }

        public static string ConsistirParcela(IndiceData ind)
        {
            string strRetorno = "";
            try
            {

                // Date and value are converted with ToString before validation, so the checked
                // text follows the current culture's formatting.
                strRetorno += ConsistirData(ind.Data.ToString());
                strRetorno += ConsistirValor(ind.Valor.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("IndiceDAL - Falha na consistência de valor e data de índice. \n" + ex.Message);
            }
            return strRetorno;
        }
        public static string ConsistirCodigo(string codigo)
        {
            string strRetorno = "";
            // After trimming, the code must be one to sixteen uppercase ASCII letters or digits,
            // e.g. "IGPM" passes while "igpm", "" and a seventeen-character code fail; the code is
            // stored untrimmed.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,16}$)"))
            {
                strRetorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return strRetorno;
        }
        public static string ConsistirNome(string x)
        {
            // Any non-empty answer from Util.ConsistirAlfa called with 40 is replaced by a message
            // echoing the input.
            string strRetorno = Modelo._Util.Util.ConsistirAlfa(x, 40);
            if (!strRetorno.Equals(""))
                strRetorno = "Nome inválido. " + x + Environment.NewLine;
            return strRetorno;
        }
        public static string ConsistirObservacao(string x)
        {
            // Calls Util.ConsistirAlfaBranco with 250 and follows the same replace-and-echo
            // pattern.
            string strRetorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 250);
            if (!strRetorno.Equals(""))
                strRetorno = "Observacao inválida. " + x + Environment.NewLine;
            return strRetorno;
        }
        public static string ConsistirValor(string x)
        {
            // Passes 2, 0M and 99999999 to Util.ConsistirNum; only whether it returns "" matters
            // here.
            string strRetorno = Modelo._Util.Util.ConsistirNum(x, 2, 0M, 99999999);
            if (!strRetorno.Equals(""))
                strRetorno = "Valor inválido. " + x + Environment.NewLine;
            return strRetorno;
        }
        public static string ConsistirData(string x)
        {
            // Passes 76500 and 36500 to Util.ConsistirData; a non-empty answer becomes the date
            // message.
            string strRetorno = Modelo._Util.Util.ConsistirData(x, 76500, 36500);
            if (!strRetorno.Equals(""))
                strRetorno = "Data inválida. " + x + Environment.NewLine;
            return strRetorno;
        }

        /// <summary>
        /// Coletar a tabela de Indice
        /// </summary>
        /// <returns></returns>
        public static DataSet GetCombo()
        {
            DataSet data = new DataSet();
            // The union adds a 'Nenhum' row with an empty code, and because that branch selects
            // top 1 from Indices it appears only when Indices has at least one row; union also
            // drops duplicate name and code pairs, and order by 2 sorts on Codigo, so the empty
            // code comes first.
            PesquisaDAL.Pesquisar(" select " +
            "    Nome as Nome, " +
            "    Codigo as Codigo " +
            "  from Indices " +
            "  union " +
            "  select top 1 " +
            "    'Nenhum' as Nome, " +
            "    '' as Codigo " +
            "  from Indices " +
            "  order by 2 ", data, null);
            // The caller reads the tables that the search placed in this DataSet.
            return data;
        }
    }
}
