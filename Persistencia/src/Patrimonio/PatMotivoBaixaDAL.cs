/*
 * Reads, lists, validates, inserts, updates and deletes rows of the PatMotivosBaixas table,
 * mapping the Codigo and Nome columns onto the Id and Nome of a PatMotivoBaixa. Each method opens
 * its own SqlConnection from RegraNegocio.Conexao, so calls share no connection or transaction.
 * The write methods first apply the field rules in Consistir(PatMotivoBaixa) and then the
 * existence probe Consistir(String), where an empty result means the code is present. Only after
 * both checks pass is the SQL sent and the change recorded through Cadastro.LoggDAL.Incluir.
 * Database failures come back as a new Exception whose message starts with the class name and the
 * failed operation, followed by the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Patrimonio;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo;
using Modelo._Util;

namespace Persistencia.Patrimonio
{
    public class PatMotivoBaixaDAL
    {
        /// <summary>
        /// Fills the given motivo in place from the row whose Codigo equals motivo.Id. It returns
        /// an empty string when the row is found; otherwise it returns a not-found message and
        /// leaves motivo unchanged, so callers must check the returned text rather than the object.
        /// </summary>
        public static String Ler(PatMotivoBaixa motivo)
        {
            String s = "";
            SqlDataReader dr = null;

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))

            {
                cn.Open();
                SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;

                try
                {

                    String comando = "";
                    comando += " select top 1 ";
                    comando += " Codigo, ";
                    comando += " Nome ";
                    comando += " from PatMotivosBaixas ";
                    comando += " where Codigo = @Codigo ";
                    cm.CommandText = comando;
                    cm.Parameters.Add(new SqlParameter("@Codigo", motivo.Id));
                    // The reader is opened outside any using block, so the finally below is what
                    // closes it. dr starts as null, so a failure before this point skips the Close
                    // call.
                    dr = cm.ExecuteReader();
                    bool achou = false;

                    while (dr.Read())
                    {
                        achou = true;
                        // Id is overwritten with the stored Codigo. ToString() turns a database
                        // NULL into an empty string rather than null.
                        motivo.Id = dr["Codigo"].ToString();
                        motivo.Nome = dr["Nome"].ToString();
                    }
                    if (!achou)
                    {
                        s = "Não existe o motivo de baixa do patrimônio ";
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("PatMotivoBaixaDAL - Falha na leitura de motivo de baixa de patrimônio. \n" + err.Message);
                }
                finally
                {
                    if (dr != null) dr.Close();
                    if (cn != null) cn.Close();
                }

                return s;
            }
        }


        /// <summary>
        /// Existence probe that returns an empty string when at least one row has this Codigo, and
        /// a not-found message when the count is zero. Callers use this sense directly: Incluir
        /// treats an empty result as a duplicate, while Alterar and Excluir treat a non-empty
        /// result as a missing code.
        /// </summary>
        public static String Consistir(String codigo)
        {
            String s = "";
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))

            {
                cn.Open();
                SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;

                try
                {
                    cm.CommandText = "select count(*) from PatMotivosBaixas where Codigo = @Codigo ";
                    cm.Parameters.Clear();
                    cm.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) is returned by SQL Server as an int, which is why the direct cast
                    // holds.
                    int qtd = (int)cm.ExecuteScalar();
                    if (qtd == 0)
                    {
                        s = "Não existe o motivo de baixa do patrimônio. ";
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("PatMotivoBaixaDAL - Falha na consistência rápida de motivo de baixa do patrimônio. \n" + err.Message);
                }
                finally
                {
                    if (cn != null) cn.Close();
                }

                return s;
            }
        }


        /// <summary>
        /// Validation runs before any connection is opened. Field errors are thrown with all their
        /// messages joined, and a Codigo that already exists raises the duplicate error. The method
        /// returns an empty string on success. The log entry is written after ExecuteNonQuery, so a
        /// failure inside the log call is reported with the same inclusion message even though the
        /// insert has already run.
        /// </summary>
        public static String Incluir(PatMotivoBaixa motivo)
        {
            String s = Consistir(motivo);
            if (!s.Equals(""))
            {
                throw new Exception("PatMotivoBaixaDAL - Erros detectados.\n" + s);
            }
            if (Consistir(motivo.Id).Equals(""))
            {
                throw new Exception("PatMotivoBaixaDAL - Já existe o motivo de baixa do patrimônio. ");
            }
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))

            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cn.Open();

                    try
                    {
                        String comando = "";
                        comando += " insert into PatMotivosBaixas ( ";
                        comando += " Codigo, ";
                        comando += " Nome ";
                        comando += " ) Values ( ";
                        comando += " @Codigo, ";
                        comando += " @Nome ";
                        comando += " )";
                        cm.CommandText = comando;
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Codigo", motivo.Id));
                        cm.Parameters.Add(new SqlParameter("@Nome", motivo.Nome));
                        cm.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("PatMotivoBaixa", motivo.Id, "INCL", "");
                    }
                    catch (Exception err)
                    {
                        throw new Exception("PatMotivoBaixaDAL - Falha na inclusão de motivo de baixa do patrimônio. \n" + err.Message);
                    }

                    return "";
                }
            }
        }


        /// <summary>
        /// Requires valid fields and an existing Codigo; a missing code throws a plain 'Erros
        /// detectados' without any not-found text. Only Nome is updated, keyed by Codigo. The value
        /// returned is s, which is the empty validation result at this point.
        /// </summary>
        public static String Alterar(PatMotivoBaixa motivo)
        {
            String s = Consistir(motivo);
            if (!s.Equals(""))
            {
                throw new Exception("PatMotivoBaixaDAL - Erros detectados.\n" + s);
            }
            if (!Consistir(motivo.Id).Equals(""))
            {
                throw new Exception("PatMotivoBaixaDAL - Erros detectados.");
            }
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))

            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cn.Open();

                    try
                    {
                        String comando = "";
                        comando += " update PatMotivosBaixas set ";
                        comando += " Nome = @Nome ";
                        comando += " where Codigo = @Codigo ";
                        cm.CommandText = comando;
                        cm.Connection = cn;
                        cm.Parameters.Add(new SqlParameter("@Codigo", motivo.Id));
                        cm.Parameters.Add(new SqlParameter("@Nome", motivo.Nome));
                        cm.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("PatMotivoBaixa", motivo.Id, "ALTE", "");
                    }
                    catch (Exception err)
                    {
                        throw new Exception("PatMotivoBaixaDAL - Falha na alteração de motivo de baixa do patrimônio. \n" + err.Message);
                    }

                    return s;
                }
            }
        }

        /// <summary>
        /// Checks only that the Codigo exists, not the field rules, then deletes by Codigo and logs
        /// an EXCL entry. It returns an empty string on success.
        /// </summary>
        public static String Excluir(PatMotivoBaixa motivo)
        {
            String s = "";
            if (!Consistir(motivo.Id).Equals(""))
            {
                throw new Exception("PatMotivoBaixaDAL - Não existe o motivo de baixa do patrimônio.");
            }
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))

            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cn.Open();

                    try
                    {
                        cm.CommandText = " delete from PatMotivosBaixas where Codigo = @Codigo ";
                        cm.Parameters.Add(new SqlParameter("@Codigo", motivo.Id));
                        cm.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("PatMotivoBaixa", motivo.Id, "EXCL", "");
                    }
                    catch (Exception err)
                    {
                        // motivo.Id.Trim() is evaluated inside the catch, so the message shows the
                        // code without surrounding spaces.
                        throw new Exception("PatMotivoBaixaDAL - Falha na exclusão de motivo de baixa do patrimônio com código " + motivo.Id.Trim() + "\n" + err.Message);
                    }

                    return s;
                }
            }
        }

        /// <summary>
        /// Concatenates the per-field messages so that every problem is reported at once, and an
        /// empty result means all fields passed. For example, an invalid Id and an invalid Nome
        /// give two lines, each ending with Environment.NewLine.
        /// </summary>
        public static String Consistir(PatMotivoBaixa motivo)
        {
            String s = "";

            s += ConsistirId(motivo.Id);
            s += ConsistirNome(motivo.Nome);
            return s;
        }

        /// <summary>
        /// Any non-empty result from Util.ConsistirAlfa, called with 40 as its limit argument,
        /// marks the Id as invalid, and the rejected value is echoed in the message.
        /// </summary>
        public static String ConsistirId(String x)
        {
            String s = "";
            if (Util.ConsistirAlfa(x, 40) != "")
                s = "Id inválido. " + x + Environment.NewLine;
            return s;
        }

        public static String ConsistirNome(String x)
        {
            String s = "";
            if (Util.ConsistirAlfa(x, 40) != "") s = "Descrição invalida. " + x + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Returns every row as a new PatMotivoBaixa ordered by Codigo. An empty table yields an
        /// empty list, not null.
        /// </summary>
        public static IList<PatMotivoBaixa> GetTable()
        {
            IList<PatMotivoBaixa> lista = new List<PatMotivoBaixa>();
            SqlDataReader dr = null;

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))

            {
                cn.Open();
                SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;
                try
                {
                    String comando = "";
                    comando += " select  ";
                    comando += " Codigo,  ";
                    comando += " Nome  ";
                    comando += " from PatMotivosBaixas ";
                    comando += " order by Codigo ";
                    cm.CommandText = comando;
                    dr = cm.ExecuteReader();
                    while (dr.Read())
                    {
                        PatMotivoBaixa motivo = new PatMotivoBaixa();
                        motivo.Id = dr["Codigo"].ToString();
                        motivo.Nome = dr["Nome"].ToString();
                        lista.Add(motivo);
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("PatMotivoBaixaDAL - Falha na coleta de motivos de patrimônio. \n" + err.Message);
                }
                finally
                {
                    if (dr != null) dr.Close();
                    if (cn != null) cn.Close();
                }

                return lista;
            }
        }

        /// <summary>
        /// Fills a DataSet through Cadastro.PesquisaDAL.Pesquisar and adds a 'Bem Não Baixado' row
        /// with an empty Codigo next to the stored reasons. The union also drops duplicate
        /// Nome/Codigo pairs. 'order by 2' sorts on Codigo, which places the empty-code row ahead
        /// of non-blank codes.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(
                " select " +
                "   Nome as Nome, " +
                "   Codigo as Codigo " +
                " from PatMotivosBaixas " +
                "  union " +
                " select " +
                "'Bem Não Baixado' as Nome," +
                "''  as Codigo " +
                " order by 2 ", ds, null
                );
            return ds;
        }
    }
}
