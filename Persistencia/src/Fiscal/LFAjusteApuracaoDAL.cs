/*
 * Reads, lists, validates, inserts, updates and deletes rows of the LFAjustesApuracao table, each
 * method opening its own SQL connection from RegraNegocio.Conexao. A row is keyed by Filial,
 * TipoImposto, Codigo, UF and Data, and Data is stored as the first day of its month. Ler, Incluir
 * and Alterar move Data to that day before querying, and Listar does the same to its date filter.
 * Incluir and Alterar first call VerSeExiste, then Consistir, and write only when Consistir
 * returns an empty string. Each write records the key in LoggDAL, and database failures are
 * rethrown as a new Exception carrying the original message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo.Fiscal;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime;

namespace Persistencia.Fiscal
{
    public class LFAjusteApuracaoDAL
    {
        /// <summary>
        /// Fills the passed object with the stored row and returns an empty string, or returns a
        /// "not found" message and leaves the fields as they were apart from the normalised Data.
        /// Its callers see the changes because the object is modified in place.
        /// </summary>
        public static string Ler(LFAjusteApuracao local)
        {
            String retorno = "";
            // A Data on the 17th of a month becomes the 1st of that month, same year and month, so
            // it matches the stored key.
            local.Data = new DateTime(local.Data.Year, local.Data.Month, 1);

            using SqlConnection connection = new SqlConnection(RegraNegocio.Conexao);
            connection.Open();
            SqlCommand command = connection.CreateCommand();
            command.Connection = connection;
            try
            {
                string cmd = "";
                cmd += "Select top 1 ";
                cmd += " Filial, ";
                cmd += " TipoImposto, ";
                cmd += " Codigo, ";
                cmd += " UF,";
                cmd += " Data, ";
                cmd += " Descricao, ";
                cmd += " Valor ";
                cmd += "From LFAjustesApuracao ";
                cmd += "Where Filial = @Filial";
                cmd += " and  TipoImposto = @TipoImposto";
                cmd += " and  Codigo = @Codigo";
                cmd += " and  UF = @UF";
                cmd += " and  Data = @Data";
                command.CommandText = cmd;

                command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
                command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
                command.Parameters.Add(new SqlParameter("@Codigo", local.Codigo));
                command.Parameters.Add(new SqlParameter("@UF", local.UF));
                command.Parameters.Add(new SqlParameter("@Data", local.Data));

                bool existe = false;
                // With "top 1" the loop runs at most once, and existe records whether it ran.
                using (SqlDataReader dr1 = command.ExecuteReader())
                {
                    while (dr1.Read())
                    {
                        existe = true;
                        local.Filial = dr1["Filial"].ToString();
                        local.TipoImposto = dr1["TipoImposto"].ToString();
                        local.Codigo = dr1["Codigo"].ToString();
                        local.UF = dr1["UF"].ToString();
                        // Values are converted to text and parsed back. A DBNull Valor becomes an
                        // empty string, which decimal.Parse rejects, and the catch below wraps
                        // that exception.
                        local.Data = DateTime.Parse(dr1["Data"].ToString());
                        local.Valor = decimal.Parse(dr1["Valor"].ToString());
                        local.Descricao = dr1["Descricao"].ToString();
                    }
                }
                if (!existe)
                {
                    // The message is added to retorno rather than thrown, so a missing row is a
                    // normal result and not an error.
                    retorno += "Não existe Guia de Imposto:" + local.Filial + "/" + local.TipoImposto + "/" + local.Codigo + "/" + local.UF + "/" + local.Data.ToString();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("LFAjusteApuracaoDAL - Falha na leitura . \n" + ex.Message);
            }
            return retorno;

        }

        /// <summary>
        /// Each filter is optional. A null dataRef, or a null or empty filial or tipoImposto,
        /// leaves that column unfiltered, so calling with no arguments returns every row. An empty
        /// list means nothing matched.
        /// </summary>
        public static List<LFAjusteApuracao> Listar(DateTime? dataRef = null, string? filial = "", string? tipoImposto = "")
        {
            List<LFAjusteApuracao> lista = new List<LFAjusteApuracao>();

            // The date filter is moved to the first of its month to match stored keys. A mid-month
            // date would otherwise match nothing.
            if (dataRef != null) 
                    dataRef = new DateTime(((DateTime)dataRef).Year, ((DateTime)dataRef).Month, 1);

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string cmd = "";
                    cmd += "Select  ";
                    cmd += " Filial, ";
                    cmd += " TipoImposto, ";
                    cmd += " Codigo, ";
                    cmd += " UF,";
                    cmd += " Data, ";
                    cmd += " Valor, ";
                    cmd += " Descricao ";
                    cmd += "From LFAjustesApuracao ";
                    // "1 = 1" lets each optional filter be appended as " and ..." without tracking
                    // whether a Where clause has started.
                    cmd += "Where 1 = 1 ";
                    if (dataRef != null)
                        cmd += " and Data = @Data ";

                    if (!string.IsNullOrEmpty(filial))
                        cmd += " and Filial = @Filial ";
                    if (!string.IsNullOrEmpty(tipoImposto))
                        cmd += " and  TipoImposto = @TipoImposto ";

                    // The clause begins with a space taken from the preceding filter or from
                    // "Where 1 = 1 ", which keeps the words from running together.
                    cmd += "Order by Filial, Data, TipoImposto, UF";

                    command.CommandText = cmd;

                    // Parameters are added under the same conditions that added their
                    // placeholders, so every @name in the text has a value.
                    if (dataRef != null)
                        cmd += command.Parameters.Add(new SqlParameter("@Data", dataRef));
                    if (!string.IsNullOrEmpty(filial))
                        command.Parameters.Add(new SqlParameter("@Filial", filial));
                    if (!string.IsNullOrEmpty(tipoImposto))
                        command.Parameters.Add(new SqlParameter("@TipoImposto", tipoImposto));

                    using (SqlDataReader dr1 = command.ExecuteReader())
                    {
                        while (dr1.Read())
                        {
                            LFAjusteApuracao local = new Modelo.Fiscal.LFAjusteApuracao();
                            local.Filial = dr1["Filial"].ToString();
                            local.TipoImposto = dr1["TipoImposto"].ToString();
                            local.Codigo = dr1["Codigo"].ToString();
                            local.UF = dr1["UF"].ToString();
                            local.Data = DateTime.Parse(dr1["Data"].ToString());
                            local.Valor = decimal.Parse(dr1["Valor"].ToString());
                            local.Descricao = dr1["Descricao"].ToString();

                            lista.Add(local);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("LFAjusteApuracaoDAL - Falha ao listar. \n" + ex.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// Returns an empty string on success or the concatenated validation messages. A duplicate
        /// key throws instead of returning a message.
        /// </summary>
        public static string Incluir(LFAjusteApuracao local)
        {
            // Truncation happens before VerSeExiste, so the existence check and the insert look at
            // the same key.
            local.Data = new DateTime(local.Data.Year, local.Data.Month, 1);
            // The duplicate check runs before validation, so an existing key throws even when the
            // data would also fail Consistir.
            if (VerSeExiste(local) > 0) throw new Exception("LFAjusteApuracaoDAL - Já existe.");
            string m = Consistir(local);
            if (m != "") return m;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = "insert into LFAjustesApuracao (Filial, TipoImposto, Codigo, UF, Data,  Valor, Descricao ) Values (@Filial, @TipoImposto, @Codigo, @UF, @Data,  @Valor, @Descricao ) ";
                        // Parametrizar supplies all seven placeholders used by the insert.
                        Parametrizar(command, local);
                        command.ExecuteNonQuery();

                        // The log key holds only Filial, TipoImposto and Data, so rows that differ
                        // only in Codigo or UF log the same key.
                        LoggDAL.Incluir("LFAjusteApuracao", local.Filial + "/" + local.TipoImposto + "/" + local.Data.ToString(), "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("LFAjusteApuracao - Falha na inclusão. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Changes only Valor and Descricao. The five key columns select the row and cannot be
        /// changed here. Returns "Não existe." when there is no match, validation messages when
        /// Consistir fails, and an empty string on success.
        /// </summary>
        public static string Alterar(LFAjusteApuracao local)
        {
            string m = "";
            // Truncation comes before VerSeExiste and Consistir, so those and the update all use
            // the first of the month.
            local.Data = new DateTime(local.Data.Year, local.Data.Month, 1);
            if (VerSeExiste(local) == 0) return "Não existe.";
            m = Consistir(local);
            if (m != "") return m;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        // Parametrizar also adds @Filial through @Data, which the Where clause
                        // uses, together with the two values being set.
                        command.CommandText = "Update LFAjustesApuracao set Valor = @Valor, Descricao = @Descricao Where Filial = @Filial  and  TipoImposto = @TipoImposto  and  Codigo = @Codigo  and  UF = @UF and  Data = @Data";
                        command.Connection = connection;
                        Parametrizar(command, local);
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("LFAjusteApuracao", local.Filial + "/" + local.TipoImposto + "/" + local.Data.ToString(), "ALTE", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("LFAjusteApuracaoDAL- Falha na alteração. \n" + ex.Message);
                    }
                    return m;
                }
            }
        }

        /// <summary>
        /// Deletes the row matching the five key columns, using local.Data exactly as it is passed.
        /// It runs no Consistir validation, and returns "Não existe." when VerSeExiste finds
        /// nothing.
        /// </summary>
        public static string Excluir(LFAjusteApuracao local)
        {
            string m = "";
            if (VerSeExiste(local) == 0) return "Não existe.";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = "Delete from LFAjustesApuracao  Where Filial = @Filial  and  TipoImposto = @TipoImposto  and  Codigo = @Codigo  and  UF = @UF and  Data = @Data";
                        // The command is new, so Clear removes nothing here. The five key
                        // parameters are added directly because the delete does not use Valor or
                        // Descricao.
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
                        command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
                        command.Parameters.Add(new SqlParameter("@Codigo", local.Codigo));
                        command.Parameters.Add(new SqlParameter("@UF", local.UF));
                        command.Parameters.Add(new SqlParameter("@Data", local.Data));
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("LFAjusteApuracao", local.Filial + "/" + local.TipoImposto + "/" + local.Data.ToString(), "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("LFAjusteApuracaoDAL - Falha na exclusão. \n" + ex.Message);
                    }

                    return m;
                }
            }

        }
        /// <summary>
        /// Runs every check and concatenates their messages, each ending in a newline, so the
        /// caller gets all failures at once. An empty result means every check passed.
        /// </summary>
        public static string Consistir(LFAjusteApuracao local)
        {
            string m = "";

            m += ConsistirFilial(local.Filial);
            m += ConsistirCodImposto(local.TipoImposto);
            m += ConsistirCodAjuste(local.TipoImposto, local.Codigo);
            // Data and Valor are passed as text from ToString. A DateTime's text is never blank,
            // so the blank check in ConsistirData never skips this call.
            m += ConsistirData(local.Data.ToString());
            m += ConsistirEstado(local.UF);
            m += ConsistirValor(local.Valor.ToString()); 
            return m;
        }
        /// <summary>
        /// Both checks assign m rather than append, so when the branch both fails to exist and is
        /// restricted, only the "Filial restrita." message is returned.
        /// </summary>
        public static string ConsistirFilial(string x)
        {
            string m = "";
            if (!FilialDAL.Existe(x)) { m = "Filial inválida. " + x + Environment.NewLine; }
            if (!FilialDAL.GetPermissao(x)) { m = "Filial restrita. " + x + Environment.NewLine; }

            return m;
        }

        /// <summary>
        /// A blank or whitespace-only string is accepted as valid. Otherwise any non-empty result
        /// from Util.ConsistirData with the bounds 72000 and 7200 produces the error message.
        /// </summary>
        public static string ConsistirData(string x)
        {
            string m = "";
            if (!x.Trim().Equals(""))
            {
                if (!Modelo._Util.Util.ConsistirData(x, 72000, 7200).Equals(""))
                    m = "Data de emissão inválida. " + x + Environment.NewLine;
            }
            return m;

        }

        /// <summary>
        /// The trimmed type must pass Util.ConsistirFaixa against Imposto.Tipos. Any non-empty
        /// result from that check counts as invalid.
        /// </summary>
        public static string ConsistirCodImposto(string x)
        {
            string m = "";
            if (Modelo._Util.Util.ConsistirFaixa(x.Trim(), Imposto.Tipos) != "")
                m = "Tipo de imposto inválido.  " + x + Environment.NewLine;
            return m;

        }

        public static string ConsistirEstado(string x)
        {
            string m = "";
            if (!Modelo._Util.Util.IsEstado(x))
                m = "Estado inválido. " + x + Environment.NewLine;
            return m;

        }

        /// <summary>
        /// Checks that the adjustment code is registered for this tax type in
        /// LFCodAjusteApuracaoDAL. A code that is registered only under another TipoImposto fails.
        /// </summary>
        public static string ConsistirCodAjuste(string tipoImposto, string codAj)
        {
            string m = "";
            if (!LFCodAjusteApuracaoDAL.Existe(tipoImposto, codAj))
                m = "Código do ajuste na apuração não cadastrado. " + tipoImposto + "/" + codAj + Environment.NewLine;

            return m;

        }

        /// <summary>
        /// Any non-empty result from Util.ConsistirNum called with 2, 0.00M and 999999999 counts as
        /// invalid.
        /// </summary>
        public static string ConsistirValor(string x)
        {
            string m = "";
            if (!Modelo._Util.Util.ConsistirNum(x,2,0.00M,999999999).Equals(""))
            {
                m = "Valor da guia inválido. " + x + Environment.NewLine;
            }
            return m;

        }

        /// <summary>
        /// Returns the number of rows with this five-part key: 0 when absent, and normally 1.
        /// Callers compare with 0, so any positive count means the row exists. It does not
        /// normalise Data, so callers must have set it to the first of the month already.
        /// </summary>
        public static Int32 VerSeExiste(LFAjusteApuracao local)
        {
            Int32 m = 0;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string cmd = "";
                    cmd += "select count(*) ";
                    cmd += "From LFAjustesApuracao ";
                    cmd += "Where Filial = @Filial";
                    cmd += " and  TipoImposto = @TipoImposto";
                    cmd += " and  Codigo = @Codigo";
                    cmd += " and  UF = @UF";
                    cmd += " and  Data = @Data";
                    command.CommandText = cmd;

                    command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
                    command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
                    command.Parameters.Add(new SqlParameter("@Codigo", local.Codigo));
                    command.Parameters.Add(new SqlParameter("@UF", local.UF));
                    command.Parameters.Add(new SqlParameter("@Data", local.Data));

                    // count(*) comes back from SQL Server as an int, which is what makes the
                    // direct cast to Int32 work.
                    m = (Int32)command.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    throw new Exception("LFAjusteApuracao - Falha de Verificação de existencia de MVImpostoAjuste.\n" + ex.Message);
                }
                return m;
            }

        }
        /// <summary>
        /// Adds all seven parameters, including the key columns, to a command that has none yet. A
        /// command that already holds any of these names would have duplicate parameters.
        /// </summary>
        private static void Parametrizar(SqlCommand command, LFAjusteApuracao local)
        {
            command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
            command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
            command.Parameters.Add(new SqlParameter("@Codigo", local.Codigo));
            command.Parameters.Add(new SqlParameter("@UF", local.UF));
            command.Parameters.Add(new SqlParameter("@Data", local.Data));
            command.Parameters.Add(new SqlParameter("@Valor", local.Valor));
            command.Parameters.Add(new SqlParameter("@Descricao", local.Descricao));
        }

        /// <summary>
        /// Builds an unfiltered "top 1" query with no Order by, so which row it returns is not
        /// defined. The text goes to PesquisaDAL.Pesquisar, which fills the returned DataSet.
        /// </summary>
        public static DataSet GetCombo()
        {
            string cmd = "";
            cmd += "Select top 1 ";
            cmd += " Filial, ";
            cmd += " TipoImposto, ";
            cmd += " Codigo, ";
            cmd += " UF,";
            cmd += " Data, ";
            cmd += " Descricao, ";
            cmd += " Valor ";
            cmd += "From LFAjustesApuracao ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(cmd, ds);

            return ds;

        }

    }
}
