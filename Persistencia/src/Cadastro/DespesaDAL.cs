/*
 * Implements create, read, update and delete for expense records in the Despesas table. Each
 * method opens its own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao and disposes it
 * before returning, so calls share no state. Incluir and Alterar first run Consistir and then
 * Existe, and write only when both checks pass. Excluir runs only the Existe check. After each
 * successful write, LoggDAL.Incluir records the action. Errors are rethrown as a plain Exception
 * that carries a method-specific prefix and the inner message.
 */
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro
{
    public class DespesaDAL
    {
        /// <summary>
        /// Fills the caller's despesa in place, looked up by its Codigo, and returns an empty
        /// string on success or a message when no row matches. The object passed in is both the
        /// input and the output.
        /// </summary>
        public static string Ler(Modelo.Cadastro.Despesa despesa)
        {
            string csMsg = "";

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // The connection is opened outside the try, so a failure to connect reaches the
                // caller as the original SqlException rather than the wrapped one.
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;

                try
                {
                    string comando = "";
                    comando += " select top 1 ";
                    comando += " Codigo, ";
                    comando += " Nome, ";
                    comando += " Tipo, ";
                    comando += " TipoRateio ";
                    comando += " from Despesas ";
                    comando += "  where Codigo = @Codigo ";

                    cmd.CommandText = comando;
                    cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", despesa.Codigo));
                    bool leu = false;

                    using (Microsoft.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // Codigo and Nome are cleared before reading, so after a miss they are
                        // empty. Tipo and TipoRateio are not reset and keep whatever values the
                        // caller passed in.
                        despesa.Codigo = "";
                        despesa.Nome = "";

                        // With top 1 the loop runs at most once. The while form simply copies the
                        // single row if one exists.
                        while (dr.Read())
                        {
                            leu = true;
                            despesa.Codigo = dr["Codigo"].ToString();
                            despesa.Nome = dr["Nome"].ToString();
                            despesa.Tipo = dr["Tipo"].ToString();
                            despesa.TipoRateio = dr["TipoRateio"].ToString();

                        }
                    }

                    // The leu flag is how a miss is detected. The reader gives no row count, so
                    // this flag is the only signal.
                    if (leu == false)
                    {
                        csMsg = "Não existe despesa " + despesa.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    // Only ex.Message is kept. The inner exception and its stack trace are not
                    // attached to the new exception.
                    throw new Exception("DespesaDAL - Falha na leitura de despesa. \n" + ex.Message);
                }
                return csMsg;
            }
        }

        /// <summary>
        /// Returns the first expense whose Tipo equals the argument, as a new object, or null when
        /// none matches. Callers must check for null.
        /// </summary>
        public static Modelo.Cadastro.Despesa LerPorTipo(string tipo)
        {
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                Modelo.Cadastro.Despesa despesa = new Modelo.Cadastro.Despesa();

                try
                {
                    string comando = "";
                    comando += " select top 1 ";
                    comando += " Codigo, ";
                    comando += " Nome, ";
                    comando += " Tipo, ";
                    comando += " TipoRateio ";
                    comando += " from Despesas ";
                    // The query has no order by, so when several rows share the same Tipo, the
                    // query does not fix which of them top 1 returns.
                    comando += "  where Tipo = @Tipo ";

                    cmd.CommandText = comando;
                    cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Tipo", tipo));
                    bool leu = false;

                    using (Microsoft.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader())
                    {
                        despesa.Codigo = "";
                        despesa.Nome = "";

                        while (dr.Read())
                        {
                            leu = true;
                            despesa.Codigo = dr["Codigo"].ToString();
                            despesa.Nome = dr["Nome"].ToString();
                            despesa.Tipo = dr["Tipo"].ToString();
                            despesa.TipoRateio = dr["TipoRateio"].ToString();
                        }
                    }

                    if (leu == false)
                    {
                        // Returning from inside the using block still disposes the reader and the
                        // connection.
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("DespesaDAL - Falha na leitura de despesa. \n" + ex.Message);
                }
                return despesa;
            }
        }
        /// <summary>
        /// Reports whether any row has exactly this Codigo by comparing count(*) with zero. The
        /// value is passed unmodified, without trim or case change.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool csRetorno = true;

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;

                try
                {
                    cmd.CommandText = "select count(*) from Despesas where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", codigo));

                    Int32 csCount;
                    // For SQL Server, count(*) yields an int, so the direct cast to int matches
                    // the type ExecuteScalar returns here.
                    csCount = (int)cmd.ExecuteScalar();
                    if (csCount == 0)
                    {
                        csRetorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("DespesaDAL - Falha em ver se existe de despesa. \n" + ex.Message);
                }

                return csRetorno;
            }
        }

        /// <summary>
        /// Validates, checks for a duplicate and then inserts. It returns an empty string on
        /// success and throws on any failure, so the return value carries no error information.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.Despesa despesa)
        {
            string csMsg = Consistir(despesa);
            // Consistir returns the concatenated messages from the field checks. Any non-empty
            // text blocks the insert, and all the messages appear in the exception.
            if (!csMsg.Equals(""))
            {
                throw new Exception("DespesasDAL - Erros detectados. \n" + csMsg);
            }
            // Existe opens a separate connection, so the check and the insert are two independent
            // round trips.
            if (Existe(despesa.Codigo))
            {
                throw new Exception("DespesasDAL - Já existe a despesa.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    try
                    {
                        cn.Open();
                        string comando = "";
                        comando += " insert into Despesas ( ";
                        comando += " Codigo, ";
                        comando += " Nome, ";
                        comando += " Tipo, ";
                        comando += " TipoRateio ";
                        comando += " ) Values ( ";

                        comando += " @Codigo, ";
                        comando += " @Nome, ";
                        comando += " @Tipo, ";
                        comando += " @TipoRateio ";
                        comando += " ) ";
                        cmd.CommandText = comando;

                        cmd.Parameters.Clear();
                        // The stored values are normalised: Codigo, Tipo and TipoRateio are
                        // trimmed and upper-cased, while Nome is only trimmed. For example, Codigo
                        // " ab1 " is stored as "AB1" and Nome " Luz " as "Luz".
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", despesa.Codigo.Trim().ToUpper()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", despesa.Nome.Trim()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Tipo", despesa.Tipo.Trim().ToUpper()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoRateio", despesa.TipoRateio.Trim().ToUpper()));
                        cmd.ExecuteNonQuery();
                        // The log entry uses the action code INCL. It is written after the insert
                        // with no transaction around the two steps, so if logging throws, the row
                        // is already stored but the caller still gets the inclusion-failure
                        // exception.
                        LoggDAL.Incluir("Despesa", despesa.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("DespesaDAL - Falha na inclusão de despesa. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Updates Nome, Tipo and TipoRateio of an existing row matched by Codigo, which itself is
        /// never changed. Validation runs first, then the existence check, which throws if the row
        /// is missing.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.Despesa despesa)
        {
            string csMsg = Consistir(despesa);
            if (!csMsg.Equals(""))
            {
                throw new Exception("DespesasDAL - Erros detectados. \n" + csMsg);
            }
            if (!Existe(despesa.Codigo))
            {
                throw new Exception("DespesasDAL - Não existe a despesa.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string comando = "";
                        comando += " update Despesas set ";
                        comando += " Nome = @Nome, ";
                        comando += " Tipo = @Tipo, ";
                        comando += " TipoRateio = @TipoRateio ";
                        comando += " where Codigo = @Codigo ";

                        cmd.CommandText = comando;
                        cmd.Connection = cn;

                        cmd.Parameters.Clear();
                        // Codigo is trimmed and upper-cased in the where clause, the same way
                        // Incluir stores it, so the update matches rows written by Incluir.
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", despesa.Codigo.Trim().ToUpper()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", despesa.Nome.Trim()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("Tipo", despesa.Tipo.Trim().ToUpper()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoRateio", despesa.TipoRateio.Trim().ToUpper()));
                        cmd.ExecuteNonQuery();
                        // The update is logged with the action code ALTE.
                        LoggDAL.Incluir("Despesa", despesa.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("DespesaDAL - Falha na alteração de despesa. \n" + ex.Message);
                    }
                    // csMsg is known to be empty at this point, because non-empty validation text
                    // has already thrown.
                    return csMsg;
                }
            }
        }

        /// <summary>
        /// Deletes by Codigo after confirming the row exists. No field validation runs. The method
        /// always returns an empty string or throws.
        /// </summary>
        public static string Excluir(Modelo.Cadastro.Despesa despesa)
        {
            string csMsg = "";
            if (!Existe(despesa.Codigo))
            {
                throw new Exception("DespesasDAL - Não existe a despesa.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();

                    try
                    {
                        cmd.CommandText = " delete from Despesas where Codigo = @Codigo ";
                        // Codigo is passed exactly as held by the object, with no trim or case
                        // change, so it must match the stored value exactly.
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", despesa.Codigo));
                        cmd.ExecuteNonQuery();
                        // The deletion is logged with the action code EXCL, after the row has been
                        // removed.
                        LoggDAL.Incluir("Despesa", despesa.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("DespesaDAL - Falha na exclusão de despesa. \n" + ex.Message);
                    }

                    return csMsg;
                }
            }
        }

        /// <summary>
        /// Runs the four field checks and joins their messages. Each message ends with
        /// Environment.NewLine, so an invalid Codigo and an invalid Nome give two lines, and an
        /// empty result means every check passed.
        /// </summary>
        public static string Consistir(Modelo.Cadastro.Despesa despesa)
        {
            string erros = "";

            erros += ConsistirId(despesa.Codigo);
            erros += ConsistirNome(despesa.Nome);
            erros += ConsistirTipo(despesa.Tipo);
            erros += ConsistirTipoRateio(despesa.TipoRateio);
            return erros;
        }

        public static string ConsistirId(string prId)
        {
            string csMsg = "";
            // Util.ConsistirAlfa is called with 10 as its second argument. Any non-empty result
            // counts as a failure, and the offending value is echoed in the message.
            if (Modelo._Util.Util.ConsistirAlfa(prId, 10) != "")
                csMsg = "Id inválido. " + prId + Environment.NewLine;
            return csMsg;
        }

        public static string ConsistirNome(string prNome)
        {
            string csMsg = "";
            // Same check as ConsistirId, but with 32 as the second argument.
            if (Modelo._Util.Util.ConsistirAlfa(prNome, 32) != "")
                csMsg = "Nome inválido. " + prNome + Environment.NewLine;
            return csMsg;
        }

        public static string ConsistirTipo(string prTipo)
        {
            string csMsg = "";
            // Tipo is checked against the values in Modelo.Cadastro.Despesa.Tipos. Any non-empty
            // result from ConsistirFaixa rejects it.
            if (Modelo._Util.Util.ConsistirFaixa(prTipo, Modelo.Cadastro.Despesa.Tipos) != "")
                csMsg = "Tipo de despesa inválido. " + prTipo + Environment.NewLine;
            return csMsg;
        }

        public static string ConsistirTipoRateio(string prTipoRateio)
        {
            string csMsg = "";
            // TipoRateio is checked the same way, against Despesa.TipoRateios.
            if (Modelo._Util.Util.ConsistirFaixa(prTipoRateio, Modelo.Cadastro.Despesa.TipoRateios) != "")
                csMsg = "Tipo de rateio de despesa inválido. " + prTipoRateio + Environment.NewLine;
            return csMsg;
        }

        /// <summary>
        /// Builds a DataSet of Nome and Codigo pairs, ordered by Codigo, for lists and combo boxes.
        /// RTRIM in the SQL removes trailing padding, so the values bind without trailing spaces.
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet dsRetorno = new System.Data.DataSet();
            string csComando =
"" +
" select " +
"   RTRIM(Nome) as Nome, " +
"   RTRIM(Codigo) as Codigo " +
" from Despesas " +
" order by Codigo ";

            // PesquisaDAL.Pesquisar fills dsRetorno in place, with null as its third argument. The
            // method returns that same DataSet.
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(csComando, dsRetorno, null);
            return dsRetorno;
        }

        /// <summary>
        /// Loads every expense row, ordered by Codigo, into a new list. With no rows it returns an
        /// empty list, never null.
        /// </summary>
        public static IList<Modelo.Cadastro.Despesa> GetTable()
        {
            IList<Modelo.Cadastro.Despesa> collDespesas = new List<Modelo.Cadastro.Despesa>();

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;

                try
                {
                    string comando = "";
                    comando += " select  ";
                    comando += " Despesas.Codigo,  ";
                    comando += " Despesas.Nome,  ";
                    comando += " Despesas.Tipo, ";
                    comando += " Despesas.TipoRateio ";
                    comando += " from Despesas ";
                    comando += " order by Codigo ";

                    cmd.CommandText = comando;
                    using (Microsoft.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Cadastro.Despesa despesa = new Modelo.Cadastro.Despesa();

                            // Each field is trimmed here in C#, unlike Ler and LerPorTipo, which
                            // copy the column values as stored.
                            despesa.Codigo = dr["Codigo"].ToString().Trim();
                            despesa.Nome = dr["Nome"].ToString().Trim();
                            despesa.Tipo = dr["Tipo"].ToString().Trim();
                            despesa.TipoRateio = dr["TipoRateio"].ToString().Trim();

                            collDespesas.Add(despesa);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures while opening the connection happen outside this try and propagate
                    // unwrapped. Only query and read errors get the collection-failure prefix.
                    throw new Exception("DespesaDAL - Falha na coleta de despesas. \n" + ex.Message);
                }
                return collDespesas;
            }
        }
    }
}
