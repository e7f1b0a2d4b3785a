/*
 * Reads, lists, validates, inserts, updates and deletes rows of the PatResponsaveis table, mapping
 * the Codigo, Nome and Observacao columns onto a PatResponsavel. Every method opens its own
 * SqlConnection from RegraNegocio.Conexao inside a using block, so calls share no connection or
 * transaction. Writes run Consistir(PatResponsavel) for the field rules, then the existence probe
 * Consistir(String), where an empty result means the Codigo is present. Only then is the SQL sent
 * and the change recorded through Cadastro.LoggDAL.Incluir. Database errors are rethrown as a new
 * Exception prefixed with the class name and the failed operation.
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
    public class PatResponsavelDAL
    {
        /// <summary>
        /// Loads the Nome and Observacao fields into the given object by Codigo. It returns an
        /// empty string when the row is found, or a not-found message otherwise. The reader's using
        /// block closes the reader and the connection's using block closes the connection, so no
        /// finally block is needed here.
        /// </summary>
        public static String Ler(PatResponsavel responsavel)
        {
            String s = "";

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
                    comando += " Nome, ";
                    comando += " Observacao ";
                    comando += " from PatResponsaveis ";
                    comando += " where Codigo = @Codigo ";
                    cm.CommandText = comando;
                    cm.Parameters.Add(new SqlParameter("@Codigo", responsavel.Id));
                    bool achou = false;

                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achou = true;
                            responsavel.Id = dr["Codigo"].ToString();
                            responsavel.Nome = dr["Nome"].ToString();
                            // ToString() on a database NULL gives an empty string, so a missing
                            // Observacao arrives as "" rather than null.
                            responsavel.Observacao = dr["Observacao"].ToString();
                        }
                        if (!achou)
                        {
                            s = "Não existe o responsável do patrimônio ";
                        }
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("PatResponsavelDAL - Falha na leitura de responsável de patrimônio. \n" + err.Message);
                }

                return s;
            }
        }


        /// <summary>
        /// Returns an empty string when the Codigo exists and a not-found message when count(*) is
        /// zero. Callers read an empty result as 'present': Incluir rejects it as a duplicate,
        /// while Alterar and Excluir require it.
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
                    cm.CommandText = "select count(*) from PatResponsaveis where Codigo = @Codigo ";
                    cm.Parameters.Clear();
                    cm.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an int, so the cast does not fail for a successful
                    // query.
                    int qtd = (int)cm.ExecuteScalar();
                    if (qtd == 0)
                    {
                        s = "Não existe o responsável do patrimônio. ";
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("PatResponsavelDAL - Falha na consistência rápida de responsável do patrimônio. \n" + err.Message);
                }
                finally
                {
                    if (cn != null) cn.Close();
                }

                return s;
            }
        }


        /// <summary>
        /// Throws when the field rules fail, then throws the duplicate message when the Codigo is
        /// already stored; otherwise it inserts all three columns and returns an empty string.
        /// Unlike the update and delete log calls, this call passes the Id again as the fourth
        /// argument. A failure in the log call is reported as an inclusion failure after the insert
        /// has already run.
        /// </summary>
        public static String Incluir(PatResponsavel responsável)
        {
            String s = Consistir(responsável);
            if (!s.Equals(""))
            {
                throw new Exception("PatResponsavelDAL - Erros detectados.\n" + s);
            }
            if (Consistir(responsável.Id).Equals(""))
            {
                throw new Exception("PatResponsavelDAL - Já existe o responsável do patrimônio. ");
            }
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))

            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cn.Open();

                    try
                    {
                        String comando = "";
                        comando += " insert into PatResponsaveis ( ";
                        comando += " Codigo, ";
                        comando += " Nome, ";
                        comando += " Observacao ";
                        comando += " ) Values ( ";
                        comando += " @Codigo, ";
                        comando += " @Nome, ";
                        comando += " @Observacao ";
                        comando += " )";
                        cm.CommandText = comando;
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Codigo", responsável.Id));
                        cm.Parameters.Add(new SqlParameter("@Nome", responsável.Nome));
                        cm.Parameters.Add(new SqlParameter("@Observacao", responsável.Observacao));
                        cm.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("PatResponsavel", responsável.Id, "INCL", responsável.Id);
                    }
                    catch (Exception err)
                    {
                        throw new Exception("PatResponsavelDAL - Falha na inclusão de responsável do patrimônio. \n" + err.Message);
                    }

                    return "";
                }
            }
        }


        /// <summary>
        /// Requires valid fields and an existing Codigo, and throws 'Responsável não existe' when
        /// the code is absent. It updates Nome and Observacao keyed by Codigo, then returns s,
        /// which is empty once validation has passed.
        /// </summary>
        public static String Alterar(PatResponsavel responsavel)
        {
            String s = Consistir(responsavel);
            if (!s.Equals(""))
            {
                throw new Exception("PatResponsavelDAL - Erros detectados.\n" + s);
            }
            if (!Consistir(responsavel.Id).Equals(""))
            {
                throw new Exception("PatResponsavelDAL - Responsável não existe. ");
            }
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))

            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cn.Open();

                    try
                    {
                        String comando = "";
                        comando += " update PatResponsaveis set ";
                        comando += " Nome = @Nome, ";
                        comando += " Observacao = @Observacao ";
                        comando += " where Codigo = @Codigo ";
                        cm.CommandText = comando;
                        cm.Connection = cn;
                        cm.Parameters.Add(new SqlParameter("@Codigo", responsavel.Id));
                        cm.Parameters.Add(new SqlParameter("@Nome", responsavel.Nome));
                        cm.Parameters.Add(new SqlParameter("@Observacao", responsavel.Observacao));
                        cm.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("PatResponsavel", responsavel.Id, "ALTE", "");
                    }
                    catch (Exception err)
                    {
                        throw new Exception("PatResponsavelDAL - Falha na alteração de responsável do patrimônio. \n" + err.Message);
                    }

                    return s;
                }
            }
        }

        /// <summary>
        /// Checks only that the code exists before deleting, so the field rules are not applied
        /// here. motivo.Id is the key used for the delete, for the log entry and in the error
        /// message.
        /// </summary>
        public static String Excluir(PatResponsavel motivo)
        {
            String s = "";
            if (!Consistir(motivo.Id).Equals(""))
            {
                throw new Exception("PatResponsavelDAL - Não existe o responsável do patrimônio.");
            }
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))

            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cn.Open();

                    try
                    {
                        cm.CommandText = " delete from PatResponsaveis where Codigo = @Codigo ";
                        cm.Parameters.Add(new SqlParameter("@Codigo", motivo.Id));
                        cm.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("PatResponsavel", motivo.Id, "EXCL", "");
                    }
                    catch (Exception err)
                    {
                        // Trim() runs inside the catch, so the reported code has no surrounding
                        // spaces.
                        throw new Exception("PatResponsavelDAL - Falha na exclusão de responsável do patrimônio com código " + motivo.Id.Trim() + "\n" + err.Message);
                    }

                    return s;
                }
            }
        }

        /// <summary>
        /// Concatenates the Id, Nome and Observacao messages. For example, a bad Id and a bad
        /// Observacao give two lines, each ending with Environment.NewLine. An empty result means
        /// all three fields passed.
        /// </summary>
        public static String Consistir(PatResponsavel responsavel)
        {
            String s = "";

            s += ConsistirId(responsavel.Id);
            s += ConsistirNome(responsavel.Nome);
            s += ConsistirObservacao(responsavel.Observacao);
            return s;
        }

        /// <summary>
        /// Id is checked with 16 as the limit argument, which is smaller than the 40 used for Nome
        /// here and for the code in PatMotivoBaixaDAL.
        /// </summary>
        public static String ConsistirId(String x)
        {
            String s = "";
            if (Util.ConsistirAlfa(x, 16) != "")
                s = "Id inválido. " + x + Environment.NewLine;
            return s;
        }

        public static String ConsistirNome(String x)
        {
            String s = "";
            if (Util.ConsistirAlfa(x, 40) != "") s = "Nome invalido. " + x + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Observacao goes through Util.ConsistirAlfaBranco with 250 as its limit argument, unlike
        /// Id and Nome, which use Util.ConsistirAlfa. Any non-empty result marks the field as
        /// invalid.
        /// </summary>
        public static String ConsistirObservacao(String x)
        {
            String s = "";
            if (Util.ConsistirAlfaBranco(x, 250) != "") s = "Observação invalida. " + x + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Returns every responsible row as a new PatResponsavel ordered by Codigo. An empty table
        /// yields an empty list, and NULL columns become empty strings through ToString().
        /// </summary>
        public static IList<PatResponsavel> GetTable()
        {
            IList<PatResponsavel> lista = new List<PatResponsavel>();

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
                    comando += " Nome,  ";
                    comando += " Observacao  ";
                    comando += " from PatResponsaveis ";
                    comando += " order by Codigo ";
                    cm.CommandText = comando;
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            PatResponsavel responsavel = new PatResponsavel();
                            responsavel.Id = dr["Codigo"].ToString();
                            responsavel.Nome = dr["Nome"].ToString();
                            responsavel.Observacao = dr["Observacao"].ToString();
                            lista.Add(responsavel);
                        }
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("PatResponsavelDAL - Falha na coleta de responsáveis de patrimônio. \n" + err.Message);
                }



                return lista;
            }
        }

        /// <summary>
        /// Passes a Nome/Codigo query ordered by Codigo to Cadastro.PesquisaDAL.Pesquisar. Unlike
        /// the write-off reason combo, no placeholder row is added, so every entry comes from
        /// PatResponsaveis.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(
                " select " +
                "   Nome as Nome, " +
                "   Codigo as Codigo " +
                " from PatResponsaveis " +
                " order by Codigo ", ds, null
                );
            return ds;
        }
    }
}
