/*
 * Keeps number ranges in the MVInutilizacoes table, one row per number, keyed by Filial, Serie,
 * Numero and Modelo. Consistir and the ConsistirX methods only build message strings, where empty
 * means valid. They are never called by Incluir, Alterar or Excluir. The write methods run their
 * own range checks through VerSeExiste and VerSeExisteNota and throw on conflicts. Every method
 * opens its own connection from RegraNegocio.Conexao. Database errors are rethrown as a plain
 * Exception carrying a prefixed message. Each successful write logs through LoggDAL.Incluir, keyed
 * by Filial/Serie/NumeroIni.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;

namespace Persistencia.Cadastro
{
    public class MVInutilizacaoDAL
    {

        /// <summary>
        /// Looks up a single row using Filial, Serie, NumeroIni and Modelo, ignoring NumeroFin. It
        /// copies the columns back into the same inut object. It returns an empty string when a row
        /// is found, or a not-found message otherwise.
        /// </summary>
        public static string Ler(MVInutilizacao inut)
        {
            string msg = "";

            // The reader is declared outside the try so the finally can close it. It stays null if
            // ExecuteReader throws, which is why the finally checks it first.
            SqlDataReader reader = null;

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();

                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;

                try
                {
                    string sql = "";
                    sql = sql + "Select top 1 ";
                    sql = sql + " Filial, ";
                    sql = sql + " Serie, ";
                    sql = sql + " Numero, ";
                    sql = sql + " Modelo, ";
                    sql = sql + " Data, ";
                    sql = sql + " Justificativa, ";
                    sql = sql + " Operacao, ";
                    sql = sql + " Protocolo  ";
                    sql = sql + "From MVInutilizacoes ";
                    sql = sql + "Where Filial = @Filial ";
                    sql = sql + "  and Serie  = @Serie ";
                    sql = sql + "  and Numero = @Numero ";
                    sql = sql + "  and Modelo = @Modelo ";
                    sqlCommand.CommandText = sql;

                    sqlCommand.Parameters.Add(new SqlParameter("@Filial", inut.Filial));
                    sqlCommand.Parameters.Add(new SqlParameter("@Serie", inut.Serie));
                    sqlCommand.Parameters.Add(new SqlParameter("@Numero", inut.NumeroIni));
                    sqlCommand.Parameters.Add(new SqlParameter("@Modelo", inut.Modelo));


                    reader = sqlCommand.ExecuteReader();

                    bool localizou = false;

                    // Because the query uses top 1, the body runs at most once; localizou records
                    // whether any row came back.
                    while (reader.Read())
                    {
                        localizou = true;
                        inut.Filial = Util.ConverteParaString(reader["Filial"]);
                        inut.Serie = Util.ConverteParaString(reader["Serie"]);
                        inut.NumeroIni = Util.ConverteParaInteiro(reader["Numero"]);
                        inut.Modelo = Util.ConverteParaString(reader["Modelo"]);
                        inut.Data = Util.ConverteParaData(reader["Data"]);
                        inut.Justificativa = Util.ConverteParaString(reader["Justificativa"]);
                        inut.Operacao = Util.ConverteParaString(reader["Operacao"]);
                        inut.Protocolo = Util.ConverteParaString(reader["Protocolo"]);
                    }

                    if (!localizou)
                    {
                        // When nothing is read, inut still holds the caller's values, so the
                        // message echoes what was searched for.
                        msg = "Não existe Inutilização:" + inut.Filial + "/" + inut.Serie + "/" + inut.NumeroIni.ToString();
                    }
                }
                catch (Exception err)
                {
                    // Any failure is wrapped here, including a conversion error from Util. A
                    // missing row is not an error; it comes back as the message.
                    throw new Exception("MVInutilizacao - Falha na leitura . \n" + err.Message);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }

            return msg;
        }
        /// <summary>
        /// Throws if any number from NumeroIni to NumeroFin already has a row for the branch and
        /// series, whatever its Modelo. It also throws if an MV row with FlagEmissao 'P' falls in
        /// the range. On success it returns an empty string.
        /// </summary>
        public static string Incluir(MVInutilizacao inut)
        {
            if (VerSeExiste(inut) > 0)
                throw new Exception("MVInutilizacaoDal - Já existe.");

            if (VerSeExisteNota(inut) > 0)
                throw new Exception("Existem notas cadastradas nesta faixa de numeração.");

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();

                    try
                    {
                        // One row is stored for each number from NumeroIni to NumeroFin, so the
                        // range checks find every voided number.
                        sqlCommand.CommandText = "insert into MVInutilizacoes (Filial, Serie, Numero, Modelo, Data, Justificativa, Operacao, Protocolo ) Values (@Filial, @Serie, @Numero, @Modelo, @Data, @Justificativa, @Operacao, @Protocolo)";

                        // Parametrizar adds @Numero only once. The loop below overwrites its
                        // value, so one command and one parameter set serve every insert.
                        Parametrizar(sqlCommand, inut);

                        // Example: NumeroIni 10 and NumeroFin 12 runs three inserts, for 10, 11
                        // and 12. If NumeroIni is greater than NumeroFin, nothing is inserted but
                        // the log entry is still written. No transaction is opened, so each insert
                        // stands alone: a failure on 11 leaves 10 stored.
                        for (int numero = inut.NumeroIni; numero <= inut.NumeroFin; numero++)
                        {
                            sqlCommand.Parameters["@Numero"].Value = numero;
                            sqlCommand.ExecuteNonQuery();
                        }

                        // The log key records only the first number of the range.
                        LoggDAL.Incluir("Inutilizacao", inut.Filial + "/" + inut.Serie + "/" + inut.NumeroIni.ToString(), "INCL", "");
                    }
                    catch (Exception err)
                    {
                        throw new Exception("MVInutilizacao - Falha na inclusão. \n" + err.Message);
                    }
                    return "";
                }
            }
        }
        /// <summary>
        /// Returns "Não existe." when no row in the range exists for the branch and series.
        /// Otherwise it rewrites Data, Justificativa, Operacao and Protocolo on each row matching
        /// the branch, series, model and range. A range only partly stored updates just the rows
        /// that exist.
        /// </summary>
        public static string Alterar(MVInutilizacao inut)
        {
            string msg = "";

            if (VerSeExiste(inut) == 0)
                return "Não existe.";

            if (VerSeExisteNota(inut) > 0)
                throw new Exception("Existem notas cadastradas nesta faixa de numeração.");

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();

                    try
                    {
                        //nao muda o numero....
                        sqlCommand.CommandText = " update MVInutilizacoes set ";
                        sqlCommand.CommandText = sqlCommand.CommandText + " Data  = @Data, ";
                        sqlCommand.CommandText = sqlCommand.CommandText + " Justificativa = @Justificativa, ";
                        sqlCommand.CommandText = sqlCommand.CommandText + "Operacao = @Operacao, ";
                        sqlCommand.CommandText = sqlCommand.CommandText + "Protocolo = @Protocolo ";
                        sqlCommand.CommandText = sqlCommand.CommandText + " Where Filial = @Filial ";
                        sqlCommand.CommandText = sqlCommand.CommandText + "  and Serie  = @Serie ";
                        // Between is inclusive, so both NumeroIni and NumeroFin rows are updated.
                        sqlCommand.CommandText = sqlCommand.CommandText + "  and Numero between @Numero and @NumeroFin ";
                        sqlCommand.CommandText = sqlCommand.CommandText + "  and Modelo = @Modelo ";
                        sqlCommand.Connection = sqlConnection;

                        Parametrizar(sqlCommand, inut);
                        // Parametrizar does not add @NumeroFin, so it is added here. The @Numero
                        // value from Parametrizar serves as the lower bound.
                        sqlCommand.Parameters.Add(new SqlParameter("@NumeroFin", inut.NumeroFin));

                        sqlCommand.ExecuteNonQuery();
                        LoggDAL.Incluir("Inutilizacao", inut.Filial + "/" + inut.Serie + "/" + inut.NumeroIni.ToString(), "ALTE", "");
                    }
                    catch (Exception err)
                    {
                        throw new Exception("InutilizacaoDAL- Falha na alteração. \n" + err.Message);
                    }

                    return msg;
                }
            }
        }
        /// <summary>
        /// Deletes the rows for the branch, series and model within the inclusive range. It only
        /// proceeds once VerSeExiste, which ignores Modelo, has found at least one row. Unlike
        /// Incluir and Alterar, it does not check MV rows.
        /// </summary>
        public static string Excluir(MVInutilizacao inut)
        {
            string msg = "";

            if (VerSeExiste(inut) == 0)
                return "Não existe.";

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();

                    try
                    {
                        sqlCommand.CommandText = "delete from MVInutilizacoes ";
                        sqlCommand.CommandText = sqlCommand.CommandText + "Where Filial = @Filial ";
                        sqlCommand.CommandText = sqlCommand.CommandText + "  and Serie  = @Serie ";
                        sqlCommand.CommandText = sqlCommand.CommandText + "  and Numero between @Numero and @NumeroFin ";
                        sqlCommand.CommandText = sqlCommand.CommandText + "  and Modelo = @Modelo ";

                        // The parameter list is cleared before adding, so each call starts with
                        // exactly these five parameters.
                        sqlCommand.Parameters.Clear();

                        sqlCommand.Parameters.Add(new SqlParameter("@Filial", inut.Filial));
                        sqlCommand.Parameters.Add(new SqlParameter("@Serie", inut.Serie));
                        sqlCommand.Parameters.Add(new SqlParameter("@Numero", inut.NumeroIni));
                        sqlCommand.Parameters.Add(new SqlParameter("@NumeroFin", inut.NumeroFin));
                        sqlCommand.Parameters.Add(new SqlParameter("@Modelo", inut.Modelo));

                        sqlCommand.ExecuteNonQuery();
                        LoggDAL.Incluir("Inutilização", inut.Filial + "/" + inut.Serie + "/" + inut.NumeroIni.ToString(), "EXCL", "");
                    }
                    catch (Exception err)
                    {
                        throw new Exception("InutilizacaoDal - Falha na exclusão. \n" + err.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Runs every field check and concatenates the messages, so all problems are reported in
        /// one string. The range conflict checks are separate: ConsistirSeExiste and
        /// ConsistirSeExisteNota.
        /// </summary>
        public static string Consistir(MVInutilizacao inut)
        {
            string msg = "";

            msg = msg + ConsistirFilial(inut.Filial);
            msg = msg + ConsistirSerie(inut.Serie);
            // NumeroFin gets no bounds check of its own; it is only compared with NumeroIni in
            // ConsistirNumeros.
            msg = msg + ConsistirNumero(inut.NumeroIni.ToString());
            msg = msg + ConsistirNumeros(inut.NumeroIni, inut.NumeroFin);
            msg = msg + ConsistirModelo(inut.Modelo);
            // Data is passed as text from ToString, so Util.ConsistirData sees it in the current
            // culture's format.
            msg = msg + ConsistirData(inut.Data.ToString());
            msg = msg + ConsistirJustificativa(inut.Justificativa);
            msg = msg + ConsistirOperacao(inut.Operacao);
            

            return msg;
        }
        /// <summary>
        /// The cleaned value is used for the lookup and echoed in the message. It is never written
        /// back to the MVInutilizacao.
        /// </summary>
        public static string ConsistirFilial(string x)
        {
            string msg = "";

            x = Util.LimparCaracteres(x);

            if (!FilialDAL.Existe(x))
            {
                msg = "Filial Inválida. " + x + Environment.NewLine;
            }

            return msg;
        }
        public static string ConsistirSerie(string x)
        {
            string msg = "";

            x = Util.LimparCaracteres(x);

            if (!SerieNotaDAL.Existe(x))
            {
                msg = "Serie Inválida. " + x + Environment.NewLine;
            }

            return msg;
        }
        /// <summary>
        /// Bounds checking is delegated to Util.ConsistirNum with a range of 1 to 999999999. Its
        /// message is returned unchanged.
        /// </summary>
        public static string ConsistirNumero(string x)
        {
            return Util.ConsistirNum(x, 0, 1m, 999999999m);
        }
        /// <summary>
        /// Equal ends are valid: 5 to 5 covers one number, while 6 to 5 yields the message. Unlike
        /// the other checks, no NewLine is appended.
        /// </summary>
        public static string ConsistirNumeros(int numeroIni, int numeroFin)
        {
            string msg = "";

            if (numeroIni > numeroFin)
                msg = "Faixa de numeração inválida.";

            return msg;
        }
        /// <summary>
        /// Any non-empty result from Util.ConsistirData is replaced by this single message, which
        /// carries the tested text.
        /// </summary>
        public static string ConsistirData(string x)
        {
            string msg = "";

            if (!Util.ConsistirData(x, 1000, 1).Equals(""))
                msg = "Data inválida. " + x + Environment.NewLine;

            return msg;
        }
        /// <summary>
        /// Only the codes 55, 57 and 65 pass, compared after cleaning.
        /// </summary>
        public static string ConsistirModelo(string x)
        {
            string msg = "";

            x = Util.LimparCaracteres(x);

            if ((x != "55") && (x != "57") && (x != "65"))
                msg = "Modelo de documento fiscal inválido. " + x + Environment.NewLine;

            return msg;
        }
        /// <summary>
        /// Both bounds are inclusive on the cleaned length: 14 fails, 15 and 50 pass, and 51 fails.
        /// The two ifs cannot both match, so at most one message is returned.
        /// </summary>
        public static string ConsistirJustificativa(string x)
        {
            string msg = "";

            x = Util.LimparCaracteres(x);

            if (x.Length < 15)
                msg = "A Justificativa deve ter mais de 15 caracteres. " + x + Environment.NewLine;

            if (x.Length > 50)
                msg = "A Justificativa deve ter menos de 50 caracteres. " + x + Environment.NewLine;

            return msg;
        }
        /// <summary>
        /// The comparison is exact and case-sensitive after cleaning, so "Entrada" is rejected.
        /// </summary>
        public static string ConsistirOperacao(string x)
        {
            string msg = "";

            x = Util.LimparCaracteres(x);

            if ((x != "ENTRADA") && (x != "SAIDA"))
                msg = "O conteúdo do campo operação deve ser ENTRADA ou SAIDA. " + x + Environment.NewLine;

            return msg;
        }

        /// <summary>
        /// Wraps VerSeExiste as a message. The message names only NumeroIni, although the whole
        /// range is checked.
        /// </summary>
        public static string ConsistirSeExiste(MVInutilizacao inut)
        {
            string msg = "";

            if (VerSeExiste(inut) > 0)
                msg = $"Numeração {inut.NumeroIni} já se encontra inutilizada.";

            return msg;
        }
        /// <summary>
        /// Counts rows for the branch and series whose Numero lies in the inclusive range. Modelo
        /// is not filtered, so numbers stored under 55 also block the same numbers under 65.
        /// Incluir needs this count to be 0; Alterar and Excluir need it above 0.
        /// </summary>
        private static int VerSeExiste(MVInutilizacao inut)
        {
            int total = 0;

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();

                var sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;

                try
                {
                    string sql = "";
                    sql = sql + "select count(*) ";
                    sql = sql + "from MVInutilizacoes ";
                    sql = sql + "where Filial = @Filial ";
                    sql = sql + "and Serie = @Serie ";
                    sql = sql + "and Numero between @NumeroIni and @NumeroFin ";

                    sqlCommand.CommandText = sql;

                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Filial", inut.Filial));
                    sqlCommand.Parameters.Add(new SqlParameter("@Serie", inut.Serie));
                    sqlCommand.Parameters.Add(new SqlParameter("@NumeroIni", inut.NumeroIni));
                    sqlCommand.Parameters.Add(new SqlParameter("@NumeroFin", inut.NumeroFin));

                    // SQL Server's count(*) returns int, so casting ExecuteScalar's object result
                    // to int matches.
                    total = (int)sqlCommand.ExecuteScalar();
                }
                catch (Exception e)
                {
                    throw new Exception("MVInutilizacao - Falha de Inutilizações.\n" + e.Message);
                }

                return total;
            }
        }
        /// <summary>
        /// The message cites NumeroIni even when the conflicting MV row is elsewhere in the range.
        /// </summary>
        public static string ConsistirSeExisteNota(MVInutilizacao inut)
        {
            string msg = "";

            if (VerSeExisteNota(inut) > 0)
                msg = $"Existe nota emitida com a numeração {inut.NumeroIni}.";

            return msg;
        }
        /// <summary>
        /// Runs the same inclusive range count against MV, limited to rows with FlagEmissao 'P'. MV
        /// rows with any other flag do not block Incluir or Alterar.
        /// </summary>
        private static int VerSeExisteNota(MVInutilizacao inut)
        {
            int total = 0;

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();

                var sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;

                try
                {
                    string sql = "";
                    sql = sql + "select count(*) ";
                    sql = sql + "from MV ";
                    sql = sql + "where Filial = @Filial ";
                    sql = sql + "and Serie = @Serie ";
                    sql = sql + "and Numero between @NumeroIni and @NumeroFin ";
                    sql = sql + "and FlagEmissao = 'P' ";

                    sqlCommand.CommandText = sql;

                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Filial", inut.Filial));
                    sqlCommand.Parameters.Add(new SqlParameter("@Serie", inut.Serie));
                    sqlCommand.Parameters.Add(new SqlParameter("@NumeroIni", inut.NumeroIni));
                    sqlCommand.Parameters.Add(new SqlParameter("@NumeroFin", inut.NumeroFin));

                    total = (int)sqlCommand.ExecuteScalar();
                }
                catch (Exception e)
                {
                    throw new Exception("MVDAL - Falha de Notas x Inutilizações.\n" + e.Message);
                }

                return total;
            }
        }

        // metodos auxiliares        
        public static string GetQuery()
        {
            return "select Filial, Serie, Numero, Modelo, Data, Justificativa, Operacao, Protocolo " +
                                     " from MVInutilizacoes ";
        }
        private static void Parametrizar(SqlCommand command, MVInutilizacao inutlizacao)
        {
            command.Parameters.Add(new SqlParameter("@Filial", inutlizacao.Filial));
            command.Parameters.Add(new SqlParameter("@Serie", inutlizacao.Serie));
            command.Parameters.Add(new SqlParameter("@Numero", inutlizacao.NumeroIni));
            command.Parameters.Add(new SqlParameter("@Modelo", inutlizacao.Modelo));
            command.Parameters.Add(new SqlParameter("@Data", inutlizacao.Data));
            command.Parameters.Add(new SqlParameter("@Justificativa", inutlizacao.Justificativa));
            command.Parameters.Add(new SqlParameter("@Operacao", inutlizacao.Operacao));
            command.Parameters.Add(new SqlParameter("@Protocolo", inutlizacao.Protocolo));
        }
    }
}
