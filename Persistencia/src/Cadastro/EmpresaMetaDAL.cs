/*
 * Stores and reads monthly company targets in the EmpresasMetas table, keyed by company code and a
 * date that every write and lookup first moves back to day 1 of its month. The public Incluir,
 * Alterar and Excluir check presence with Existe, with Incluir and Alterar also validating through
 * Consistir first; each then hands the SQL to an overload that takes an existing SqlCommand and
 * finally writes a log entry through LoggDAL. Atualizar reuses those command overloads inside one
 * transaction to make a company's stored rows match a given list, then prunes old rows. GetMeta
 * sums targets over a range of months, and GetTable loads every row of one company. Failures are
 * rethrown as plain Exception carrying only a prefixed message.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo;
namespace Persistencia.Cadastro
{
    /// <summary>
    /// All members are static and keep no state between calls; each call builds its own connection
    /// from Modelo.Configuracao.RegraNegocio.Conexao, except the overloads that receive a
    /// SqlCommand, which run on whatever connection and transaction that command already carries.
    /// </summary>
    public class EmpresaMetaDAL
    {
        /// <summary>
        /// Ler Meta
        /// </summary>
        /// <param name="meta">Meta de empresa</param>
        /// <returns>Sucesso</returns>
        public static bool Ler(Modelo.Cadastro.EmpresaMeta meta)
        {
            // Moves the caller's Data to the first day of its month, keeping the time of day: for
            // day 17 it subtracts 16 days, and for day 1 it subtracts nothing. The change is made
            // on the passed object, so the caller sees the normalized date after the call.
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            bool retorno = true;
            using (SqlConnection Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;
                try
                {
                    string sql = "";
                    sql += " select top 1 ";
                    sql += " Empresa, ";
                    sql += " Data, ";
                    sql += " Valor ";
                    sql += " from EmpresasMetas ";
                    sql += " where Empresa = @Empresa ";
                    sql += "   and Data = @Data ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Empresa", meta.CodEmpresa));
                    command.Parameters.Add(new SqlParameter("@Data", meta.Data));
                    // leu records whether any row came back; with top 1 the loop runs at most
                    // once, and when no row matches, meta.Valor keeps whatever value it had before
                    // the call.
                    bool leu = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            leu = true;
                            // Valor is converted through its text form with decimal.Parse, so a
                            // NULL column, read as an empty string, raises a FormatException that
                            // the catch below rewraps.
                            meta.Valor = decimal.Parse(reader["Valor"].ToString());
                        }
                    }
                    if (!leu)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    // Only the inner message survives in the new exception; the original exception
                    // type and stack trace are not attached.
                    throw new Exception("EmpresaMetaDAL - Falha na leitura de meta de empresa. \n" + ex.Message);
                }
                return retorno;
            }
        }
        /// <summary>
        /// Existe
        /// </summary>
        /// <param name="codigo">Código</param>
        /// <param name="data">data</param>
        /// <returns>Existe</returns>
        public static bool Existe(string codigo, DateTime data)
        {
            bool retorno = true;
            // Normalizes its own copy of data, so callers may pass any day of the month; day 30,
            // for example, maps to day 1 of the same month.
            data = data.AddDays(-(data.Day - 1));
            using (SqlConnection Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;
                try
                {
                    command.CommandText = "select count(*) from EmpresasMetas where Empresa = @Empresa and Data = @Data ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Empresa", codigo));
                    command.Parameters.Add(new SqlParameter("@Data", data));
                    // count(*) comes back as an int; any count above zero, including several rows
                    // with the same key, yields true.
                    int existe = (Int32)command.ExecuteScalar();
                    if (existe == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("EmpresaMetaDAL - Falha na leitura rápida de metas por empresa. \n" + ex.Message);
                }
                return retorno;
            }
        }
        /// <summary>
        /// Get Meta
        /// </summary>
        /// <param name="codigo">Código</param>
        /// <param name="dataInf">Data Inferior</param>
        /// <param name="dataSup">Data Superior</param>
        /// <returns>Meta</returns>
        public static decimal GetMeta(string codigo, DateTime dataInf, DateTime dataSup)
        {
            decimal retorno = 0;
            // Both bounds are widened to whole months: dataInf moves to day 1 of its month, while
            // dataSup moves to day 1, forward one month, then back one day, landing on the last
            // day of its own month. For a dataSup on day 20 of a 30-day month this gives day 1,
            // then day 1 of the next month, then day 30.
            dataInf = dataInf.AddDays(-(dataInf.Day - 1));
            dataSup = dataSup.AddDays(-(dataSup.Day - 1));
            dataSup = dataSup.AddMonths(1);
            dataSup = dataSup.AddDays(-1);
            using (SqlConnection Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;
                try
                {
                    // between is inclusive at both ends, and since stored dates sit on day 1, the
                    // sum covers every month from dataInf's month through dataSup's month;
                    // coalesce turns an empty range into 0 instead of NULL.
                    command.CommandText = "select coalesce(sum(Valor), 0) from EmpresasMetas where Empresa = @Empresa and Data between @DataInf and @DataSup ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Empresa", codigo));
                    command.Parameters.Add(new SqlParameter("@DataInf", dataInf));
                    command.Parameters.Add(new SqlParameter("@DataSup", dataSup));
                    retorno = (decimal)command.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    throw new Exception("EmpresaMetaDAL - Falha na leitura de meta inferior do período. \n" + ex.Message);
                }
                // When the range sums to zero or less, the value of the latest target dated before
                // the range start is used instead, so a period without its own targets inherits
                // the most recent earlier one.
                if (retorno <= 0)
                {
                    try
                    {
                        command.CommandText = "select top 1 coalesce(Valor, 0) from EmpresasMetas where Empresa = @Empresa and Data < @DataInf order by Data desc ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Empresa", codigo));
                        command.Parameters.Add(new SqlParameter("@DataInf", dataInf));
                        // If no earlier row exists, ExecuteScalar returns null and the decimal
                        // cast throws; the empty catch swallows that, and the method returns the
                        // first query's result unchanged.
                        retorno = (decimal)command.ExecuteScalar();
                    }
                    catch { }
                }
                return retorno;
            }
        }
        /// <summary>
        /// Incluir
        /// </summary>
        /// <param name="meta">Meta de empresa</param>
        /// <returns>Mensagem de retorno</returns>
        public static string Incluir(EmpresaMeta meta)
        {
            // Validation runs before the existence check, so invalid input is reported even for a
            // month that already has a target.
            string msg = Consistir(meta);
            if (!msg.Equals(""))
            {
                throw new Exception("EmpresaMetaDAL - Erros detectados.\n" + msg);
            }
            // Existe normalizes the date itself, so a meta on any day of an already-stored month
            // is rejected here.
            if (Existe(meta.CodEmpresa, meta.Data))
            {
                throw new Exception("EmpresaMetaDAL - Já existe a meta para este mês.");
            }
            using (SqlConnection Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conexao.CreateCommand())
                {
                    // The command was created from Conexao before Open, which works because a
                    // command only needs its connection open when it executes.
                    Conexao.Open();
                    try
                    {
                        // The command overload runs without a transaction; the log entry is
                        // written only if the insert succeeded, and a failure in either step is
                        // wrapped with the same message.
                        Incluir(meta, command);
                        // The log key is the trimmed company code followed by month and two-digit
                        // year; code "A1" with month 3 of a year ending in 24 gives "A10324".
                        LoggDAL.Incluir("EmpresaMeta", meta.CodEmpresa.Trim() + meta.Data.ToString("MMyy"), "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("EmpresaMetaDAL - Falha na inclusão de meta. \n" + ex.Message);
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Incluir
        /// </summary>
        /// <param name="meta">Meta de empresa</param>
        /// <param name="command">Command</param>
        /// <returns>Inclusão</returns>
        public static string Incluir(EmpresaMeta meta, SqlCommand command)
        {
            // Normalizes meta.Data in place before binding, so the inserted row lands on day 1 of
            // its month; this overload neither validates nor checks for an existing row, leaving
            // that to callers such as Incluir(meta) and Atualizar.
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            try
            {
                string sql = "";
                sql += " insert into EmpresasMetas ( ";
                sql += " Empresa, ";
                sql += " Data, ";
                sql += " Valor ";
                sql += " ) Values ( ";
                sql += " @Empresa, ";
                sql += " @Data, ";
                sql += " @Valor ";
                sql += " )";
                // Parameters are cleared first because Atualizar reuses the same command object
                // for several statements in a row.
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Empresa", meta.CodEmpresa));
                command.Parameters.Add(new SqlParameter("@Data", meta.Data));
                command.Parameters.Add(new SqlParameter("@Valor", meta.Valor));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("EmpresaMetaDAL - Falha na inclusão interna de metas por empresa. \n" + ex.Message);
            }
            return "";
        }
        /// <summary>
        /// Alterar
        /// </summary>
        /// <param name="meta">Meta de empresa</param>
        /// <returns>Mensagem</returns>
        public static string Alterar(EmpresaMeta meta)
        {
            string msg = "";
            // Normalizes before Consistir and Existe, so both the checks and the update address
            // the month's day-1 row.
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            msg += Consistir(meta);
            if (!msg.Equals(""))
            {
                throw new Exception("EmpresaMetaDAL - Erros detectados.\n" + msg);
            }
            // This path only changes an existing row; a month without a stored target is an error
            // here, not an insert.
            if (!Existe(meta.CodEmpresa, meta.Data))
            {
                throw new Exception("EmpresaMetaDAL - Meta não existe.");
            }
            using (SqlConnection Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conexao.CreateCommand())
                {
                    Conexao.Open();
                    try
                    {
                        Alterar(meta, command);
                        LoggDAL.Incluir("EmpresaMeta", meta.CodEmpresa.ToLower() + meta.Data.ToString("MMyy"), "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("EmpresaMetaDAL - Falha na alteração de meta de empresa. \n" + ex.Message);
                    }
                    // msg is empty on every return, since any validation text raises an exception
                    // above.
                    return msg;
                }
            }
        }
        /// <summary>
        /// Alterar
        /// </summary>
        /// <param name="meta">Meta de empresa</param>
        /// <param name="command">Command</param>
        /// <returns>Alteração</returns>
        public static string Alterar(EmpresaMeta meta, SqlCommand command)
        {
            string msg = "";
            // Only Valor changes; Empresa and the normalized Data select the row, and if none
            // matches, ExecuteNonQuery affects zero rows without raising an error.
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            try
            {
                string sql = "";
                sql += " update EmpresasMetas set ";
                sql += " Valor = @Valor ";
                sql += " where Empresa = @Empresa ";
                sql += "   and Data = @Data ";
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Empresa", meta.CodEmpresa));
                command.Parameters.Add(new SqlParameter("@Data", meta.Data));
                command.Parameters.Add(new SqlParameter("@Valor", meta.Valor));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("EmpresaMetaDAL - Falha na alteração interna de metas por empresa. \n" + ex.Message);
            }
            return msg;
        }
        /// <summary>
        /// Excluir
        /// </summary>
        /// <param name="meta">Meta de empresa</param>
        /// <returns>Mensagem</returns>
        public static string Excluir(EmpresaMeta meta)
        {
            string msg = "";
            // Excluir does not call Consistir, so a target can be removed even when its company or
            // value would not pass validation; only its presence is required.
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            if (!Existe(meta.CodEmpresa, meta.Data))
            {
                throw new Exception("EmpresaMetaDAL - Não existe a meta da empresa.");
            }
            using (SqlConnection Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conexao.CreateCommand())
                {
                    Conexao.Open();
                    try
                    {
                        Excluir(meta, command);
                        LoggDAL.Incluir("EmpresaMeta", meta.CodEmpresa.Trim() + meta.Data.ToString("MMyy"), "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        // The message names the target by trimmed code plus month and two-digit
                        // year, the same key that goes into the log.
                        throw new Exception("EmpresaMetaDAL - Falha na exclusão de meta de empresa " + meta.CodEmpresa.Trim() + meta.Data.ToString("MMyy") + "\n" + ex.Message);
                    }
                    return msg;
                }
            }
        }
        /// <summary>
        /// Excluir
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="meta">Meta de empresa</param>
        /// <returns>Mensagem</returns>
        public static string Excluir(EmpresaMeta meta, SqlCommand command)
        {
            string msg = "";
            // Normalized again so that callers reaching this overload directly, as Atualizar does,
            // still delete by the day-1 key.
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            try
            {
                command.CommandText = " delete from EmpresasMetas where Empresa = @Empresa and Data = @Data ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Empresa", meta.CodEmpresa));
                command.Parameters.Add(new SqlParameter("@Data", meta.Data));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("EmpresaMetaDAL - Falha na exclusão interna de meta de empresa " + meta.CodEmpresa.Trim() + meta.Data.ToString("MMyy") + "\n" + ex.Message);
            }
            return msg;
        }
        /// <summary>
        /// Atualizar
        /// </summary>
        /// <param name="empresa">Empresa</param>
        /// <param name="metas">Lista de metas</param>
        /// <param name="ultimas">Últimas</param>
        /// <returns>Mensagem</returns>
        public static string Atualizar(string empresa, IList<EmpresaMeta> metas, int ultimas)
        {
            string msg = "";
            // Validation stops at the first invalid meta: msg is tested inside the loop, so the
            // exception names only that one meta, and nothing has been written yet.
            foreach (EmpresaMeta meta in metas)
            {

                if (!Consistir(meta).Equals(""))
                {
                    msg += "EmpresaMetaDAL - Erros na meta " + meta.CodEmpresa.Trim() + " " + meta.Data.ToString("MMyy");
                }
                if (!msg.Equals(""))
                {
                    throw new Exception("EmpresaMetaDAL - Erros detectados na atualização.\n" + msg);
                }
            }
            // Existing rows are loaded on a separate connection before the transaction opens, so
            // the comparisons below work on this snapshot, not on rows read inside the
            // transaction.
            IList<EmpresaMeta> table = GetTable(empresa);
            using (SqlConnection Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                Conexao.Open();
                // All inserts, updates and deletes below share one transaction; if anything throws
                // before Commit, disposing the uncommitted SqlTransaction rolls those changes
                // back.
                using (SqlTransaction trans = Conexao.BeginTransaction())
                {
                    using (SqlCommand command = Conexao.CreateCommand())
                    {
                        command.Transaction = trans;
                        bool achou = false;
                        try
                        {
                            foreach (EmpresaMeta nova in metas)
                            {
                                achou = false;
                                bool alterado = false;
                                foreach (EmpresaMeta velha in table)
                                {
                                    // Matches by company code compared trimmed and upper-cased,
                                    // plus exact Data equality including time of day, so codes
                                    // differing only in case or padding count as the same row.
                                    if (nova.CodEmpresa.Trim().ToUpper().Equals(velha.CodEmpresa.Trim().ToUpper()))
                                    {
                                        if (nova.Data == velha.Data)
                                        {
                                            achou = true;
                                            // A matched row is rewritten only when its Valor
                                            // differs, so unchanged months issue no statement.
                                            if (nova.Valor != velha.Valor) alterado = true;
                                            break;
                                        }
                                    }
                                }
                                if (achou)
                                {
                                    if (alterado)
                                    {
                                        Alterar(nova, command);
                                    }
                                }
                                // An unmatched meta is inserted. Example: with stored months 1 and
                                // 2 and a new list holding month 2 at a new value and month 3,
                                // month 2 is updated, month 3 is inserted, and the second pass
                                // deletes month 1.
                                if (!achou)
                                {
                                    Incluir(nova, command);
                                }
                            }
                            // The second pass deletes every snapshot row that no meta in the list
                            // matches, using the same matching rule; the nested loops make the
                            // cost grow with list size times table size.
                            foreach (EmpresaMeta velha in table)
                            {
                                achou = false;
                                foreach (EmpresaMeta nova in metas)
                                {
                                    if (nova.CodEmpresa.Trim().ToUpper().Equals(velha.CodEmpresa.Trim().ToUpper()))
                                    {
                                        if (nova.Data == velha.Data)
                                        {
                                            achou = true;
                                            break;
                                        }
                                    }
                                }
                                if (!achou)
                                {
                                    Excluir(velha, command);
                                }
                            }
                            // Commit comes before logging, so a log failure is reported through
                            // the catch below even though the data changes are already saved.
                            trans.Commit();
                            // The log entry has an empty key, recording one change for the whole
                            // batch.
                            LoggDAL.Incluir("EmpresaMeta", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("EmpresaMetaDAL - Falha na atualização de metas de empresa.\n" + ex.Message);
                        }
                        // The cutoff counts back from the current clock, not from the metas'
                        // dates: with ultimas 12, rows dated more than twelve months before now
                        // are removed, and with ultimas 0 every row dated before now goes.
                        DateTime dataCorte = DateTime.Now.AddMonths(-ultimas);
                        try
                        {
                            // This delete has no Empresa filter, so it prunes old targets of every
                            // company, not only the one being updated, and it runs after Commit.
                            command.CommandText = " delete from EmpresasMetas where Data < @Data ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Data", dataCorte));
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("EmpresaMetaDAL - Falha na exclusão interna de metas de empresa abaixo da data de corte.\n" + ex.Message);
                        }
                        return msg;
                    }
                }
            }
        }
        /// <summary>
        /// Consiste
        /// </summary>
        /// <param name="meta">Meta</param>
        /// <returns>Mensagem</returns>
        public static string Consistir(Modelo.Cadastro.EmpresaMeta meta)
        {
            string msg = "";
            // Each check returns an empty string when its value passes, so the result is empty
            // only if all three pass; otherwise it holds one line per failed check.
            msg += ConsistirEmpresa(meta.CodEmpresa);
            // Data and Valor are checked through their ToString text, which follows the current
            // culture's formatting.
            msg += ConsistirData(meta.Data.ToString());
            msg += ConsistirValor(meta.Valor.ToString());
            return msg;
        }
        /// <summary>
        /// Consistir Empresa
        /// </summary>
        /// <param name="x">Empresa</param>
        /// <returns>Mensagem</returns>
        public static string ConsistirEmpresa(string x)
        {
            string msg = "";
            msg = "";
            // Here, validity means only that EmpresaDAL.Existe reports the code; no format check
            // is made.
            if (!EmpresaDAL.Existe(x)) msg = "Empresa inválida. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Consistir Data
        /// </summary>
        /// <param name="data">Data</param>
        /// <returns>Mensagem</returns>
        public static string ConsistirData(string data)
        {
            string msg = "";
            // Any non-empty answer from Util.ConsistirData marks the date invalid, and the input
            // text is echoed in the message.
            if (!Modelo._Util.Util.ConsistirData(data).Equals(""))
            {
                msg = "Data inválida. " + data + Environment.NewLine;
            }
            return msg;
        }
        /// <summary>
        /// Consistir Valor
        /// </summary>
        /// <param name="x">Valor</param>
        /// <returns>Mensagem</returns>
        public static string ConsistirValor(string x)
        {
            string msg = "";
            // Delegates to Util.ConsistirNum with the fixed arguments shown; any non-empty answer
            // marks the value invalid.
            if (!Modelo._Util.Util.ConsistirNum(x, 2, 0, 9999999999).Equals(""))
                msg = "Valor invalido. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Get Table
        /// </summary>
        /// <returns>Table</returns>
        public static IList<EmpresaMeta> GetTable(string empresa)
        {
            // A company with no rows yields an empty list, not null.
            IList<Modelo.Cadastro.EmpresaMeta> lstret = new List<EmpresaMeta>();
            using (SqlConnection Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;
                try
                {
                    // Rows come back in ascending Data order for the requested company.
                    string sql = "select  \r\n     Empresa,  \r\n     Data,  \r\n     Valor \r\nfrom EmpresasMetas \r\nwhere Empresa = @Empresa \r\norder by Empresa, Data ";
                    command.CommandText = sql;
                    // A null empresa is sent as DBNull; under SQL's usual NULL comparison, Empresa
                    // = NULL matches no row, so the list stays empty.
                    command.Parameters.Add(new SqlParameter("@Empresa", (object)empresa ?? DBNull.Value));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Modelo.Cadastro.EmpresaMeta reg = new Modelo.Cadastro.EmpresaMeta();
                            reg.CodEmpresa = reader["Empresa"].ToString();
                            // Data and Valor are rebuilt by parsing their text form, so both
                            // round-trip through the current culture's formats.
                            reg.Data = DateTime.Parse(reader["Data"].ToString());
                            reg.Valor = decimal.Parse(reader["Valor"].ToString());
                            lstret.Add(reg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("EmpresaMetaDAL - Falha na coleta de metas de empresaes. \n" + ex.Message);
                }
                return lstret;
            }
        }
    }
}
