/*
 * Reads and writes monthly sales targets per branch in the FiliaisMetas table, where each row is
 * keyed by branch code and a date moved to the first day of its month. Public entry points open
 * their own connection from RegraNegocio.Conexao, validate with Consistir, check presence with
 * Existe, and then delegate to an overload that takes an already opened SqlCommand. Those command
 * overloads let Atualizar run many inserts, updates and deletes on one transaction. Successful
 * single changes and batch syncs are written to LoggDAL.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    public class FilialMetaDAL
    {
        /// <summary>
        /// Loads the target for the branch and month of meta into meta.Valor, returning false with
        /// Valor untouched when no row matches. Day 17 of a month minus 16 days gives day 1, and
        /// that shifted date is written back into meta, so the caller sees it.
        /// </summary>
        public static bool Ler(FilialMeta meta)
        {
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            bool retorno = true;

            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;

                try
                {
                    string SQL = "";
                    SQL += " select top 1 ";
                    SQL += " Filial, ";
                    SQL += " Data, ";
                    SQL += " Valor ";
                    SQL += " from FiliaisMetas ";
                    SQL += " where Filial = @Filial ";
                    SQL += "   and Data = @Data ";

                    command.CommandText = SQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Filial", meta.CodFilial));
                    command.Parameters.Add(new SqlParameter("@Data", meta.Data));

                    bool achou = false;
                    using (SqlDataReader rs = command.ExecuteReader())
                    {
                        // The query is top 1, so this loop runs at most once; it is a loop only so
                        // that achou records whether a row came back.
                        while (rs.Read())
                        {
                            achou = true;
                            meta.Valor = decimal.Parse(rs["Valor"].ToString());
                        }
                    }
                    if (!achou)
                    {
                        retorno = false;
                    }
                }
                catch (Exception error)
                {
                    throw new Exception("FilialMetaDAL - Falha na leitura de meta de filial. \n" + error.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Returns whether a row exists for the branch and the month of data. It shifts data to the
        /// first of the month on its own, so callers may pass any day of that month.
        /// </summary>
        public static bool Existe(string codigo, DateTime data)
        {
            bool retorno = true;
            data = data.AddDays(-(data.Day - 1));

            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;

                try
                {
                    command.CommandText = "select count(*) from FiliaisMetas where Filial = @Filial and Data = @Data ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Filial", codigo));
                    command.Parameters.Add(new SqlParameter("@Data", data));

                    // count(*) comes back as an int, so the unboxing cast matches the scalar type.
                    int count = (int)command.ExecuteScalar();
                    if (count == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception error)
                {
                    throw new Exception("FilialMetaDAL - Falha na leitura rápida de metas por filial. \n" + error.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Returns the summed target for the branch over the whole months from dataInf through
        /// dataSup. When that sum is zero or negative, it falls back to the latest target recorded
        /// before the range.
        /// </summary>
        public static decimal GetMeta(string codigo, DateTime dataInf, DateTime dataSup)
        {
            decimal meta = 0;
            // Both bounds are turned into whole months. For dataSup, day 17 of a month becomes day
            // 1, then the first of the next month, then minus one day gives the last day of its
            // own month, so between covers every month in the range.
            dataInf = dataInf.AddDays(-(dataInf.Day - 1));
            dataSup = dataSup.AddDays(-(dataSup.Day - 1));
            dataSup = dataSup.AddMonths(1);
            dataSup = dataSup.AddDays(-1);

            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;

                try
                {
                    // coalesce turns the sum of no rows into 0, so the decimal cast below always
                    // receives a value.
                    command.CommandText = "select coalesce(sum(Valor), 0) from FiliaisMetas where Filial = @Filial and Data between @DataInf and @DataSup ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Filial", codigo));
                    command.Parameters.Add(new SqlParameter("@DataInf", dataInf));
                    command.Parameters.Add(new SqlParameter("@DataSup", dataSup));

                    meta = (decimal)command.ExecuteScalar();
                }
                catch (Exception error)
                {
                    throw new Exception("FilialMetaDAL - Falha na leitura de meta inferior do período. \n" + error.Message);
                }

                // This fallback reuses the same command and connection. If no earlier row exists,
                // ExecuteScalar returns null and the cast fails; the empty catch then leaves meta
                // at the value summed above.
                if (meta <= 0)
                {
                    try
                    {
                        command.CommandText = "select top 1 coalesce(Valor, 0) from FiliaisMetas where Filial = @Filial and Data < @DataInf order by Data desc ";

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Filial", codigo));
                        command.Parameters.Add(new SqlParameter("@DataInf", dataInf));

                        meta = (decimal)command.ExecuteScalar();
                    }
                    catch { };
                }
                return meta;
            }
        }

        /// <summary>
        /// Validates meta, refuses a second target for the same branch and month, then inserts it
        /// and logs the change. Any problem is raised as an exception; the returned string is
        /// always empty.
        /// </summary>
        public static string Incluir(FilialMeta meta)
        {
            string Erros = Consistir(meta);
            if (!Erros.Equals(""))
            {
                throw new Exception("FilialMetaDAL - Erros detectados.\n" + Erros);
            }
            // Existe normalises its own copy of the date, so meta.Data can still hold any day
            // here. The insert overload moves it to day 1.
            if (Existe(meta.CodFilial, meta.Data))
            {
                throw new Exception("FilialMetaDAL - Já existe a meta para este mês.");
            }
            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conexao.CreateCommand())
                {
                    // The connection is opened before delegating because Incluir(meta, command)
                    // only executes and never opens anything.
                    Conexao.Open();
                    try
                    {
                        Incluir(meta, command);
                        // The log key is the trimmed branch code followed by the month and
                        // two-digit year, so branch A in March gives A03 and then the year digits.
                        LoggDAL.Incluir("FilialMeta", meta.CodFilial.Trim()+meta.Data.ToString("MMyy"), "INCL", "");
                    }
                    catch (Exception error)
                    {
                        throw new Exception("FilialMetaDAL - Falha na inclusão de meta. \n" + error.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Inserts one row using a command the caller has already bound to an open connection, and
        /// to a transaction if it has one. The command text and parameters are replaced, so the
        /// same command can be reused for the next call. meta.Data is moved to day 1 in place
        /// before insertion.
        /// </summary>
        public static string Incluir(FilialMeta meta, SqlCommand command)
        {
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            try
            {
                string SQL = "";
                SQL += " insert into FiliaisMetas ( ";
                SQL += " Filial, ";
                SQL += " Data, ";
                SQL += " Valor ";
                SQL += " ) Values ( ";
                SQL += " @Filial, ";
                SQL += " @Data, ";
                SQL += " @Valor ";
                SQL += " )";

                command.CommandText = SQL;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Filial", meta.CodFilial));
                command.Parameters.Add(new SqlParameter("@Data", meta.Data));
                command.Parameters.Add(new SqlParameter("@Valor", meta.Valor));
                
                command.ExecuteNonQuery();
            }
            catch (Exception error)
            {
                throw new Exception("FilialMetaDAL - Falha na inclusão interna de metas por filial. \n" + error.Message);
            }
            return "";
        }

        /// <summary>
        /// Updates the value of an existing target after validating it. It throws when there is no
        /// row for that branch and month, and it returns the empty Erros string on success.
        /// </summary>
        public static string Alterar(FilialMeta meta)
        {
            string Erros = "";
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));
            Erros += Consistir(meta);

            if (!Erros.Equals(""))
            {
                throw new Exception("FilialMetaDAL - Erros detectados.\n" + Erros);
            }
            if (!Existe(meta.CodFilial, meta.Data))
            {
                throw new Exception("FilialMetaDAL - Meta não existe.");
            }
            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conexao.CreateCommand())
                {
                    Conexao.Open();
                    try
                    {
                        Alterar(meta, command);
                        LoggDAL.Incluir("FilialMeta", meta.CodFilial.ToLower() + meta.Data.ToString("MMyy"), "ALTE", "");
                    }
                    catch (Exception error)
                    {
                        throw new Exception("FilialMetaDAL - Falha na alteração de meta de filial. \n" + error.Message);
                    }
                    return Erros;
                }
            }
        }

        /// <summary>
        /// Updates Valor for the row matching branch and month on the caller's command. Filial and
        /// Data act only as the key, so neither can be changed through this method. It has no
        /// effect when no row matches.
        /// </summary>
        public static string Alterar(FilialMeta meta, SqlCommand command)
        {
            string Erros = "";
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));

            try
            {
                string SQL = "";
                SQL += " update FiliaisMetas set ";
                SQL += " Valor = @Valor ";
                SQL += " where Filial = @Filial ";
                SQL += "   and Data = @Data ";

                command.CommandText = SQL;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Filial", meta.CodFilial));
                command.Parameters.Add(new SqlParameter("@Data", meta.Data));
                command.Parameters.Add(new SqlParameter("@Valor", meta.Valor));

                command.ExecuteNonQuery();

            }
            catch (Exception error)
            {
                throw new Exception("FilialMetaDAL - Falha na alteração interna de metas por filial. \n" + error.Message);
            }
            return Erros;
        }

        /// <summary>
        /// Deletes the target for the branch and month of meta, throwing first if none exists.
        /// Unlike Incluir and Alterar, no Consistir check is made, so only the key fields of meta
        /// matter.
        /// </summary>
        public static string Excluir(FilialMeta meta)
        {
            string Erros = "";
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));

            if (!Existe(meta.CodFilial, meta.Data))
            {
                throw new Exception("FilialMetaDAL - Não existe a meta da filial.");
            }
            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conexao.CreateCommand())
                {
                    Conexao.Open();
                    try
                    {
                        Excluir(meta, command);
                        LoggDAL.Incluir("FilialMeta", meta.CodFilial.Trim() + meta.Data.ToString("MMyy"), "EXCL", "");
                    }
                    catch (Exception error)
                    {
                        throw new Exception("FilialMetaDAL - Falha na exclusão de meta de filial " + meta.CodFilial.Trim()+meta.Data.ToString("MMyy")+"\n" + error.Message);
                    }
                    return Erros;
                }
            }
        }

        /// <summary>
        /// Deletes on the caller's command and transaction. It clears and rebinds the parameters so
        /// it can follow any other statement on the same command.
        /// </summary>
        public static string Excluir(FilialMeta meta, SqlCommand command)
        {
            string Erros = "";
            meta.Data = meta.Data.AddDays(-(meta.Data.Day - 1));

            try
            {
                command.CommandText = " delete from FiliaisMetas where Filial = @Filial and Data = @Data ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Filial", meta.CodFilial));
                command.Parameters.Add(new SqlParameter("@Data", meta.Data));

                command.ExecuteNonQuery();
            }
            catch (Exception error)
            {
                throw new Exception("FilialMetaDAL - Falha na exclusão interna de meta de filial " + meta.CodFilial.Trim() + meta.Data.ToString("MMyy") + "\n" + error.Message);
            }
            return Erros;
        }

        /// <summary>
        /// Makes the table's rows for filial match the metas list: it updates changed values,
        /// inserts new months and deletes months absent from the list, all in one transaction.
        /// Afterwards it purges every row, across all branches, dated before the current moment
        /// minus ultimas months.
        /// </summary>
        public static string Atualizar(string filial, IList<FilialMeta> metas, int ultimas)
        {
            string Erros = "";
            // Validation stops at the first invalid entry, since Erros is checked inside the loop,
            // so nothing is written when any entry fails.
            foreach (FilialMeta m in metas)
            {
                if (!Consistir(m).Equals(""))
                {
                    Erros += "FilialMetaDAL - Erros na meta " + m.CodFilial.Trim() + " " + m.Data.ToString("MMyy");
                }
                if (!Erros.Equals(""))
                {
                    throw new Exception("FilialMetaDAL - Erros detectados na atualização.\n" + Erros);
                }
            }

            // The current rows are read on a separate connection before the transaction starts,
            // and they are used as the baseline for the comparison below.
            IList<FilialMeta> lista = GetTable(filial);
            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                Conexao.Open();
                using (SqlTransaction transaction = Conexao.BeginTransaction())
                {
                    using (SqlCommand command = Conexao.CreateCommand())
                    {
                        command.Transaction = transaction;
                        bool achou = false;

                        try
                        {
                            // Entries are matched on branch code, trimmed and case-insensitive,
                            // and on exact date. metas is not deduplicated, so each entry is
                            // handled on its own.
                            foreach (FilialMeta m in metas)
                            {
                                achou = false;
                                bool mudou = false;
                                // Normalising m.Data here also matters for the deletion loop
                                // below, which compares these same objects against the stored
                                // dates.
                                m.Data = m.Data.AddDays(-(m.Data.Day - 1));
                                foreach (FilialMeta l in lista)
                                {
                                    if ((m.CodFilial.Trim().ToUpper().Equals(l.CodFilial.Trim().ToUpper())))
                                    {
                                        if ((m.Data == l.Data))
                                        {
                                            achou = true;
                                            if (m.Valor != l.Valor)
                                                mudou = true;
                                            break;
                                        }
                                    }
                                }
                                if (achou)
                                {
                                    if (mudou)
                                    {
                                        Alterar(m, command);
                                    }
                                }
                                if (!achou)
                                {
                                    // An entry whose branch differs from filial never matches
                                    // lista, so it is inserted.
                                    Incluir(m, command);
                                }
                            }

                            // Second pass: any stored month for filial that no entry in metas
                            // matches is deleted, so an empty metas list removes all of that
                            // branch's targets.
                            foreach (FilialMeta l in lista)
                            {
                                achou = false;
                                foreach (FilialMeta m in metas)
                                {
                                    if ((m.CodFilial.Trim().ToUpper().Equals(l.CodFilial.Trim().ToUpper())))
                                    {
                                        if ((m.Data == l.Data))
                                        {
                                            achou = true;
                                            break;
                                        }
                                    }
                                }

                                if (!achou)
                                {
                                    Excluir(l, command);
                                }
                            }
                            // Commit only runs when every statement above succeeded. An exception
                            // leaves the loop before this point, and disposing the transaction
                            // rolls its changes back.
                            transaction.Commit();
                            LoggDAL.Incluir("FilialMeta", "", "ALTE", "");
                        }
                        catch (Exception error)
                        {
                            throw new Exception("FilialMetaDAL - Falha na atualização de metas de filial.\n" + error.Message);
                        }

                        // With ultimas = 12, the cutoff is the current date and time one year
                        // earlier, and rows dated before it are deleted. The delete has no Filial
                        // filter and runs after the commit, outside the sync above.
                        DateTime dataCorte = DateTime.Now.AddMonths(-ultimas);
                        try
                        {
                            command.CommandText = " delete from FiliaisMetas where Data < @Data ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Data", dataCorte));
                            command.ExecuteNonQuery();
                        }
                        catch (Exception error)
                        {
                            throw new Exception("FilialMetaDAL - Falha na exclusão interna de metas de filial abaixo da data de corte.\n" + error.Message);
                        }
                    }
                }
            }
            return Erros;
        }

        /// <summary>
        /// Runs the branch, date and value checks and joins their messages; an empty result means
        /// meta passed every check.
        /// </summary>
        public static string Consistir(FilialMeta meta)
        {
            string Erros = "";
            Erros += ConsistirFilial(meta.CodFilial);
            Erros += ConsistirData(meta.Data.ToString());
            Erros += ConsistirValor(meta.Valor.ToString());

            return Erros;
        }

        /// <summary>
        /// A code is valid only when FilialDAL.Existe finds it; the message includes the code as
        /// given.
        /// </summary>
        public static string ConsistirFilial(string codigo)
        {
            string Erros = "";
            Erros = "";
            if (!FilialDAL.Existe(codigo))
                Erros = "Filial inválida. " + codigo + Environment.NewLine;
            return Erros;
        }

        /// <summary>
        /// Takes the date as text and delegates to Util.ConsistirData, treating any non-empty reply
        /// as invalid.
        /// </summary>
        public static string ConsistirData(string data)
        {
            string Erros = "";
            if (!Util.ConsistirData(data).Equals(""))
            {
                Erros = "Data inválida. " + data + Environment.NewLine;
            }
            return Erros;
        }

        /// <summary>
        /// Delegates to Util.ConsistirNum with the given arguments and treats any non-empty reply
        /// as an invalid value.
        /// </summary>
        public static string ConsistirValor(string valor)
        {
            string Erros = "";
            if (!Util.ConsistirNum(valor, 2, 0, 9999999999).Equals(""))
                Erros = "Valor invalido. " + valor + Environment.NewLine;
            return Erros;
        }

        /// <summary>
        /// Returns every target of one branch, ordered by date, as new FilialMeta objects.
        /// Atualizar uses it as the baseline for its comparison.
        /// </summary>
        public static IList<FilialMeta> GetTable(string filial)
        {
            IList<FilialMeta> lista = new List<FilialMeta>();

            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;

                try
                {
                    string SQL = "";
                    SQL += " select  ";
                    SQL += " Filial,  ";
                    SQL += " Data,  ";
                    SQL += " Valor ";
                    SQL += " from FiliaisMetas ";
                    SQL += " where Filial = @Filial ";
                    SQL += " order by Filial, Data ";

                    command.CommandText = SQL;
                    command.Parameters.Clear();
                    // The code is trimmed before binding, so trailing spaces in the argument do
                    // not stop matching.
                    command.Parameters.Add(new SqlParameter("@Filial", filial.Trim()));

                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // Each column is read through its string form and parsed back into
                            // DateTime or decimal, so a null Valor or Data in the table makes the
                            // parse throw and is reported by the catch below.
                            FilialMeta meta = new FilialMeta()
                            {
                                CodFilial = dataReader["Filial"].ToString(),
                                Data = DateTime.Parse(dataReader["Data"].ToString()),
                                Valor = decimal.Parse(dataReader["Valor"].ToString()),
                            };
                            lista.Add(meta);
                        }
                    }
                }
                catch (Exception error)
                {
                    throw new Exception("FilialMetaDAL - Falha na coleta de metas de filial. \n" + error.Message);
                }
                return lista;
            }
        }
    }
}
