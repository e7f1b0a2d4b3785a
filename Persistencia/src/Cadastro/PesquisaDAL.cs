/*
 * Runs a caller-supplied read-only query against SQL Server and loads its rows into the given
 * DataSet. The text is stripped of control characters and backslashes, then checked for minimum
 * length, a leading SELECT or WITH, and no DELETE or UPDATE. Any failure, including these checks,
 * is rethrown as one exception carrying the inner message.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    public class PesquisaDAL
    {
        public static String Pesquisar(String comando, DataSet ds, String stringConexao = null)
        {
            // A null or empty connection string falls back to RegraNegocio.Conexao.
            stringConexao = String.IsNullOrEmpty(stringConexao) ? Modelo.Configuracao.RegraNegocio.Conexao : stringConexao;
            String msgErro = "";
            try
            {
                comando = comando.Trim();
                comando = comando.Replace(";", "?"); // Não posso aceitar ";", pois é perigoso na concatenação de comandos.
                comando = comando.Replace("\\", "");
                comando = comando.Replace('\0'.ToString(), "");
                comando = comando.Replace('\r'.ToString(), "");
                comando = comando.Replace('\x1b'.ToString(), "");
                // "SELECT 1" is exactly 8 characters and passes, while "SELECT" alone is rejected.
                if (comando.Trim().Length < 8)
                {
                    throw new Exception("PesquisaDAL - Query mal formatada - tamenho menor que o mínimo. ");
                }
                if ((!((comando.Substring(0, 6).ToUpper().Equals("SELECT"))))
                   &&
                   (!((comando.Substring(0, 7).ToUpper().Equals(" SELECT"))))
                   &&
                   (!((comando.Substring(0, 4).ToUpper().Equals("WITH"))))
                   &&
                   (!((comando.Substring(0, 5).ToUpper().Equals(" WITH")))))
                       {
                    throw new Exception("PesquisaDAL - Query mal formatada - não é um select. " + comando.Substring(0,10));
                }
                // The match ignores case and looks anywhere in the text, so a column such as
                // UPDATED_AT also causes rejection.
                if ((comando.ToUpper().Contains("DELETE")) ||
                    (comando.ToUpper().Contains("UPDATE")))
                {
                    throw new Exception("PesquisaDAL - Query mal formatada - não é um select. " + comando.Substring(0, 10));
                }
                SqlConnection qConn = new SqlConnection((stringConexao));
                SqlDataAdapter qDA = new SqlDataAdapter(comando, qConn);
                SqlCommandBuilder qCB = new SqlCommandBuilder(qDA);
                // Rows go into a table named "Pesquisa", and Fill opens and closes the connection
                // itself.
                qDA.Fill(ds, "Pesquisa");
            }
            catch (Exception ex)
            {
                throw new Exception("PesquisaDAL - Falha na leitura de pesquisa. \n" + ex.Message);
            }
            // This is always the empty string, because errors are reported only by exceptions.
            return msgErro;
        }
    }
}
