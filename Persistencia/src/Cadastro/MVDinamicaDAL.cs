/*
 * Reads, inserts and lists MVDinamica rows, and holds validation helpers that report problems as
 * text rather than exceptions. Each data method opens its own connection from RegraNegocio.Conexao
 * and wraps any failure in a new Exception that carries only the inner message. Each Consistir
 * method returns an empty string when the value passes and a line ending in Environment.NewLine
 * when it fails, and Consistir concatenates these for an MVCce.
 */
using System;
using Modelo.Cadastro;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.Cadastro {
    public class MVDinamicaDAL {
        /// <summary>
        /// Fills the fields of din in place from the row whose Seq equals din.Seq. It returns an
        /// empty string when the row exists and a "does not exist" message otherwise, so callers
        /// must check the text instead of catching an exception.
        /// </summary>
        public static string Ler(MVDinamica din) {
            string RetornoTXT = "";
            SqlDataReader sqlReader = null;

            using (SqlConnection sqlConexao = new SqlConnection(RegraNegocio.Conexao)) {
                sqlConexao.Open();
                SqlCommand sqlCommand = sqlConexao.CreateCommand();
                sqlCommand.Connection = sqlConexao;
                try {
                    String strSql = "";
                           strSql += " select top 1 ";
                           strSql += " Seq, ";
                           strSql += " SeqNota, ";
                           strSql += " Edicao, ";
                           strSql += " Status, ";
                           strSql += " Motivo, ";
                           strSql += " Mensagem ";
                           strSql += "From MVDinamica ";
                           strSql += "Where Seq = @Seq ";
                    sqlCommand.CommandText = strSql;
                    // The value bound to @Seq is taken from din.Seq and compared with the Seq
                    // column.
                    sqlCommand.Parameters.Add(new SqlParameter("@Seq", din.Seq));
                    sqlReader = sqlCommand.ExecuteReader();
                    bool registroExiste = false;
                    while (sqlReader.Read()) {
                        registroExiste = true;
                        // Values are parsed from their string form: a NULL column becomes an empty
                        // string, which makes int.Parse or DateTime.Parse throw and ends up in the
                        // wrapped exception. DateTime.Parse uses the current culture.
                        din.SeqNota = int.Parse(sqlReader["SeqNota"].ToString());
                        din.Edicao = DateTime.Parse(sqlReader["Edicao"].ToString());
                        din.Status = sqlReader["Status"].ToString();
                        din.Motivo = sqlReader["Motivo"].ToString();
                        din.Mensagem = sqlReader["Mensagem"].ToString();
                    }

                    // Because the SELECT uses top 1, the loop runs at most once; the flag only
                    // records whether it ran.
                    if (!registroExiste) {
                        RetornoTXT = "Não existe a dinâmica: " + din.Seq.ToString();
                    }

                } catch (Exception ex) {

                    throw new Exception("MVDinamicaDAL - Falha na leitura . \n" + ex.Message);
                }
                finally {
                    if (sqlReader != null) {
                        sqlReader.Close();
                    }
                }
                return RetornoTXT;
            }
        }

        /// <summary>
        /// Seq is not supplied, so the database must produce it. Trim is called on Status, Motivo
        /// and Mensagem, so a null in any of them raises an exception before the insert, which is
        /// caught and wrapped like a database error. Returns an empty string on success.
        /// </summary>
        public static string Incluir(MVDinamica din) {
            using (SqlConnection sqlConexao = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand sqlCommand = sqlConexao.CreateCommand()) {
                    sqlConexao.Open();
                    try {
                        sqlCommand.CommandText = "insert into MVDinamica(SeqNota, Edicao, Status, Motivo, Mensagem ) Values (@SeqNota, @Edicao, @Status, @Motivo, @Mensagem)";
                        sqlCommand.Parameters.Add(new SqlParameter("@SeqNota", din.SeqNota));
                        sqlCommand.Parameters.Add(new SqlParameter("@Edicao", din.Edicao));
                        sqlCommand.Parameters.Add(new SqlParameter("@Status", din.Status.Trim()));
                        sqlCommand.Parameters.Add(new SqlParameter("@Motivo", din.Motivo.Trim()));
                        sqlCommand.Parameters.Add(new SqlParameter("@Mensagem", din.Mensagem.Trim()));
                        sqlCommand.ExecuteNonQuery();
                    } catch (Exception ex) {
                        throw new Exception("MVDinamica - Falha na inclusão. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }


        /// <summary>
        /// Runs every check regardless of earlier failures, so the result may list several
        /// problems, one per line. An empty string means the record passed all checks.
        /// </summary>
        public static string Consistir(MVCce cce) {
            string RetornoTXT = "";

            RetornoTXT += ConsistirSeqNota(cce.SeqNota);
            RetornoTXT += ConsistirSequencia(cce.Sequencia.ToString());
            RetornoTXT += ConsistirData(cce.Data.ToString());
            RetornoTXT += ConsistirCorrecao(cce.Correcao);

            return RetornoTXT;
        }

        public static string ConsistirSeqNota(int seqNota) {
            string RetornoTXT = "";
            // Validity depends only on MVDAL.Existe returning true for the number.
            if (!MVDAL.Existe(seqNota)) {
                RetornoTXT = "Nota Inválida. " + seqNota.ToString() + Environment.NewLine;
            }
            return RetornoTXT;
        }

        public static string ConsistirSequencia(string x) {
            return Util.ConsistirNum(x, 0, 1, 20);
        }

        public static string ConsistirData(string x) {
            string RetornoTXT = "";
            // Any non-empty text from Util.ConsistirData counts as failure and is replaced by this
            // method's own message.
            if (!Util.ConsistirData(x, 1000, 1).Equals(""))
                RetornoTXT = "Data inválida. " + x + Environment.NewLine;
            return RetornoTXT;
        }

        public static string ConsistirCorrecao(string x) {
            string RetornoTXT = "";
            x = Util.LimparCaracteres(x);
            // The length is measured after LimparCaracteres. Exactly 15 characters passes, and the
            // two checks cannot both apply, so at most one message is returned.
            if (x.Length < 15)
                RetornoTXT = "A Correção deve ter mais de 15 caracteres. " + x + Environment.NewLine;
            if (x.Length > 2000)
                RetornoTXT = "A Justificativa deve ter menos de 2000 caracteres. " + x + Environment.NewLine;
            return RetornoTXT;
        }
        public static string ConsistirOperacao(string x) {
            string RetornoTXT = "";
            x = Util.LimparCaracteres(x);

            // The comparison is ordinal and case-sensitive, so only the exact uppercase words,
            // after cleaning, pass.
            if (x != "ENTRADA" && x != "SAIDA")
                RetornoTXT = "O conteúdo do campo operação deve ser ENTRADA ou SAIDA. " + x + Environment.NewLine;
            return RetornoTXT;
        }


        /// <summary>
        /// Returns the base SELECT with no WHERE or ORDER BY, leaving any filtering to the caller.
        /// </summary>
        public static string GetQuery() {
            string strSql = "";
                   strSql += "select Seq, SeqNota, Edicao, Status, Motivo, Mensagem  from MVDinamica ";
            return strSql;
            
        }

    }
}
