/*
 * Reads, validates, inserts, updates and deletes rows of the Territorios table through
 * Microsoft.Data.SqlClient, opening a new connection from Modelo.Configuracao.RegraNegocio.Conexao
 * in each method. Incluir, Alterar and Excluir first call Existe, which opens its own separate
 * connection. Incluir and Alterar also run Consistir, which joins the results of ConsistirCodigo
 * and ConsistirNome. Each successful single-row write is then recorded through LoggDAL.Incluir
 * with an INCL, ALTE or EXCL tag. GetCombo and GetComboTodos build display lists, and the Alterar
 * overload taking two codes moves references from one territory code to another across several
 * tables inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// All members are static and keep no state between calls, so each method stands alone with its
    /// own connection.
    /// </summary>
    public class TerritorioDAL : Base.PersistenciaBase<Modelo.Cadastro.Territorio>
    {
        /// <summary>
        /// Looks a territory up by the Codigo already set on the argument and, when a row exists,
        /// overwrites Codigo and Nome on that same object. Returns an empty string when found and a
        /// "Não existe território" message with the code when not, so callers test the returned
        /// text rather than catching an exception. Database errors are rethrown as a new Exception
        /// carrying only the original message.
        /// </summary>
        public static string Ler(Modelo.Cadastro.Territorio territorio)
        {
            string mensagem = "";
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sql = "";
                    sql = "";
                    sql = sql + " select top 1  ";
                    sql = sql + " Codigo, Nome ";
                    sql = sql + " Nome ";
                    sql = sql + "   from Territorios ";
                    sql = sql + "  where Codigo = @Codigo ";
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", territorio.Codigo));
                    // Set inside the read loop; with top 1 the loop runs at most once, so this
                    // flag is the only signal of whether a row matched.
                    bool achou = false;
                    using (Microsoft.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achou = true;
                            territorio.Codigo = dr["Codigo"].ToString();
                            territorio.Nome = dr["Nome"].ToString();
                        }
                    }
                    if (achou == false)
                    {
                        mensagem = "Não existe território " + territorio.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TerritórioDAL - Falha na leitura de território. \n" + ex.Message);
                }

                return mensagem;

            }

        }
        /// <summary>
        /// Returns true when count(*) for the code is above zero. The code is sent exactly as
        /// given, without trimming, unlike TextoDAL.Existe.
        /// </summary>
        public static bool Existe(string territorio)
        {
            bool ret = true;
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = "select count(*) from Territorios where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", territorio));
                    // SQL Server returns count(*) as an int, which is why the direct cast works;
                    // any non-zero count keeps ret true.
                    int i = (int)cmd.ExecuteScalar();
                    if (i == 0)
                    {
                        ret = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("TerritorioDAL - Falha em ver se existe de território. \n" + ex.Message);
                }
                return ret;

            }
        }
        /// <summary>
        /// Order matters: validation runs first and throws with every message from Consistir
        /// joined, then Existe rejects an existing code, and only then is the row inserted and
        /// logged. Returns an empty string on success; every failure is an exception.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.Territorio territorio)
        {
            string erro = Consistir(territorio);

            if (erro.Equals("") == false)
            {
                throw new Exception("TerritorioDAL - Erros detectados \n" + erro);
            }

            if (Existe(territorio.Codigo))
            {
                throw new Exception("TerritorioDAL - Já existe o território.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sSQL = "";
                        sSQL = sSQL + " insert into Territorios ( ";
                        sSQL = sSQL + " Codigo, ";
                        sSQL = sSQL + " Nome ";
                        sSQL = sSQL + " ) Values ( ";
                        sSQL = sSQL + " @Codigo, ";
                        sSQL = sSQL + " @Nome ";
                        sSQL = sSQL + " )";
                        cmd.CommandText = sSQL;
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", territorio.Codigo));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", territorio.Nome));
                        cmd.ExecuteNonQuery();
                        // The log call sits in the same try as the insert, so an error here is
                        // reported with the inclusion message even though the insert has already
                        // executed; no transaction groups the two.
                        Cadastro.LoggDAL.Incluir("Territorio", territorio.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TerritórioDAL - Falha na inclusão de território. \n" + ex.Message);
                    }

                    return "";

                }
            }
        }
        /// <summary>
        /// Updates only Nome, using Codigo as the key, so a territory's code can't be changed here;
        /// the two-code overload does that. It keeps the same validate-then-Existe order as
        /// Incluir, except that a missing row is the error. The returned erro is always empty at
        /// that point, because a non-empty one has already thrown.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.Territorio territorio)
        {
            string erro = Consistir(territorio);

            if (erro.Equals("") == false)
            {
                throw new Exception("TerritorioDAL - Erros detectados \n" + erro);
            }

            if (Existe(territorio.Codigo) == false)
            {
                throw new Exception("TerritorioDAL - Não existe o território.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sSQL = "";
                        sSQL = sSQL + " update Territorios set ";
                        sSQL = sSQL + " Nome = @Nome ";
                        sSQL = sSQL + " where Codigo = @Codigo ";
                        cmd.CommandText = sSQL;
                        cmd.Connection = cn;
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", territorio.Codigo));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", territorio.Nome));
                        cmd.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("Territorio", territorio.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TerritórioDAL - Falha na alteração de território. \n" + ex.Message);
                    }

                    return erro;

                }

            }

        }
        /// <summary>
        /// Deletes by Codigo after Existe confirms the row. It doesn't run Consistir, so a code
        /// that fails the format check can still be removed if it exists. Returns an empty string
        /// on success.
        /// </summary>
        public static string Excluir(Modelo.Cadastro.Territorio territorio)
        {
            string erro = "";
            if (Existe(territorio.Codigo) == false)
            {
                throw new Exception("TerritorioDAL - Não existe o território.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        cmd.CommandText = " delete from Territorios where Codigo = @Codigo ";
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", territorio.Codigo));
                        cmd.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("Territorio", territorio.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TerritórioDAL - Falha na exclusão de território. \n" + ex.Message);
                    }

                    return erro;

                }
            }

        }
        /// <summary>
        /// Each check returns an empty string when its value is valid or a message, so the joined
        /// result is empty only when both pass; a bad code adds a line such as "Código inválido.
        /// N-1" ahead of whatever ConsistirNome returns.
        /// </summary>
        public static string Consistir(Modelo.Cadastro.Territorio local)
        {
            string ret = "";
            ret = ret + ConsistirCodigo(local.Codigo);
            ret = ret + ConsistirNome(local.Nome);
            return ret;

        }

        public static string ConsistirCodigo(string codigo)
        {
            string ret = "";
            // The trimmed code must be 1 to 16 ASCII letters or digits: "N1" and " sul01 " pass,
            // while "N-1", an empty string and 17 characters fail. Lowercase is accepted here,
            // though the two-code Alterar uppercases the new code before writing it. A null code
            // throws from Trim.
            if (System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Za-z]{1,16}$)") == false)
            {
                ret = "Código inválido. " + codigo + System.Environment.NewLine;
            }
            return ret;
        }
        /// <summary>
        /// Delegates to Modelo._Util.Util.ConsistirAlfa with a limit of 40; Consistir appends
        /// whatever it returns, so an empty string counts as valid.
        /// </summary>
        public static string ConsistirNome(string nome)
        {
            return Modelo._Util.Util.ConsistirAlfa(nome, 40);
        }

        /// <summary>
        /// Returns every territory ordered by Codigo as new model objects; an empty table gives an
        /// empty list, not null.
        /// </summary>
        public static IList<Modelo.Cadastro.Territorio> GetTable()
        {
            IList<Modelo.Cadastro.Territorio> Lista = new List<Modelo.Cadastro.Territorio>();
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sql = "";
                    sql = "";
                    sql = sql + " select  ";
                    sql = sql + " Codigo,  ";
                    sql = sql + " Nome  ";
                    sql = sql + " from Territorios ";
                    sql = sql + " order by Codigo ";
                    cmd.CommandText = sql;
                    using (Microsoft.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Cadastro.Territorio territorio = new Modelo.Cadastro.Territorio();
                            territorio.Codigo = dr["Codigo"].ToString();
                            territorio.Nome = dr["Nome"].ToString();
                            Lista.Add(territorio);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TerritorioDAL - Falha na coleta de Territorios. \n" + ex.Message);
                }

                return Lista;

            }
        }
        /// <summary>
        /// Builds a two-column DataSet for a selection list, with Nome as the display text and
        /// Codigo as the value. rtrim strips trailing padding before joining, so Nome "Norte   "
        /// with Codigo "N1 " becomes "Norte &lt;N1&gt;". The query has no order by, and the DataSet
        /// is filled by PesquisaDAL.Pesquisar, which receives null as its third argument.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds_Combo = new DataSet();
            string sql = "";
            sql = sql + " select ";
            sql = sql + " (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome,  ";
            sql = sql + " Codigo as Codigo ";
            sql = sql + " from Territorios ";
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(sql, ds_Combo, null);
            return ds_Combo;

        }
        public static DataSet GetComboTodos()
        {
            DataSet ds_Combo = new DataSet();
            string sql = "";
            sql = sql + " select ";
            sql = sql + " (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome,  ";
            sql = sql + " Codigo as Codigo ";
            sql = sql + " from Territorios ";
            sql = sql + " union ";
            sql = sql + " select ";
            sql = sql + " 'Todos' as Nome, ";
            sql = sql + " '' as Codigo ";
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(sql, ds_Combo, null);
            return ds_Combo;
        }

        /// <summary>
        /// Replaces the territory code antiga with nova in Filiais, Clifor, Vendedores and
        /// CRMProspects, in that order, and when excluir is true deletes the old Territorios row
        /// afterwards. Only nova's format is checked; neither code is looked up in Territorios.
        /// Returns an empty string once the transaction commits.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            string erro = ConsistirCodigo(nova);
            if (erro != "")
            {
                throw new Exception("TerritorioDAL - Nova territorio inválido");
            }
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    cmd.Connection = cn;
                    // Every command below runs under this transaction; SqlCommand must carry it
                    // while the connection has one open, and the Commit at the end makes all
                    // updates visible together.
                    Microsoft.Data.SqlClient.SqlTransaction trans = cn.BeginTransaction();
                    cmd.Transaction = trans;
                    // Names the step in progress, so the error message shows which table failed.
                    // The updates run in one transaction, so after a failure no table keeps the
                    // new code.
                    string oQue = "";
                    try
                    {
                        oQue = "Filiais";
                        cmd.CommandText = "update Filiais set Territorio = @Nova where Territorio = @Antiga ";
                        cmd.Parameters.Clear();
                        // The new code is uppercased and trimmed while the old one is only
                        // trimmed: antiga " n1 " and nova " n2 " match rows holding "n1" and write
                        // "N2". Parameters are cleared before each statement because the same
                        // command object is reused.
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();
                        oQue = "Clifor";
                        cmd.CommandText = "update Clifor set Territorio = @Nova where Territorio = @Antiga ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();
                        oQue = "Vendedores";
                        cmd.CommandText = "update Vendedores set Territorio = @Nova where Territorio = @Antiga ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();
                        // The label for this step is ChatChaters while the statement updates
                        // CRMProspects, so an error here is reported under ChatChaters.
                        oQue = "ChatChaters";
                        cmd.CommandText = "update CRMProspects set Territorio = @Nova where Territorio = @Antiga ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();
                        // The old row is removed only after every referencing table points at the
                        // new code, and within the same transaction.
                        if (excluir)
                        {
                            oQue = "Territorios";
                            cmd.CommandText = "delete from Territorios where Codigo = @Antiga ";
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nova", nova.ToUpper().Trim()));
                            cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Antiga", antiga.Trim()));
                            cmd.ExecuteNonQuery();
                        }
                        trans.Commit();

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TerritorioDAL - Falha na alteração global de territorio. \n" + oQue + "\n" + ex.Message);
                    }
                    return erro;
                }
            }
        }
    }
}
