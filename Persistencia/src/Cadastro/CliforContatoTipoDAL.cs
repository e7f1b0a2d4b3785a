/*
 * Reads and writes rows of the CliforContatosTipos table, keyed by Codigo. The class has no shared
 * state: each static method builds its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao. Incluir and Alterar first run Consistir and then
 * VerSeExiste before writing, and Excluir runs only VerSeExiste, so one change opens two
 * connections in turn. After each write, the change is recorded through LoggDAL.Incluir with an
 * operation tag. Database errors are caught and thrown again as a plain Exception whose message
 * adds a class prefix to the original message.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;


namespace Persistencia.Cadastro
{
    public class CliforContatoTipoDAL
    {
        /// <summary>
        /// Fills the given object in place from the row with the same Codigo. It returns an empty
        /// string when the row is found and a message when it is not, rather than throwing.
        /// </summary>
        public static string Ler(CliForContatoTipo tipo)
        {
            string strRetorno = "";
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand cmdSel = conn.CreateCommand();
                cmdSel.Connection = conn;
                try
                {
                    string strSql = "";
                    strSql += " select top 1 Codigo, Nome ";
                    strSql += "   from CliforContatosTipos ";
                    strSql += "  where Codigo = @Codigo ";

                    cmdSel.CommandText = strSql;
                    cmdSel.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));

                    Boolean lEncontrou = false;
                    using (SqlDataReader drSel = cmdSel.ExecuteReader())
                    {
                        // "top 1" means this loop runs at most once, so the flag simply records
                        // whether a row came back.
                        while (drSel.Read())
                        {
                            lEncontrou = true;

                            tipo.Codigo = drSel["Codigo"].ToString();
                            tipo.Nome = drSel["Nome"].ToString();
                        }
                    }

                    // Significa que nao achou nada na tabela.
                    if (!lEncontrou)
                    {
                        strRetorno = "Não existe o tipo de de contato de clifor. ";
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("CliforContatoTipoDAL - Falha na leitura de tipo de contato de clifor. \n" + erro.Message);
                }

                return strRetorno;
            }
        }

        /// <summary>
        /// Returns true when count(*) for the code is greater than zero. Callers use it as a guard
        /// before insert, update and delete.
        /// </summary>
        public static Boolean VerSeExiste(String codigo)
        {
            var strRetorno = true;
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand cmdSel = conn.CreateCommand();
                cmdSel.Connection = conn;
                try
                {
                    cmdSel.CommandText = "select count(*) from CliforContatosTipos where Codigo = @Codigo ";

                    cmdSel.Parameters.Clear();
                    cmdSel.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // ExecuteScalar returns count(*) as a boxed int, so the direct cast holds, and
                    // a missing code gives 0, not null.
                    int iContador = (int)cmdSel.ExecuteScalar();
                    if (iContador == 0)
                    {
                        strRetorno = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("CliforContatoTipoDAL - Falha em ver se existe de tipo de contato de clifor. \n" + erro.Message);
                }
                return strRetorno;
            }
        }

        /// <summary>
        /// Throws instead of returning errors: validation messages, or an existing code, stop the
        /// method before any connection is opened for the insert. On success it returns an empty
        /// string.
        /// </summary>
        public static String Incluir(CliForContatoTipo tipo)
        {
            var strRetorno = Consistir(tipo);
            if (!strRetorno.Equals(""))
            {
                throw new Exception("CliforContatoTipoDAL - Erros detectados.\n" + strRetorno);
            }

            if (VerSeExiste(tipo.Codigo))
            {
                throw new Exception("CliforContatoTipoDAL - Já existe o tipo de contato de clifor.");
            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand cmdSql = conn.CreateCommand())
            {
                conn.Open();

                try
                {
                    // FlagPrincipal is not taken from the object; every new row gets 'S'.
                    cmdSql.CommandText = " insert into CliforContatosTipos "
                                         + " (Codigo, Nome, FlagPrincipal) "
                                         + " Values "
                                         + "(@Codigo, @Nome, 'S' )";

                    // The code is stored trimmed and uppercased, so " a" is saved as "A", while
                    // the existence check above and the log entry below use tipo.Codigo as given.
                    cmdSql.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo.Trim().ToUpper()));
                    cmdSql.Parameters.Add(new SqlParameter("@Nome", tipo.Nome));

                    cmdSql.ExecuteNonQuery();

                    // The log entry is written only after ExecuteNonQuery succeeds. A failure in
                    // either step lands in the same catch.
                    LoggDAL.Incluir("CliforContatoTipo", tipo.Codigo, "INCL", "");
                }
                catch (Exception erro)
                {
                    throw new Exception("CliforContatoTipoDAL - Falha na inclusão de tipo de contato de clifor. \n" + erro.Message);
                }
            }
            return "";
        }

        /// <summary>
        /// Applies the same validation and existence guards as Incluir, but requires the code to
        /// exist already.
        /// </summary>
        public static String Alterar(CliForContatoTipo local)
        {
            var strRetorno = Consistir(local);
            if (!strRetorno.Equals(""))
            {
                throw new Exception("CliforContatoTipoDAL - Erros detectados.\n" + strRetorno);
            }

            if (!VerSeExiste(local.Codigo))
            {
                throw new Exception("CliforContatoTipoDAL - Não existe o tipo de contato de clifor.");
            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand cmdSql = conn.CreateCommand())
            {
                conn.Open();

                try
                {
                    // Only Nome changes; Codigo is the row key and cannot be edited here.
                    cmdSql.CommandText = " update CliforContatosTipos set "
                                        + "  Nome = @Nome"
                                        + "  where Codigo = @Codigo ";
                    cmdSql.Connection = conn;

                    cmdSql.Parameters.Add(new SqlParameter("@Codigo", local.Codigo));
                    cmdSql.Parameters.Add(new SqlParameter("@Nome", local.Nome));

                    cmdSql.ExecuteNonQuery();

                    LoggDAL.Incluir("CliforContatoTipo", local.Codigo, "ALTE", "");
                }
                catch (Exception erro)
                {
                    throw new Exception("CliforContatoTipoDAL - Falha na alteração de tipo de contato de clifor. \n" + erro.Message);
                }

                // strRetorno is always empty at this point, because a non-empty validation result
                // has already thrown.
                return strRetorno;
            }
        }

        /// <summary>
        /// No validation runs before delete; only the existence guard does.
        /// </summary>
        public static String Excluir(CliForContatoTipo local)
        {
            var strRetorno = "";

            if (!VerSeExiste(local.Codigo))
            {
                throw new Exception("CliforContatoTipoDAL - Não existe o tipo de contato de clifor.");
            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand cmdSql = conn.CreateCommand())
            {
                conn.Open();
                try
                {
                    cmdSql.CommandText = " delete from CliforContatosTipos where Codigo = @Codigo ";

                    cmdSql.Parameters.Add(new SqlParameter("@Codigo", local.Codigo));

                    cmdSql.ExecuteNonQuery();

                    LoggDAL.Incluir("ClienteContatoTipo", local.Codigo, "EXCL", "");
                }
                catch (Exception erro)
                {
                    throw new Exception("CliforContatoTipoDAL - Falha na exclusão de tipo de contato de clifor. \n" + erro.Message);
                }

                return strRetorno;
            }
        }

        /// <summary>
        /// Concatenates the messages from each field check. An empty result means valid. Each
        /// message ends in a newline, so two failures read as two lines, for example "Código
        /// inválido. AB" followed by " Nome Inválido. ...".
        /// </summary>
        public static String Consistir(CliForContatoTipo local)
        {
            String strRetorno = "";

            strRetorno += ConsistirCodigo(local.Codigo);
            strRetorno += ConsistirNome(local.Nome);

            return strRetorno;
        }

        /// <summary>
        /// After trimming, the code must be exactly one ASCII letter or digit: " 7 " passes, while
        /// "AB", "" and "é" fail. A null code throws at Trim.
        /// </summary>
        public static String ConsistirCodigo(String codigo)
        {
            String strRetorno = "";
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Za-z]{1,1}$)"))
            {
                // The message shows the untrimmed input, so surrounding spaces appear as typed.
                strRetorno = "Código inválido. " + codigo + Environment.NewLine;
            }

            return strRetorno;
        }

        public static String ConsistirNome(String Nome)
        {
            var strRetorno = "";
            // Any non-empty result from Util.ConsistirAlfa, called with 20, is treated as a
            // failure. The text it returns is replaced by a fixed message.
            if (!Modelo._Util.Util.ConsistirAlfa(Nome, 20).Equals(""))
                strRetorno = " Nome Inválido. " + Nome + Environment.NewLine;

            return strRetorno;
        }

        /// <summary>
        /// Returns all types ordered by Codigo in a DataSet, with columns named Nome and Codigo.
        /// The query itself runs in PesquisaDAL.Pesquisar, which receives null as its third
        /// argument.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            String strSql = "";
            strSql += " select ";
            strSql += "   Nome as Nome, ";
            strSql += "   Codigo as Codigo ";
            strSql += " from CliforContatosTipos ";
            strSql += " order by Codigo ";

            PesquisaDAL.Pesquisar(strSql, ds, null);

            return ds;
        }

        /// <summary>
        /// Builds a new CliForContatoTipo for each row, ordered by Codigo. An empty table gives an
        /// empty list, not null.
        /// </summary>
        public static IList<CliForContatoTipo> GetTable()
        {
            IList<CliForContatoTipo> Lista = new List<CliForContatoTipo>();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand cmdSql = conn.CreateCommand();
                cmdSql.Connection = conn;
                try
                {
                    var strSql = "";
                    strSql += " select  ";
                    strSql += " Codigo,  ";
                    strSql += " Nome  ";
                    strSql += " from CliforContatosTipos ";
                    strSql += " order by Codigo ";

                    cmdSql.CommandText = strSql;

                    using (SqlDataReader drSql = cmdSql.ExecuteReader())
                    {
                        while (drSql.Read())
                        {
                            CliForContatoTipo tipo = new CliForContatoTipo();
                            tipo.Codigo = drSql["Codigo"].ToString();
                            tipo.Nome = drSql["Nome"].ToString();

                            Lista.Add(tipo);
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("CliforContatoTipoDAL - Falha na coleta de tipos de contatos de clifor. \n" + erro.Message);
                }

                return Lista;
            }
        }
    }
}
