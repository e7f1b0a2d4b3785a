/*
 * Reads, inserts, updates, deletes and validates correction letters stored in the MVCce table,
 * keyed by the note's SeqNota. Every database method opens and disposes its own connection, runs
 * parameterized SQL and rethrows any failure as a plain Exception whose text is a fixed prefix
 * plus the original message. Incluir, Alterar and Excluir first call VerSeExiste, which counts
 * rows by SeqNota alone, and they write a LoggDAL entry after the statement runs. The Consistir
 * methods return message text, where an empty string means valid. Incluir and Alterar do not call
 * Consistir, so callers must validate before writing.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    public class MVCceDAL
    {
        /// <summary>
        /// Método Ler:
        ///     Recupera em uma CCe o registro correspondente à chave da Nota emitida
        /// </summary>
        /// <param name="local">CCe</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Ler(MVCce local)
        {
            // Stays empty when a row is found; the found values are written back into the passed
            // object instead of being returned.
            string mensagem = "";
            using SqlConnection sqlConnection = new(Modelo.Configuracao.RegraNegocio.Conexao);
            // The connection is opened outside the try, so a failure to open surfaces as the raw
            // SqlClient exception rather than the wrapped "Falha na leitura" one.
            sqlConnection.Open();
            SqlCommand command = sqlConnection.CreateCommand();
            command.Connection = sqlConnection;

            try
            {
                string strSql = "";
                strSql += "Select top 1 ";
                strSql += " SeqNota, ";
                strSql += " Sequencia, ";
                strSql += " Correcao, ";
                strSql += " Data, ";
                strSql += " Protocolo ";
                strSql += "From MVCce ";
                // Only SeqNota filters the row; the Sequencia passed in plays no part in the
                // lookup and is overwritten by the stored value.
                strSql += "Where SeqNota = @SeqNota ";
                command.CommandText = strSql;
                command.Parameters.Add(new SqlParameter("@SeqNota", local.SeqNota));
                bool achou = false;

                using (SqlDataReader dr = command.ExecuteReader())
                {
                    // With "top 1" this loop runs at most once, and achou records whether that
                    // happened.
                    while (dr.Read())
                    {
                        achou = true;
                        local.SeqNota = int.Parse(dr["SeqNota"].ToString());
                        local.Sequencia = int.Parse(dr["Sequencia"].ToString());
                        // The date is converted through its text form, so both ToString and Parse
                        // use the current culture's date format.
                        local.Data = DateTime.Parse(dr["Data"].ToString());
                        local.Correcao = dr["Correcao"].ToString();
                        local.Protocolo = dr["Protocolo"].ToString();
                    }
                }
                if (!achou)
                {
                    // Nothing was read, so the message shows the SeqNota and Sequencia exactly as
                    // the caller supplied them, e.g. "Não existe CCe:5/1".
                    mensagem = "Não existe CCe:" + local.SeqNota.ToString() + "/" + local.Sequencia.ToString();
                }
            }
            catch (Exception ex)
            {
                // Only the original message text is kept; the original exception is not attached
                // as the inner exception.
                throw new Exception("MVCce - Falha na leitura . \n" + ex.Message);
            }
            return mensagem;
        }

        /// <summary>
        /// Inclui uma CCe no BD
        /// </summary>
        /// <param name="cce">CCe</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Incluir(MVCce cce)
        {
            // The existence check counts rows by SeqNota only. If note 5 already has sequence 1
            // stored, inserting 5/2 also throws here, before any connection for the insert is
            // opened.
            if (VerSeExiste(cce) > 0) throw new Exception("MVCCeDal - Já existe.");

            // Inserir CCe no BD
            using SqlConnection sqlConnection = new(Modelo.Configuracao.RegraNegocio.Conexao);
            using SqlCommand command = sqlConnection.CreateCommand();
            sqlConnection.Open();
            try
            {
                // The five placeholders are filled by Parametrizar, whose parameter names must
                // match these exactly.
                command.CommandText = "insert into MVCce(SeqNota, Sequencia, Data, Correcao, Protocolo ) Values (@SeqNota, @Sequencia, @Data, @Correcao, @Protocolo)";
                Parametrizar(command, cce);
                // The log entry is written only after the insert succeeds, with the key formatted
                // as "SeqNota/Sequencia", e.g. "5/2". If logging throws, the catch reports an
                // inclusion failure even though the row is already stored.
                command.ExecuteNonQuery();

                // Logar
                LoggDAL.Incluir("CCe", cce.SeqNota.ToString() + "/" + cce.Sequencia.ToString(), "INCL", "");
            }
            catch (Exception ex)
            {
                throw new Exception("MVCCe - Falha na inclusão. \n" + ex.Message);
            }
            // A successful insert always returns an empty string; every failure throws.
            return "";
        }

        /// <summary>
        /// Alterar uma CCe no BD
        /// </summary>
        /// <param name="cce">CCe</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Alterar(MVCce cce)
        {
            string mensagem = "";
            // Unlike Incluir, a missing row is reported through the return value instead of an
            // exception.
            if (VerSeExiste(cce) == 0) return "Não existe.";

            using SqlConnection sqlConnection = new(Modelo.Configuracao.RegraNegocio.Conexao);
            using SqlCommand command = sqlConnection.CreateCommand();
            sqlConnection.Open();
            try
            {
                // The row is matched by SeqNota alone, so every row of that note receives the new
                // Sequencia, Data, Correcao and Protocolo.
                command.CommandText =
                    " update MVCce" +
                    " set " +
                    " Sequencia = @Sequencia," +
                    " Data = @Data, " +
                    " Correcao = @Correcao," +
                    " Protocolo = @Protocolo " +
                    " Where SeqNota = @SeqNota";
                command.Connection = sqlConnection;
                Parametrizar(command, cce);
                command.ExecuteNonQuery();

                // Logar
                LoggDAL.Incluir("CCe", cce.SeqNota.ToString() + "/" + cce.Sequencia.ToString(), "ALTE", "");
            }
            catch (Exception ex)
            {
                throw new Exception("MVCceDAL- Falha na alteração. \n" + ex.Message);
            }
            return mensagem;
        }

        /// <summary>
        /// Excluir uma CCe no BD
        /// </summary>
        /// <param name="cce">CCe</param>
        /// <returns>string</returns>
        /// <exception cref="Exception"></exception>
        public static string Excluir(MVCce cce)
        {
            string mensagem = "";
            // Same soft return as in Alterar when no row exists for the note.
            if (VerSeExiste(cce) == 0) return "Não existe.";

            using SqlConnection sqlConnection = new(Modelo.Configuracao.RegraNegocio.Conexao);
            using SqlCommand command = sqlConnection.CreateCommand();
            sqlConnection.Open();
            try
            {
                // The delete removes every row of the note, whatever its Sequencia. The logged key
                // still uses the Sequencia from the argument.
                command.CommandText = "Delete from MVCce Where SeqNota = @SeqNota";
                command.Parameters.Clear();
                // Only @SeqNota is referenced by the delete, so Parametrizar is not used here.
                command.Parameters.Add(new SqlParameter("@SeqNota", cce.SeqNota));
                command.ExecuteNonQuery();

                // Logar
                LoggDAL.Incluir("CCe", cce.SeqNota.ToString() + "/" + cce.Sequencia.ToString(), "EXCL", "");
            }
            catch (Exception ex)
            {
                throw new Exception("MVCceDal - Falha na exclusão. \n" + ex.Message);
            }
            return mensagem;
        }

        /// <summary>
        /// Consistir uma CCe
        /// </summary>
        /// <param name="cce">CCe</param>
        /// <returns>string</returns>
        public static string Consistir(MVCce cce)
        {
            // Each check appends its message, so several problems are reported together and an
            // empty result means every check passed.
            string mensagem = "";
            mensagem += ConsistirSeqNota(cce.SeqNota);
            mensagem += ConsistirSequencia(cce.Sequencia.ToString());
            // The DateTime is turned into culture-formatted text, which Util.ConsistirData then
            // checks as a string.
            mensagem += ConsistirData(cce.Data.ToString());
            mensagem += ConsistirCorrecao(cce.Correcao);
            return mensagem;
        }

        /// <summary>
        /// Verifica a sequência da nota da CCe
        /// </summary>
        /// <param name="seqNota">CCe</param>
        /// <returns>string</returns>
        public static string ConsistirSeqNota(int seqNota)
        {
            string mensagem = "";
            // A note number is valid only when MVDAL.Existe returns true for it, which makes this
            // check depend on that lookup each time Consistir runs.
            if (!MVDAL.Existe(seqNota))
            {
                mensagem = "Nota Inválida. " + seqNota.ToString() + Environment.NewLine;
            }
            return mensagem;
        }

        /// <summary>
        /// Consistir a sequencia de uma CCe
        /// </summary>
        /// <param name="x">CCe</param>
        /// <returns>string</returns>
        public static string ConsistirSequencia(string x)
        {
            // The Util message is returned as is, so its wording and line ending come from
            // Util.ConsistirNum and its 0, 1, 20 arguments.
            return Util.ConsistirNum(x, 0, 1, 20);
        }

        /// <summary>
        /// Consiste a data de uma CCe
        /// </summary>
        /// <param name="x">string</param>
        /// <returns>string</returns>
        public static string ConsistirData(string x)
        {
            string mensagem = "";
            // Any non-empty detail from Util.ConsistirData is replaced by a fixed message followed
            // by the raw text.
            if (!Util.ConsistirData(x, 1000, 1).Equals("")) mensagem = "Data inválida. " + x + Environment.NewLine;
            return mensagem;
        }

        /// <summary>
        /// Consiste a correção de uma CCe
        /// </summary>
        /// <param name="x">string</param>
        /// <returns>string</returns>
        public static string ConsistirCorrecao(string x)
        {
            string mensagem = "";
            x = Util.LimparCaracteres(x);
            // The length is measured after LimparCaracteres. A cleaned length of 14 gives the
            // first message, 15 to 2000 pass, and 2001 gives the second.
            if (x.Length < 15) mensagem = "A Correção deve ter mais de 15 caracteres. " + x + Environment.NewLine;
            if (x.Length > 2000) mensagem = "A Justificativa deve ter menos de 2000 caracteres. " + x + Environment.NewLine;
            return mensagem;
        }

        /// <summary>
        /// Consiste os dados da operação do cancelamento de uma CCe
        /// </summary>
        /// <param name="x">string</param>
        /// <returns>string</returns>
        public static string ConsistirOperacao(string x)
        {
            string mensagem = "";
            x = Util.LimparCaracteres(x);
            // The test is an exact, case-sensitive comparison on the cleaned text. Consistir does
            // not call this method.
            if (x != "ENTRADA" && x != "SAIDA")
                mensagem = "O conteúdo do campo operação deve ser ENTRADA ou SAIDA. " + x + Environment.NewLine;
            return mensagem;
        }

        /// <summary>
        /// Verifica se existe uma CCe com a chave informada
        /// </summary>
        /// <param name="cce">CCe</param>
        /// <returns>string</returns>
        public static string ConsistirSeExiste(MVCce cce)
        {
            string mensagem = "";
            // Any row for the note's SeqNota triggers the message, whatever its Sequencia.
            if (VerSeExiste(cce) > 0) mensagem = "Já Existe Carta de Correção com esta sequencia.";
            return mensagem;
        }

        /// <summary>
        /// Verifica se Existe um cce com a chave sintética informada 
        /// </summary>
        /// <param name="cce">CCe</param>
        /// <returns>int</returns>
        public static int VerSeExiste(MVCce cce)
        {
            // Holds the number of MVCce rows with the given SeqNota. Callers only compare it with
            // zero.
            int retorno = 0;
            using SqlConnection sqlConnection = new(Modelo.Configuracao.RegraNegocio.Conexao);
            sqlConnection.Open();
            SqlCommand command = sqlConnection.CreateCommand();
            command.Connection = sqlConnection;

            try
            {
                string strSql = "";
                strSql += "select count(*) ";
                strSql += "from MVCce ";
                strSql += "where SeqNota = @SeqNota";
                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", cce.SeqNota));
                // In SQL Server, count(*) yields an int, so the cast matches. It is 0 when the
                // note has no correction letter.
                retorno = (int)command.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("MVCCe - Falha de Verificação de existencia de CCe.\n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Método Get Query
        ///     Retorna o compo de CCe para o Pesquisador apresentar.
        /// </summary>
        /// <returns>string</returns>
        public static string GetQuery()
        {
            // The query has no where clause and ends with a space, so any text appended to it
            // stays separated.
            return "select SeqNota, Sequencia, Data, Correcao, Protocolo  from MVCce ";
        }

        /// <summary>
        /// Parametriza uma operação SQL
        /// </summary>
        /// <param name="command">SqlCommand</param>
        /// <param name="cce">CCe</param>
        private static void Parametrizar(SqlCommand command, MVCce cce)
        {
            // All five parameters are added to a freshly created command. The update uses @SeqNota
            // in its where clause and the insert uses it as a column value.
            command.Parameters.Add(new SqlParameter("@SeqNota", cce.SeqNota));
            command.Parameters.Add(new SqlParameter("@Sequencia", cce.Sequencia));
            command.Parameters.Add(new SqlParameter("@Data", cce.Data));
            command.Parameters.Add(new SqlParameter("@Correcao", cce.Correcao));
            command.Parameters.Add(new SqlParameter("@Protocolo", cce.Protocolo));
        }
    }
}
