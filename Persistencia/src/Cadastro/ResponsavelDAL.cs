/*
 * Reads and maintains rows of the Responsaveis table, each holding a code, a name and an
 * observation. Incluir and Alterar validate with Consistir and check existence through
 * VerSeExiste, then write a single row with one statement and no explicit transaction; Excluir
 * only checks existence. Each method opens its own connection from RegraNegocio.Conexao, writes a
 * LoggDAL entry after a successful change, and wraps database failures in a new Exception with
 * only the inner message. GetTable and GetCombo return all rows ordered by code.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo.Configuracao;
using System.Text.RegularExpressions;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Classe responsável pelo contato direto com banco.
    /// </summary>
    public class ResponsavelDAL
    {

        /// <summary>
        /// Fills the passed object in place, using its Codigo as the key. Returns an empty string
        /// when found and a not-found message otherwise.
        /// </summary>
        public static string Ler(Responsavel responsavel)
        {
            string erro = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand comd = conn.CreateCommand();
                comd.Connection = conn;

                try
                {
                    string expl = "";
                    // top 1 limits the result to one row, so the loop below runs at most once.
                    expl += " select top 1 ";
                    expl += " Codigo, ";
                    expl += " Nome, ";
                    expl += " Observacao ";
                    expl += " from Responsaveis ";
                    expl += " where Codigo = @Codigo ";
                    comd.CommandText = expl;
                    // No Parameters.Clear is needed here because the command was just created.
                    comd.Parameters.Add(new SqlParameter("@Codigo", responsavel.Codigo));

                    bool lido = false;
                    using (SqlDataReader rdr = comd.ExecuteReader())
                        while (rdr.Read())
                        {
                            lido = true;
                            responsavel.Codigo = rdr["Codigo"].ToString();
                            responsavel.Nome = rdr["Nome"].ToString();
                            responsavel.Observacao = rdr["Observacao"].ToString();
                        }
                    if (!lido)
                    {
                        erro = "Não existe o responsável " + responsavel.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ResponsavelDAL - Falha na leitura de responsável. \n" + ex.Message);
                }
                return (erro);
            }
        }

        /// <summary>
        /// Returns true unless no row has the code. The write methods call it as a separate query
        /// on its own connection.
        /// </summary>
        public static bool VerSeExiste(string codigo)
        {
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand comd = conn.CreateCommand();
                comd.Connection = conn;

                try
                {
                    comd.CommandText = "select count(*) from Responsaveis where Codigo = @Codigo ";
                    comd.Parameters.Clear();
                    comd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) is returned as an int, so the cast holds.
                    int a = (int)comd.ExecuteScalar();
                    if (a == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ResponsavelDAL - Falha na leitura rápida de responsável. \n" + ex.Message);
                }
                return (existe);
            }
        }

        /// <summary>
        /// Throws rather than returning a message when validation fails or the code already exists.
        /// On success it returns an empty string.
        /// </summary>
        public static string Incluir(Responsavel responsavel)
        {

            string erro = Consistir(responsavel);
            if (!erro.Equals(""))
            {
                throw new Exception("ResponsavelDAL - Erros detectados. \n" + erro);
            }
            if (VerSeExiste(responsavel.Codigo))
            {
                throw new Exception("ResponsavelDAL - Já existe o responsável.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The command is created before Open, which works because the connection is open
                // by the time ExecuteNonQuery runs.
                using (SqlCommand comd = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string expl = "";
                        expl += " insert into Responsaveis ( ";
                        expl += " Codigo, ";
                        expl += " Nome, ";
                        expl += " Observacao ";
                        expl += " ) Values ( ";
                        expl += " @Codigo, ";
                        expl += " @Nome, ";
                        expl += " @Observacao ";
                        expl += " )";
                        comd.CommandText = expl;
                        comd.Parameters.Clear();
                        comd.Parameters.Add(new SqlParameter("@Codigo", responsavel.Codigo));
                        comd.Parameters.Add(new SqlParameter("@Nome", responsavel.Nome));
                        comd.Parameters.Add(new SqlParameter("@Observacao", responsavel.Observacao));
                        comd.ExecuteNonQuery();
                        // Logged only after the insert succeeds; an exception raised while logging
                        // is reported as an inclusion failure.
                        LoggDAL.Incluir("Responsavel", responsavel.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ResponsavelDAL - Falha na inclusão de responsável. \n" + ex.Message);
                    }
                    return ("");
                }
            }
        }

        /// <summary>
        /// Updates the name and observation of an existing code. The code itself can't be changed
        /// here, because it is the key in the where clause.
        /// </summary>
        public static string Alterar(Responsavel responsavel)
        {
            string erro = Consistir(responsavel);
            if (!erro.Equals(""))
            {
                throw new Exception("ResponsavelDAL - Erros detectados. \n" + erro);
            }
            if (!VerSeExiste(responsavel.Codigo))
            {
                throw new Exception("ResponsavelDAL - Não existe o responsável.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comd = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string expl = "";
                        expl += " update Responsaveis set ";
                        expl += " Nome = @Nome, ";
                        expl += " Observacao = @Observacao ";
                        expl += " where Codigo = @Codigo ";
                        comd.CommandText = expl;
                        comd.Connection = conn;
                        comd.Parameters.Add(new SqlParameter("@Codigo", responsavel.Codigo));
                        comd.Parameters.Add(new SqlParameter("@Nome", responsavel.Nome));
                        comd.Parameters.Add(new SqlParameter("@Observacao", responsavel.Observacao));
                        comd.ExecuteNonQuery();
                        LoggDAL.Incluir("Responsavel", responsavel.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ResponsavelDAL - Falha na alteração de responsável. \n" + ex.Message);
                    }
                    return (erro);
                }
            }
        }

        /// <summary>
        /// Uses only the code. Nothing is validated, and no related rows in other tables are
        /// checked before deleting.
        /// </summary>
        public static string Excluir(Responsavel responsavel)
        {
            string erro = "";
            if (!VerSeExiste(responsavel.Codigo))
            {
                throw new Exception("ResponsavelDAL - Não existe o responsável.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comd = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        comd.CommandText = " delete from Responsaveis where Codigo = @Codigo ";
                        comd.Parameters.Add(new SqlParameter("@Codigo", responsavel.Codigo));
                        comd.ExecuteNonQuery();
                        LoggDAL.Incluir("Responsavel", responsavel.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        // The message includes the trimmed code so the failing record can be
                        // identified.
                        throw new Exception("ResponsavelDAL - Falha na exclusão de responsável. " + responsavel.Codigo.Trim() + "\n" + ex.Message);
                    }
                    return (erro);
                }
            }
        }

        /// <summary>
        /// Concatenates the messages of all three checks; an empty string means the record is
        /// valid.
        /// </summary>
        public static string Consistir(Responsavel responsavel)
        {
            string erro = "";
            erro += ConsistirCodigo(responsavel.Codigo);
            erro += ConsistirNome(responsavel.Nome);
            erro += ConsistirObservacao(responsavel.Observacao);
            return (erro);
        }
        public static string ConsistirCodigo(string codigo)
        {
            string erro = "";
            // The trimmed code must be 1 to 6 letters or digits in either case, unlike the
            // uppercase-only rule codes in RegraFiscalDAL. For example, "ab12" passes and "ab-12"
            // fails. A null code throws here.
            if (!Regex.IsMatch((codigo.Trim()), @"(^[0-9A-Za-z]{1,6}$)"))
            {
                erro = "Código inválido. " + codigo + Environment.NewLine;
            }
            return (erro);
        }

        public static string ConsistirNome(string x)
        {
            string erro = "";
            // Any non-empty result from Util.ConsistirAlfa with 40 marks the name invalid.
            if (!Util.ConsistirAlfa(x, 40).Equals("")) erro = "Nome invalido. " + x + Environment.NewLine;
            return (erro);
        }

        public static string ConsistirObservacao(string x)
        {
            string erro = "";
            // Uses Util.ConsistirAlfaBranco with 60, a different check from the one applied to the
            // name.
            if (!Util.ConsistirAlfaBranco(x, 60).Equals("")) erro = "Observação invalida. " + x + Environment.NewLine;
            return (erro);
        }

        /// <summary>
        /// Dá toda a tabela de responsáveis.
        /// </summary>
        public static IList<Responsavel> GetTable()
        {
            // Builds a new Responsavel for every row, ordered by code. An empty table gives an
            // empty list, not null.
            IList<Responsavel> lista = new List<Responsavel>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand comd = conn.CreateCommand();
                comd.Connection = conn;

                try
                {
                    string expl = "";
                    expl += " select  ";
                    expl += " Codigo,  ";
                    expl += " Nome,  ";
                    expl += " Observacao  ";
                    expl += " from Responsaveis ";
                    expl += " order by Codigo ";
                    comd.CommandText = expl;

                    using (SqlDataReader rdr = comd.ExecuteReader())
                        while (rdr.Read())
                        {
                            Responsavel responsavel = new Responsavel();
                            responsavel.Codigo = rdr["Codigo"].ToString();
                            responsavel.Nome = rdr["Nome"].ToString();
                            responsavel.Observacao = rdr["Observacao"].ToString();
                            lista.Add(responsavel);
                        }
                }
                catch (Exception ex)
                {
                    throw new Exception("ResponsavelDAL - Falha na coleta de observação. \n" + ex.Message);
                }
                return (lista);
            }
        }


        /// <summary>
        /// Recupera tabela para ComboBox
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet result = new DataSet();
            // order by 2 sorts on the second selected column, Codigo. Unlike the fiscal rule
            // combo, the values are returned without trimming.
            PesquisaDAL.Pesquisar(" select " + "   Nome as Nome," + "   Codigo as Codigo " + " from Responsaveis " + " order by 2 ", result, null);
            return (result);
        }
    }
}
