/*
 * Reads, validates and writes rows of the AvaliacoesQualificacoes table (Codigo, Nome, Peso) for
 * AvaliacaoQualificacao objects, each method opening its own connection from RegraNegocio.Conexao.
 * Incluir and Alterar run Consistir before VerSeExiste, so a record with bad fields is rejected
 * before the existence query and before the write; Excluir checks existence only. Each successful
 * write is followed by a LoggDAL.Incluir entry tagged INCL, ALTE or EXCL with the record's Id.
 * Failures are rethrown as a plain Exception whose message puts a class-name prefix before the
 * original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    public class AvaliacaoQualificacaoDAL
    {
        /// <summary>
        /// Fills local in place from the row whose Codigo equals local.Id and returns whether one
        /// was found; on false, local keeps its prior values. Peso goes through Int32.Parse on its
        /// string form, so a NULL Peso (DBNull, which prints as empty) raises a FormatException,
        /// which the catch rewraps.
        /// </summary>
        public static bool Ler(AvaliacaoQualificacao local)
        {
            bool existe = true;
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand cmd = con.CreateCommand();
                cmd.Connection = con;

                try
                {
                    String strCmd;
                    strCmd = "";
                    strCmd += " select top 1 ";
                    strCmd += " Codigo, ";
                    strCmd += " Nome, ";
                    strCmd += " Peso ";
                    strCmd += " from AvaliacoesQualificacoes ";
                    strCmd += " where Codigo = @Codigo ";
                    cmd.CommandText = strCmd;
                    cmd.Parameters.Add(new SqlParameter("@Codigo", local.Id));

                    Boolean temRegistro = false;

                    // The query returns at most one row because of top 1; the loop only copies
                    // that row and sets the flag if the row exists.
                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            temRegistro = true;
                            local.Id = dr["Codigo"].ToString();
                            local.Nome = dr["Nome"].ToString();
                            local.Peso = Int32.Parse(dr["Peso"].ToString());
                        }
                    }
                    
                    if (!temRegistro)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("AvaliacaoQualificacaoDAL - Falha na leitura de avaliação de qualificacao. \n" + ex.Message);
                }
                return existe;
            }

        }

        /// <summary>
        /// Counts rows with the given Codigo and reports whether the count is nonzero; count(*)
        /// comes back as an int, which the direct cast relies on. Incluir, Alterar and Excluir use
        /// it as their existence guard.
        /// </summary>
        public static Boolean VerSeExiste(String codigo)
        {
            bool existe = true;
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand cmd = con.CreateCommand();
                cmd.Connection = con;

                try
                {
                    cmd.CommandText = "select count(*) from AvaliacoesQualificacoes where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    int numItens = (int)cmd.ExecuteScalar();

                    if (numItens == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("AvaliacaoQualificacaoDAL - Falha na leitura rápida de qualificação. \n" + ex.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Inserts a new record. The order is: field checks via Consistir, with all messages joined
        /// into one exception, then a duplicate check, then the insert and a log entry. Returns an
        /// empty string on success; failures are thrown, not returned.
        /// </summary>
        public static String Incluir(AvaliacaoQualificacao local)
        {

            String strRes = Consistir(local);
            if (!(strRes.Equals("")))
            {
                throw new System.Exception("AvaliacaoQualificacaoDAL - Erros detectados.\n" + strRes);
            }

            if(VerSeExiste(local.Id))
            {
                throw new Exception("AvaliacaoQualificacaoDAL - Já existe a qualificação.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        string strCmd = "";
                        strCmd += " insert into AvaliacoesQualificacoes ( ";
                        strCmd += " Codigo, ";
                        strCmd += " Nome, ";
                        strCmd += " Peso ";
                        strCmd += " ) Values ( ";
                        strCmd += " @Codigo, ";
                        strCmd += " @Nome, ";
                        strCmd += " @Peso ";
                        strCmd += " )";
                        command.CommandText = strCmd;

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", local.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", local.Nome));
                        command.Parameters.Add(new SqlParameter("@Peso", local.Peso));

                        command.ExecuteNonQuery();

                        // The log entry is written only after ExecuteNonQuery returns, and a
                        // failure in either step lands in the same catch.
                        LoggDAL.Incluir("AvaliacaoQualificacao", local.Id, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("AvaliacaoQualificacaoDAL - Falha na inclusão de qualificação. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Rewrites Nome and Peso for the row keyed by local.Id, so Codigo itself cannot change
        /// here. Consistir must pass and the row must already exist. The returned strRes is empty
        /// whenever this point is reached, because a non-empty one was thrown above.
        /// </summary>
        public static String Alterar(AvaliacaoQualificacao local)
        {
            String strRes = Consistir(local);
            if (!(strRes.Equals("")))
            {
                throw new System.Exception("AvaliacaoQualificacaoDAL - Erros detectados.\n" + strRes);
            }

            if (!VerSeExiste(local.Id))
            {
                throw new System.Exception("AvaliacaoQualificacaoDAL - Não existe a qualificação.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        string strCmd = "";
                        strCmd += " update AvaliacoesQualificacoes set ";
                        strCmd += " Nome = @Nome, ";
                        strCmd += " Peso = @Peso ";
                        strCmd += " where Codigo = @Codigo ";
                        command.CommandText = strCmd;
                        command.Connection = con;
                        command.Parameters.Add(new SqlParameter("@Codigo", local.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", local.Nome));
                        command.Parameters.Add(new SqlParameter("@Peso", local.Peso));

                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("AvaliacaoQualificacao", local.Id, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("QualificacaoDAL - Falha na alteração de qualificação. \n" + ex.Message);
                    }
                    return strRes;
                }
            }
        }

        /// <summary>
        /// Deletes the row keyed by local.Id after confirming it exists; Nome and Peso are neither
        /// validated nor used.
        /// </summary>
        public static String Excluir(AvaliacaoQualificacao local)
        {
            String strRes = "";

            if (!VerSeExiste(local.Id))
            {
                throw new System.Exception("AvaliacaoQualificacaoDAL - Não existe a qualificação.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        command.CommandText = " delete from AvaliacoesQualificacoes where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", local.Id));
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("AvaliacaoQualificacao", local.Id, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("AvaliacaoQualificacaoDAL - Falha na exclusão de qualificação com código "
                            + local.Id.Trim() + "\n" + ex.Message);
                    }
                    return strRes;
                }
            }
        }

        /// <summary>
        /// Concatenates the messages of the three field checks, each ending with a newline; an
        /// empty result means the record is valid. Peso is checked as text through its ToString
        /// form.
        /// </summary>
        public static String Consistir(AvaliacaoQualificacao local)
        {
            String strRes = "";
            strRes += ConsistirCodigo(local.Id);
            strRes += ConsistirNome(local.Nome);
            strRes += ConsistirPeso(local.Peso.ToString());

            return strRes;
        }

        /// <summary>
        /// Cleans the code with Util.LimparCaracteres and then rejects it if it is empty, a single
        /// space, longer than 4 characters, or sorts after "z" under the culture-sensitive
        /// string.CompareTo. For example "A1" passes, while "zz" sorts after "z" and is rejected.
        /// The message shows the cleaned value, not the one passed in.
        /// </summary>
        public static String ConsistirCodigo(string codigo)
        {
            String strRes = "";
            codigo = Util.LimparCaracteres(codigo);
            if (codigo.Equals("") || codigo.Equals(" ") || (codigo.Length > 4) || (codigo.Length < 1) || codigo.CompareTo("z") > 0)
            {
                strRes = "Código inválido. " + codigo + Environment.NewLine;
            }
            return strRes;
        }

        public static String ConsistirNome(String x)
        {
            String strRes = "";
            // Any non-empty result from Util.ConsistirAlfa with limit 40 counts as invalid; its
            // own text is discarded and replaced by this message.
            if (!(Util.ConsistirAlfa(x, 40).Equals(""))) strRes = "Nome invalido. " + x + Environment.NewLine;
            return strRes;
        }

        public static string ConsistirPeso(string x)
        {
            string strRes = "";
            // Validates the weight as a numeric string through Util.ConsistirNum with arguments 0,
            // 0 and 999; only whether the result is empty matters.
            if (!(Util.ConsistirNum(x, 0, 0, 999).Equals(""))) strRes = "Peso invalido. " + x + Environment.NewLine;
            return strRes;
        }

        /// <summary>
        /// Loads every row, ordered by Codigo, into new objects with values left untrimmed. An
        /// empty table gives an empty list, not null. Peso parsing behaves as in Ler.
        /// </summary>
        public static IList<AvaliacaoQualificacao> GetTable()
        {
            IList<AvaliacaoQualificacao> coll = new List<AvaliacaoQualificacao>();

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand cmd = con.CreateCommand();
                cmd.Connection = con;

                try
                {
                    String strCmd;
                    strCmd = "";
                    strCmd += " select  ";
                    strCmd += "      Codigo,  ";
                    strCmd += "      Nome,  ";
                    strCmd += "      Peso  ";
                    strCmd += " from AvaliacoesQualificacoes ";
                    strCmd += " order by Codigo ";
                    cmd.CommandText = strCmd;


                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AvaliacaoQualificacao reg = new AvaliacaoQualificacao();

                            reg.Id = dr["Codigo"].ToString();
                            reg.Nome = dr["Nome"].ToString();
                            reg.Peso = Int32.Parse(dr["Peso"].ToString());
                            coll.Add(reg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("AvaliacaoQualificacaoDAL - Falha na coleta de qualificações. \n" + ex.Message);
                }
                return coll;
            }
        }

        /// <summary>
        /// Builds the Nome/Codigo rows for selection controls, ordered by Codigo, by handing the
        /// query and a new DataSet to PesquisaDAL.Pesquisar. The same DataSet object is returned.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();

            PesquisaDAL.Pesquisar(" select " +
                "   Nome as Nome, " +
                "   Codigo as Codigo " +
                " from AvaliacoesQualificacoes" +
                " order by Codigo ", ds);

            return ds;
        }
    }
}
