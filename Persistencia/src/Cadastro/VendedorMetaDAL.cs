/*
 * Reads and writes monthly sales goals for each seller in the VendedoresMetas table. Each row is
 * keyed by a seller code and a date that the methods move to the first day of its month before
 * using it. The public single-row methods validate with Consistir, check for the row with Existe
 * and open their own connection. They then hand off to an overload that takes a caller-owned
 * SqlCommand and record the action through LoggDAL. Atualizar reuses those command overloads
 * inside one transaction to make a seller's stored goals match a supplied list, while GetMeta sums
 * goals over a range of months.
 */
#region

using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

#endregion

namespace Persistencia.Cadastro
{
    public class VendedorMetaDAL
    {
        /// <summary>
        /// Looks up the goal for the seller and month in meta, copies the stored Valor into meta
        /// and returns true. When no row matches it returns false and leaves Valor unchanged. As a
        /// side effect, meta.Data is overwritten with the first day of its month.
        /// </summary>
        public static bool Ler(VendedorMeta meta)
        {
            bool Retorno = true;
            // Subtracting Day - 1 days lands on day 1 of the same month and keeps the time of day:
            // day 17 minus 16 days is day 1. Rows are written with this normalized date, so
            // lookups must use it too.
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                Con.Open();
                SqlCommand Cmd = Con.CreateCommand();
                Cmd.Connection = Con;
                try
                {
                    string strSql = "";
                    strSql += " select top 1 ";
                    strSql += " Vendedor, ";
                    strSql += " Data, ";
                    strSql += " Valor ";
                    strSql += " from VendedoresMetas ";
                    strSql += " where Vendedor = @Vendedor ";
                    strSql += "   and Data = @Data ";
                    Cmd.CommandText = strSql;
                    Cmd.Parameters.Clear();
                    Cmd.Parameters.Add(new SqlParameter("@Vendedor", meta.CodVendedor));
                    Cmd.Parameters.Add(new SqlParameter("@Data", meta.Data));
                    var achou = false;
                    using (SqlDataReader Dr = Cmd.ExecuteReader())
                    {
                        // With top 1 the loop runs at most once, and achou records whether it ran.
                        while (Dr.Read())
                        {
                            achou = true;
                            meta.Valor = decimal.Parse(Dr["Valor"].ToString());
                        }
                    }
                    if (!achou)
                    {
                        Retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("VendedorMetaDAL - Falha na leitura de meta de vendedor. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Returns whether any row exists for the seller in the month of data. Because data is a
        /// value copy, normalizing it here does not alter the caller's date.
        /// </summary>
        public static bool Existe(string codigo, DateTime data)
        {
            var Retorno = true;
            data = data.AddDays(-(data.Day - 1));
            using (var Con = new SqlConnection(RegraNegocio.Conexao))
            {
                Con.Open();
                var Cmd = Con.CreateCommand();
                Cmd.Connection = Con;
                try
                {
                    Cmd.CommandText = "select count(*) from VendedoresMetas where Vendedor = @Vendedor and Data = @Data ";
                    Cmd.Parameters.Clear();
                    Cmd.Parameters.Add(new SqlParameter("@Vendedor", codigo));
                    Cmd.Parameters.Add(new SqlParameter("@Data", data));
                    // count(*) comes back as an int boxed in object, so the direct cast matches
                    // the returned type.
                    var Cont = (int)Cmd.ExecuteScalar();
                    if (Cont == 0)
                    {
                        Retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("VendedorMetaDAL - Falha na leitura rápida de metas por vendedor. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Returns the total goal for the seller across whole months, from the month of dataInf
        /// through the month of dataSup. When that total is zero or less, it falls back to the most
        /// recent goal dated before the range.
        /// </summary>
        public static decimal GetMeta(string codigo, DateTime dataInf, DateTime dataSup)
        {
            var Retorno = decimal.Zero;
            dataInf = dataInf.AddDays(-(dataInf.Day - 1));
            // dataSup moves to the last day of its month. A date on day 15 of a 31-day month goes
            // to day 1, then to day 1 of the next month, then back one day to day 31, so between
            // includes the whole final month.
            dataSup = dataSup.AddDays(-(dataSup.Day - 1)).AddMonths(1).AddDays(-1);
            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                Con.Open();
                SqlCommand Cmd = Con.CreateCommand();
                Cmd.Connection = Con;
                try
                {
                    // coalesce turns the null sum of an empty range into 0, so the decimal cast
                    // below never meets a null here.
                    Cmd.CommandText = "select coalesce(sum(Valor), 0) from VendedoresMetas where Vendedor = @Vendedor and Data between @DataInf and @DataSup ";
                    Cmd.Parameters.Clear();
                    Cmd.Parameters.Add(new SqlParameter("@Vendedor", codigo));
                    Cmd.Parameters.Add(new SqlParameter("@DataInf", dataInf));
                    Cmd.Parameters.Add(new SqlParameter("@DataSup", dataSup));
                    Retorno = (decimal)Cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    throw new Exception("VendedorMetaDAL - Falha na leitura de meta inferior do período. \n" + ex.Message);
                }
                // A range with no goals, or only non-positive ones, triggers a second query that
                // takes the latest goal dated before the start of the range.
                if (Retorno <= decimal.Zero)
                {
                    // If no earlier row exists, ExecuteScalar returns null and unboxing it throws.
                    // The empty catch absorbs that and any other failure, so Retorno keeps the
                    // summed value.
                    try
                    {
                        Cmd.CommandText = "select top 1 coalesce(Valor, 0) from VendedoresMetas where Vendedor = @Vendedor and Data < @DataInf order by Data desc ";
                        Cmd.Parameters.Clear();
                        Cmd.Parameters.Add(new SqlParameter("@Vendedor", codigo));
                        Cmd.Parameters.Add(new SqlParameter("@DataInf", dataInf));
                        Retorno = (decimal)Cmd.ExecuteScalar();
                    }
                    catch
                    {
                    }
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Adds one goal after validation and a duplicate check for its month. It throws with the
        /// collected messages when Consistir reports errors, and throws when a goal for that month
        /// is already stored. Returns an empty string on success.
        /// </summary>
        public static string Incluir(VendedorMeta meta)
        {
            var Erro = Consistir(meta);
            if (!Erro.Equals(""))
            {
                throw new Exception("VendedorMetaDAL - Erros detectados.\n" + Erro);
            }
            // Existe normalizes its own copy of the date, so a date on any day of an
            // already-stored month counts as a duplicate.
            if (Existe(meta.CodVendedor, meta.Data))
            {
                throw new Exception("VendedorMetaDAL - Já existe a meta para este mês.");
            }
            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = Con.CreateCommand())
                {
                    Con.Open();
                    try
                    {
                        // No transaction wraps this call. The insert therefore stays in the table
                        // even if the log call after it throws.
                        Incluir(meta, Cmd);
                        // The log key is the trimmed seller code followed by the month and
                        // two-digit year of the normalized date.
                        LoggDAL.Incluir("VendedorMeta", meta.CodVendedor.Trim() + meta.Data.ToString("MMyy"), "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("VendedorMetaDAL - Falha na inclusão de meta. \n" + ex.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Inserts using a command whose connection, and any transaction, belong to the caller.
        /// CommandText and Parameters are replaced on each call, so one command can run several
        /// statements in sequence, as Atualizar does. meta.Data is normalized in place before the
        /// insert.
        /// </summary>
        public static string Incluir(VendedorMeta meta, SqlCommand command)
        {
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            try
            {
                string strSql = "";
                strSql += " insert into VendedoresMetas ( ";
                strSql += " Vendedor, ";
                strSql += " Data, ";
                strSql += " Valor ";
                strSql += " ) Values ( ";
                strSql += " @Vendedor, ";
                strSql += " @Data, ";
                strSql += " @Valor ";
                strSql += " )";
                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Vendedor", meta.CodVendedor));
                command.Parameters.Add(new SqlParameter("@Data", meta.Data));
                command.Parameters.Add(new SqlParameter("@Valor", meta.Valor));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("VendedorMetaDAL - Falha na inclusão interna de metas por vendedor. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Changes the Valor of an existing goal. Validation errors and a missing row both throw
        /// before any connection is opened for the update.
        /// </summary>
        public static string Alterar(VendedorMeta meta)
        {
            var Retorno = "";
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            Retorno += Consistir(meta);
            if (!Retorno.Equals(""))
            {
                throw new Exception("VendedorMetaDAL - Erros detectados.\n" + Retorno);
            }
            if (!Existe(meta.CodVendedor, meta.Data))
            {
                throw new Exception("VendedorMetaDAL - Meta não existe.");
            }
            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = Con.CreateCommand())
                {
                    Con.Open();
                    try
                    {
                        Alterar(meta, Cmd);
                        LoggDAL.Incluir("VendedorMeta", meta.CodVendedor.ToLower() + meta.Data.ToString("MMyy"), "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("VendedorMetaDAL - Falha na alteração de meta de vendedor. \n" + ex.Message);
                    }
                    return Retorno;
                }
            }
        }

        /// <summary>
        /// Only Valor is written, because the seller and month form the row key. Changing either of
        /// them would match no row rather than move the goal. An update that matches no row raises
        /// no error.
        /// </summary>
        public static string Alterar(VendedorMeta meta, SqlCommand command)
        {
            var Retorno = "";
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            try
            {
                string strSql = "";
                strSql += " update VendedoresMetas set ";
                strSql += " Valor = @Valor ";
                strSql += " where Vendedor = @Vendedor ";
                strSql += "   and Data = @Data ";
                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Vendedor", meta.CodVendedor));
                command.Parameters.Add(new SqlParameter("@Data", meta.Data));
                command.Parameters.Add(new SqlParameter("@Valor", meta.Valor));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("VendedorMetaDAL - Falha na alteração interna de metas por vendedor. \n" + ex.Message);
            }
            return Retorno;
        }

        /// <summary>
        /// Deletes the goal for the seller and month in meta after confirming it exists. The
        /// deletion is logged under the same seller-plus-MMyy key used on insert.
        /// </summary>
        public static string Excluir(VendedorMeta meta)
        {
            var Retorno = "";
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            if (!Existe(meta.CodVendedor, meta.Data))
            {
                throw new Exception("VendedorMetaDAL - Não existe a meta da vendedor.");
            }
            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = Con.CreateCommand())
                {
                    Con.Open();
                    try
                    {
                        Excluir(meta, Cmd);
                        LoggDAL.Incluir("VendedorMeta", meta.CodVendedor.Trim() + meta.Data.ToString("MMyy"), "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("VendedorMetaDAL - Falha na exclusão de meta de vendedor " + meta.CodVendedor.Trim() + meta.Data.ToString("MMyy") + "\n" + ex.Message);
                    }
                    return Retorno;
                }
            }
        }

        /// <summary>
        /// Caller-owned command overload that Atualizar uses for stored rows absent from the new
        /// list. Deleting a row that is not there affects nothing and raises no error.
        /// </summary>
        public static string Excluir(VendedorMeta meta, SqlCommand command)
        {
            var Retorno = "";
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            try
            {
                command.CommandText = " delete from VendedoresMetas where Vendedor = @Vendedor and Data = @Data ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Vendedor", meta.CodVendedor));
                command.Parameters.Add(new SqlParameter("@Data", meta.Data));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("VendedorMetaDAL - Falha na exclusão interna de meta de vendedor " + meta.CodVendedor.Trim() + meta.Data.ToString("MMyy") + "\n" + ex.Message);
            }
            return Retorno;
        }

        /// <summary>
        /// Makes the stored goals of vendedor match metas in one transaction. Changed values are
        /// updated, new seller-month pairs are inserted, and stored ones missing from metas are
        /// deleted. After that, goals of every seller dated more than ultimas months before now are
        /// removed. Returns an empty string or throws.
        /// </summary>
        public static string Atualizar(string vendedor, IList<VendedorMeta> metas, int ultimas)
        {
            var Retorno = "";
            foreach (var meta in metas)
            {
                // Each incoming date is normalized in place, so the equality checks below compare
                // first-of-month values that match what was stored.
                meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
                if (!Consistir(meta).Equals(""))
                {
                    Retorno += "VendedorMetaDAL - Erros na meta " + meta.CodVendedor.Trim() + " " + meta.Data.ToString("MMyy");
                }
                // This check sits inside the loop, so the first invalid goal stops the update
                // before the database is touched. The message then names only that goal.
                if (!Retorno.Equals(""))
                {
                    throw new Exception("VendedorMetaDAL - Erros detectados na atualização.\n" + Retorno);
                }
            }
            // The current rows are read on a separate connection before the transaction begins,
            // and the diff below runs against that snapshot.
            var metasAntes = GetTable(vendedor);
            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                Con.Open();
                using (SqlTransaction Tra = Con.BeginTransaction())
                {
                    using (SqlCommand Cmd = Con.CreateCommand())
                    {
                        // Every statement on Cmd joins Tra, including those run by the Incluir,
                        // Alterar and Excluir overloads.
                        Cmd.Transaction = Tra;
                        var achou = false;
                        try
                        {
                            foreach (var item in metas)
                            {
                                achou = false;
                                var mudou = false;
                                foreach (var itemAntes in metasAntes)
                                {
                                    // Seller codes match when equal after trimming and
                                    // upper-casing, and the dates must be exactly equal.
                                    if (item.CodVendedor.Trim().ToUpper().Equals(itemAntes.CodVendedor.Trim().ToUpper()))
                                    {
                                        if (item.Data == itemAntes.Data)
                                        {
                                            achou = true;
                                            if (item.Valor != itemAntes.Valor) mudou = true;
                                            break;
                                        }
                                    }
                                }
                                // A matching row whose Valor has not changed is left alone, so
                                // unchanged goals issue no statement.
                                if (achou)
                                {
                                    if (mudou)
                                    {
                                        Alterar(item, Cmd);
                                    }
                                }
                                if (!achou)
                                {
                                    Incluir(item, Cmd);
                                }
                            }
                            // This second pass deletes stored rows that have no counterpart in
                            // metas. Example: stored months A, B and C with incoming B and D
                            // update B if its value changed, insert D, and delete A and C.
                            foreach (var itemAntes in metasAntes)
                            {
                                achou = false;
                                foreach (var item in metas)
                                {
                                    if (item.CodVendedor.Trim().ToUpper().Equals(itemAntes.CodVendedor.Trim().ToUpper()))
                                    {
                                        if (item.Data == itemAntes.Data)
                                        {
                                            achou = true;
                                            break;
                                        }
                                    }
                                }
                                if (!achou)
                                {
                                    Excluir(itemAntes, Cmd);
                                }
                            }
                            // If any statement above throws, Commit is skipped. Leaving the
                            // transaction's using block then disposes it, which rolls back every
                            // change made in the diff.
                            Tra.Commit();
                            LoggDAL.Incluir("VendedorMeta", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("VendedorMetaDAL - Falha na atualização de metas de vendedor.\n" + ex.Message);
                        }
                        // The cutoff is now minus ultimas months, with the time of day kept. With
                        // ultimas at 12, goals dated before the same moment one year earlier are
                        // deleted.
                        var data = DateTime.Now.AddMonths(-ultimas);
                        try
                        {
                            // The delete has no seller filter, so it prunes the whole table, not
                            // just the goals of vendedor.
                            Cmd.CommandText = " delete from VendedoresMetas where Data < @Data ";
                            Cmd.Parameters.Clear();
                            Cmd.Parameters.Add(new SqlParameter("@Data", data));
                            Cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("VendedorMetaDAL - Falha na exclusão interna de metas de vendedor abaixo da data de corte.\n" + ex.Message);
                        }
                        return Retorno;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the three field checks and concatenates their messages. An empty result means the
        /// goal passed, which is how every caller in this class tests it.
        /// </summary>
        public static string Consistir(VendedorMeta meta)
        {
            var Retorno = "";
            Retorno += ConsistirVendedor(meta.CodVendedor);
            // The date and value are checked as their string forms, so the Util checks receive the
            // ToString output produced under the current culture.
            Retorno += ConsistirData(meta.Data.ToString());
            Retorno += ConsistirValor(meta.Valor.ToString());
            return Retorno;
        }

        /// <summary>
        /// Returns a message ending in a newline when VendedorDAL.Existe reports false for the
        /// code, and an empty string otherwise.
        /// </summary>
        public static string ConsistirVendedor(string x)
        {
            var Retorno = "";
            Retorno = "";
            if (!VendedorDAL.Existe(x))
                Retorno = "Vendedor inválida. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// Any non-empty reply from Util.ConsistirData is replaced by one uniform message that
        /// quotes the input text.
        /// </summary>
        public static string ConsistirData(string data)
        {
            var Retorno = "";
            if (!Util.ConsistirData(data).Equals(""))
            {
                Retorno = "Data inválida. " + data + Environment.NewLine;
            }
            return Retorno;
        }

        /// <summary>
        /// The text is passed to Util.ConsistirNum with 2, zero and 9999999999 as the further
        /// arguments. A non-empty reply becomes the message returned here.
        /// </summary>
        public static string ConsistirValor(string x)
        {
            var Retorno = "";
            if (!Util.ConsistirNum(x, 2, decimal.Zero, 9999999999).Equals(""))
                Retorno = "Valor invalido. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// Loads every goal of the trimmed seller code, ordered by date. No matching rows yields an
        /// empty list, not null. Atualizar uses this as the before-image it compares against.
        /// </summary>
        public static IList<VendedorMeta> GetTable(string vendedor)
        {
            IList<VendedorMeta> Retorno = new List<VendedorMeta>();
            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                Con.Open();
                SqlCommand Cmd = Con.CreateCommand();
                Cmd.Connection = Con;
                try
                {
                    string strSql = "";
                    strSql += " select  ";
                    strSql += " Vendedor,  ";
                    strSql += " Data,  ";
                    strSql += " Valor ";
                    strSql += " from VendedoresMetas ";
                    strSql += " where Vendedor = @Vendedor ";
                    strSql += " order by Vendedor, Data ";
                    Cmd.CommandText = strSql;
                    Cmd.Parameters.Clear();
                    Cmd.Parameters.Add(new SqlParameter("@Vendedor", vendedor.Trim()));
                    using (SqlDataReader Dr = Cmd.ExecuteReader())
                    {
                        while (Dr.Read())
                        {
                            VendedorMeta meta = new VendedorMeta();
                            meta.CodVendedor = Dr["Vendedor"].ToString();
                            // Data and Valor are converted to text and parsed back, so both
                            // conversions run under the current culture.
                            meta.Data = DateTime.Parse(Dr["Data"].ToString());
                            meta.Valor = decimal.Parse(Dr["Valor"].ToString());
                            Retorno.Add(meta);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("VendedorMetaDAL - Falha na coleta de metas de vendedores. \n" + ex.Message);
                }
                return Retorno;
            }
        }
    }
}
