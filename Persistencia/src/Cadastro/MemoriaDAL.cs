/*
 * Keeps lists of code/value pairs in the Recentes table for each user and functionality. Ler adds
 * matching rows to the object's Memorias list. Gravar replaces the stored list by deleting the
 * pair's rows and inserting one row per tuple. Excluir deletes them. Each call opens its own
 * connection and rethrows failures as a plain Exception with a MemoriaDAL prefix.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    public class MemoriaDAL
    {

        /// <summary>
        /// Leitura das memórias, com base em codUsuario e funcionalidade
        /// </summary>
        /// <param name="recente">Memoria</param>
        /// <returns>Mensagem</returns>
        /// <exception cref="Exception"></exception>
        public static string Ler(Memoria recente)
        {
            // Always returns an empty string; finding no rows is not reported.
            string mensagem = "";
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand command = sqlConnection.CreateCommand();
                command.Connection = sqlConnection;

                try
                {
                    // A blank Usuario or Funcionalidade in a stored row matches any requested user
                    // or functionality, so shared entries are returned along with the caller's
                    // own.
                    string strSql = @"select 
     Codigo, 
     Valor 
 from Recentes 
where (Usuario = @Usuario or Usuario = '') 
  and (Funcionalidade = @Funcionalidade  or Funcionalidade = '') 
order by Usuario, Funcionalidade ";
                    command.CommandText = strSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Usuario", recente.CodUsuario.Trim()));
                    // The functionality is trimmed but not upper-cased here, unlike in Gravar and
                    // Excluir, so matching mixed-case input against the stored upper-case text
                    // depends on the column's collation.
                    command.Parameters.Add(new SqlParameter("@Funcionalidade", recente.Funcionalidade.Trim()));

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Tupla tupla = new();
                            tupla.C1 = dr["Codigo"].ToString().Trim();
                            tupla.C2 = dr["Valor"].ToString().Trim();
                            // Rows are appended without clearing Memorias first, so calling Ler
                            // twice on the same object repeats every pair.
                            recente.Memorias.Add(tupla);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("MemoriaDAL - Falha na leitura de memória. \n" + ex.Message);
                }
                return mensagem;
            }
        }

        /// <summary>
        /// Grava ou a memória informada
        /// </summary>
        /// <param name="recente">Memoria</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Gravar(Memoria recente)
        {
            using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
            using SqlCommand command = sqlConnection.CreateCommand();
            sqlConnection.Open();
            try
            {
                // Excluir antigos
                string strSql = "";
                // Only rows with this exact user and functionality are deleted, so shared rows
                // with blank columns are kept unless the caller's own values are blank.
                strSql += " delete from Recentes ";
                strSql += " where Usuario        = @Usuario ";
                strSql += "   and Funcionalidade = @Funcionalidade ";

                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Usuario", recente.CodUsuario.Trim()));
                command.Parameters.Add(new SqlParameter("@Funcionalidade", recente.Funcionalidade.ToUpper().Trim()));
                // No transaction wraps the delete and the inserts. If an insert fails, the old
                // rows are already gone and only the earlier tuples remain.
                command.ExecuteNonQuery();

                // Each tuple costs one insert. An empty Memorias list leaves nothing stored, which
                // makes Gravar act like Excluir.
                foreach (Tupla tupla in recente.Memorias)
                {
                    // Incluir novos
                    strSql = "";
                    strSql += " insert into Recentes ( ";
                    strSql += " Usuario,  ";
                    strSql += " Funcionalidade, ";
                    strSql += " Codigo, ";
                    strSql += " Valor ";
                    strSql += " ) Values ( ";
                    strSql += " @Usuario, ";
                    strSql += " @Funcionalidade, ";
                    strSql += " @Codigo, ";
                    strSql += " @Valor ";
                    strSql += " )";
                    command.CommandText = strSql;
                    // The same command object is reused, so the parameters are cleared before each
                    // insert to avoid duplicate names.
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Usuario", recente.CodUsuario.Trim()));
                    command.Parameters.Add(new SqlParameter("@Funcionalidade", recente.Funcionalidade.ToUpper().Trim()));
                    // A null code or value is stored as an empty string instead of NULL.
                    command.Parameters.Add(new SqlParameter("@Codigo", tupla.C1?.Trim() ?? ""));
                    command.Parameters.Add(new SqlParameter("@Valor", tupla.C2?.Trim() ?? ""));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("MemoriaDAL - Falha na edição de memória. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Exclui do banco de dados a memória informada
        /// </summary>
        /// <param name="recente">Memoria</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Excluir(Memoria recente)
        {
            using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
            using SqlCommand command = sqlConnection.CreateCommand();
            sqlConnection.Open();
            try
            {
                // Excluir antigos
                string strSql = "";
                strSql += " delete from Recentes ";
                strSql += " where Usuario        = @Usuario ";
                strSql += "   and Funcionalidade = @Funcionalidade ";

                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Usuario", recente.CodUsuario.Trim()));
                // The functionality is upper-cased as in Gravar, so this deletes what Gravar wrote
                // for the same inputs.
                command.Parameters.Add(new SqlParameter("@Funcionalidade", recente.Funcionalidade.ToUpper().Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("MemoriaDAL - Falha na exclusão de memória. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Exclui do banco de dados a memória informada
        /// </summary>
        /// <param name="codigoUsuario">string</param>
        /// <param name="funcionalidade">string</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Excluir(string codigoUsuario, string funcionalidade)
        {
            // Builds a temporary Memoria with only the key fields set; its Memorias list is not
            // used by Excluir.
            Memoria recente = new();
            recente.CodUsuario = codigoUsuario;
            recente.Funcionalidade = funcionalidade;
            return Excluir(recente);
        }
    }
}
