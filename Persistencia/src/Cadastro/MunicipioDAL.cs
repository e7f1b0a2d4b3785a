/*
 * Reads, writes and validates municipalities in the Municipios table, keyed by Codigo, and offers
 * a reverse lookup by name and state plus a dataset for combo boxes. Incluir and Alterar run
 * Consistir first and throw with the collected messages if any check fails. They then check
 * existence with Existe, write through a separate connection and log the operation through
 * LoggDAL. Excluir skips validation and returns a message when the code is missing. Every database
 * failure is rethrown as a plain Exception carrying the original message.
 */
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia.Base;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Every member here is static and opens its own connection, so no instance state is used.
    /// </summary>
    public class MunicipioDAL : PersistenciaBase<Municipio>
    {
        /// <summary>
        /// Leitura do município correspondente ao código
        /// </summary>
        /// <param name="municipio">Municipio</param>
        /// <returns>Mensagem</returns>
        /// <exception cref="Exception">Erros em BD</exception>
        public static string Ler(Municipio municipio)
        {
            // Stays empty when a row is found; the row's values overwrite the passed object.
            string mensagem = "";
            using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
            sqlConnection.Open();
            SqlCommand command = sqlConnection.CreateCommand();
            command.Connection = sqlConnection;

            try
            {
                string strSql = "";
                strSql += " select top 1 ";
                strSql += " Codigo,  ";
                strSql += " Nome, ";
                strSql += " Pais, ";
                strSql += " Estado ";
                strSql += "   from Municipios ";
                // The lookup uses the code alone; at most one row is read because of "top 1".
                strSql += "  where Codigo = @Codigo ";
                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", municipio.Codigo));
                bool achou = false;

                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        achou = true;
                        // The values are copied untrimmed, unlike in ConsultarCodigo, which trims
                        // them.
                        municipio.Codigo = dr["Codigo"].ToString();
                        municipio.Nome = dr["Nome"].ToString();
                        municipio.Pais = dr["Pais"].ToString();
                        municipio.Estado = dr["Estado"].ToString();
                    }
                }
                if (!achou)
                {
                    // The message contains the code as supplied, since nothing was read.
                    mensagem = "Não existe município " + municipio.Codigo;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("MunicípioDAL - Falha na leitura de município. \n" + ex.Message);
            }
            return mensagem;
        }

        /// <summary>
        /// Conusulta o código do IBGE do município
        /// </summary>
        /// <param name="municipio">Municipio</param>
        /// <returns>string</returns>
        public static string ConsultarCodigo(Municipio municipio)
        {
            // Finds the code from an exact name and state pair, filling Codigo, Nome and Estado on
            // the passed object. Pais is not read here.
            string mensagem = "";
            using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
            using SqlCommand command = sqlConnection.CreateCommand();

            try
            {
                string strSql = "";
                strSql += " select top 1 ";
                strSql += " Codigo,  ";
                strSql += " Nome, ";
                strSql += " Estado ";
                strSql += "   from Municipios ";
                // The values are sent untrimmed, so stray spaces in Nome or Estado can prevent a
                // match.
                strSql += "  where Nome = @Nome ";
                strSql += "  and Estado = @Estado";
                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Nome", municipio.Nome));
                command.Parameters.Add(new SqlParameter("@Estado", municipio.Estado));
                command.Connection = sqlConnection;

                // The connection is opened inside the try here, so a failure to connect is also
                // wrapped, unlike in Ler and Existe.
                sqlConnection.Open();
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    bool achou = false;
                    while (dr.Read())
                    {
                        achou = true;
                        // A DBNull column turns into an empty string through ToString before being
                        // trimmed.
                        municipio.Codigo = dr["Codigo"]?.ToString().Trim() ?? "";
                        municipio.Nome = dr["Nome"]?.ToString().Trim() ?? "";
                        municipio.Estado = dr["Estado"]?.ToString().Trim() ?? "";
                    }
                    if (!achou)
                    {
                        // The message text depends on how Municipio overrides ToString.
                        mensagem = "Não existe localizado: " + municipio.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("MunicípioDA - Falha na leitura do código do município. \n" + ex.Message);
            }
            return mensagem;
        }

        /// <summary>
        /// Verifica se existe 
        /// </summary>
        /// <param name="codigo">string</param>
        /// <returns>bool</returns>
        /// <exception cref="Exception"></exception>
        public static bool Existe(string codigo)
        {
            // Starts as true and becomes false only when the count is zero.
            bool retorno = true;
            using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
            sqlConnection.Open();
            SqlCommand command = sqlConnection.CreateCommand();
            command.Connection = sqlConnection;

            try
            {
                command.CommandText = "select count(*) from Municipios where Codigo = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                // Counts the rows with this code; any count above zero means it exists.
                int qtd = (int)command.ExecuteScalar();
                if (qtd == 0)
                {
                    retorno = false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("MunicipioDAL - Falha na leitura rápida de municipio. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Inclusão de município no BD
        /// </summary>
        /// <param name="municipio">Municipio</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Incluir(Municipio municipio)
        {
            // Consistir
            string mensagem = Consistir(municipio);
            // Every Consistir message is included in the exception, so all invalid fields are
            // reported at once.
            if (!mensagem.Equals(""))
            {
                throw new Exception("MunicipioDAL - Erros detectados. \n" + mensagem);
            }

            // Validar se já existe?
            if (Existe(municipio.Codigo))
            {
                // A duplicate code is an error here, whereas Excluir returns a message for a
                // missing one.
                throw new Exception("MunicipioDAL - Já existe o município.");
            }

            using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
            using SqlCommand command = sqlConnection.CreateCommand();
            try
            {
                sqlConnection.Open();
                // Pais is written from the validated municipio.Pais through the @Pais parameter.
                command.CommandText = @"  insert into Municipios (
    Codigo, 
    Nome, 
    Pais, 
    Estado
  ) Values (
    @Codigo, 
    @Nome, 
    @Pais, 
    @Estado
  )";
                command.Parameters.Add(new SqlParameter("@Codigo", municipio.Codigo));
                command.Parameters.Add(new SqlParameter("@Nome", municipio.Nome));
                command.Parameters.Add(new SqlParameter("@Pais", municipio.Pais));
                command.Parameters.Add(new SqlParameter("@Estado", municipio.Estado));
                // The log entry is written only after the insert. A logging failure is reported as
                // an inclusion failure even though the row is stored.
                command.ExecuteNonQuery();

                // Logar
                LoggDAL.Incluir("Municipio", municipio.Codigo, "INCL", "");
            }
            catch (Exception ex)
            {
                throw new Exception("MunicípioDAL - Falha na inclusão de município. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Alteração de um município na tabela do BD
        /// </summary>
        /// <param name="municipio">Municipio</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Alterar(Municipio municipio)
        {
            // Consistir
            string mensagem = Consistir(municipio);
            if (!mensagem.Equals(""))
            {
                throw new Exception("MunicipioDAL - Erros detectados. \n" + mensagem);
            }

            // Validar se já existe?
            if (!Existe(municipio.Codigo))
            {
                // Alterar requires an existing code, the reverse of the check in Incluir.
                throw new Exception("MunicipioDAL - Não existe o município.");
            }

            using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
            using SqlCommand command = sqlConnection.CreateCommand();
            try
            {
                sqlConnection.Open();
                // Codigo only identifies the row; Nome, Pais and Estado are replaced, and the code
                // itself cannot be changed this way.
                command.CommandText = @"  update Municipios set 
    Nome = @Nome, 
    Pais = @Pais,
    Estado = @Estado 
  where Codigo = @Codigo";
                command.Connection = sqlConnection;
                command.Parameters.Add(new SqlParameter("@Codigo", municipio.Codigo));
                command.Parameters.Add(new SqlParameter("@Nome", municipio.Nome));
                command.Parameters.Add(new SqlParameter("@Pais", municipio.Pais));
                command.Parameters.Add(new SqlParameter("@Estado", municipio.Estado));
                // The "ALTE" log entry follows the update, under the same rule as in Incluir.
                command.ExecuteNonQuery();

                // Logar
                LoggDAL.Incluir("Municipio", municipio.Codigo, "ALTE", "");
            }
            catch (Exception ex)
            {
                throw new Exception("MunicípioDAL - Falha na alteração de município. \n" + ex.Message);
            }
            // At this point mensagem is always empty, because a non-empty value has already
            // thrown.
            return mensagem;
        }

        /// <summary>
        /// Exclusão de um município no BD
        /// </summary>
        /// <param name="municipio">Municipio</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Excluir(Municipio municipio)
        {
            // Deletion runs no Consistir checks; only the code's existence matters.
            string strMensagem = "";

            // Validar se não existe?
            if (!Existe(municipio.Codigo))
            {
                return "Não existe.";
            }

            using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
            using SqlCommand command = sqlConnection.CreateCommand();
            try
            {
                sqlConnection.Open();
                // Rows of other tables that refer to this code are not touched here.
                command.CommandText = @" delete from Municipios where Codigo = @Codigo ";
                command.Parameters.Add(new SqlParameter("@Codigo", municipio.Codigo));
                command.ExecuteNonQuery();

                // Logar
                LoggDAL.Incluir("Municipio", municipio.Codigo, "EXCL", "");
            }
            catch (Exception ex)
            {
                throw new Exception("MunicípioDAL - Falha na exclusão de minicípio. \n" + ex.Message);
            }
            return strMensagem;
        }

        /// <summary>
        /// Efetua as consistências do município
        /// </summary>
        /// <param name="municipio">Municipio</param>
        /// <returns>string</returns>
        public static string Consistir(Municipio municipio)
        {
            // All four checks run every time, and ConsistirPais makes its own database lookup
            // through PaisDAL.
            string mensagem = "";
            mensagem += ConsistirCodigo(municipio.Codigo);
            mensagem += ConsistirNome(municipio.Nome);
            mensagem += ConsistirEstado(municipio.Estado);
            mensagem += ConsistirPais(municipio.Pais);
            return mensagem;
        }

        /// <summary>
        /// Consistência do código do município
        /// </summary>
        /// <param name="x">string</param>
        /// <returns>string</returns>
        public static string ConsistirCodigo(string x)
        {
            string mensagem = "";
            // Any non-empty result from Util.ConsistirAlfa with 7 is replaced by a fixed message
            // followed by the raw code.
            if (!Util.ConsistirAlfa(x, 7).Equals("")) mensagem = "Código inválido. " + x + Environment.NewLine;
            return mensagem;
        }

        /// <summary>
        /// Consistência do estado
        /// </summary>
        /// <param name="x">string</param>
        /// <returns>string</returns>
        public static string ConsistirEstado(string x)
        {
            // The result starts as the Util.ConsistirAlfa message. It is replaced when IsEstado
            // rejects the trimmed value; otherwise that Util message is returned unchanged, even
            // when it is not empty.
            string mensagem = Util.ConsistirAlfa(x, 2);
            if (!Util.IsEstado(x.Trim()))
                mensagem = "Sigla de estado inválida." + x + Environment.NewLine;
            return mensagem;
        }

        /// <summary>
        /// Consistência do país
        /// </summary>
        /// <param name="x">string</param>
        /// <returns>string</returns>
        public static string ConsistirPais(string x)
        {
            string retorno = "";
            // The trimmed code must be found by PaisDAL.Existe; this is one database call for each
            // validation.
            if (!PaisDAL.Existe(x.Trim()))
                retorno = "Código de país inválido." + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Consistência do nome do município
        /// </summary>
        /// <param name="x">string</param>
        /// <returns>string</returns>
        public static string ConsistirNome(string x)
        {
            string mensagem = "";
            // Same pattern as ConsistirCodigo, with 40 passed to Util.ConsistirAlfa.
            if (!Util.ConsistirAlfa(x, 40).Equals("")) mensagem = "Nome inválido. " + x + Environment.NewLine;
            return mensagem;
        }

        /// <summary>
        /// Retorna DataSet com os municípios para exibição em combo
        /// </summary>
        /// <returns>DataSet</returns>
        /// <exception cref="Exception"></exception>
        public static DataSet GetCombo()
        {
            // The query aliases the columns to Nome and Codigo, orders them by code rather than by
            // name, and passes null as the third argument of PesquisaDAL.Pesquisar.
            DataSet dsMunicipios = new();
            PesquisaDAL.Pesquisar(" select    Nome as Nome,    Codigo as Codigo  from Municipios  order by Codigo ", dsMunicipios, null);
            return dsMunicipios;
        }
    }
}
