/*
 * Reads, creates, updates, deletes, seeds and lists dock records in the WMSDocas table, where each
 * row ties a branch code (Filial) to an entry address and an exit address. Each public method
 * opens its own SQL Server connection from Modelo.Configuracao.RegraNegocio.Conexao and rethrows
 * any failure as a new Exception with a "WMSDocaDAL - ..." prefix followed by the inner message.
 * Incluir and Alterar run Consistir first and then Existe, so a write goes ahead only when
 * validation returns an empty string and the row's presence fits the operation; Excluir checks
 * Existe only. Reads fill WMSDoca objects and then load the related branch and addresses through
 * FilialDAL.Ler and WMSEnderecoDAL.Ler, while writes record an audit entry through LoggDAL.Incluir
 * with the codes INCL, ALTE or EXCL.
 */
using Modelo;
using Modelo.WMS;
using System;
using System.Collections.Generic;

namespace Persistencia.WMS
{
    /// <summary>
    /// Holds no state: every member is static and each call opens its own connection, so the
    /// methods can be called in any order.
    /// </summary>
    public class WMSDocaDAL
    {
        //------------------------------------------------------------//
        //                      Consultar                             //
        //------------------------------------------------------------//
        public static string Ler(WMSDoca doca)
        {
            //---leitura do código da doca na filial

            string r = "";

            // Declared outside the try so the finally block can close it; it is still null if the
            // failure happens before ExecuteReader returns, which is why the finally block checks
            // for null.
            Microsoft.Data.SqlClient.SqlDataReader readerSql = null;
            // The passed doca is filled in place; the return value is "" when a row was found and
            // a message when none was, so callers must check for a non-empty string rather than
            // expect an exception.
            using (var conexao = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                Microsoft.Data.SqlClient.SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    string sql = "";
                    // "top 1" limits the result to one row, so the loop body runs at most once
                    // even if the table held several rows for the branch.
                    sql += "select top 1 ";
                    sql += "      Filial,  ";
                    sql += "      EnderecoEntrada,  ";
                    sql += "      EnderecoSaida  ";
                    sql += " from WMSDocas ";
                    sql += "where Filial = @Filial ";
                    command.CommandText = sql;
                    // The branch code is passed as given, without the Trim that Incluir and
                    // Alterar apply before storing.
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Filial", doca.Filial.Codigo));
                    readerSql = command.ExecuteReader();
                    bool encontrou = false;
                    while (readerSql.Read())
                    {
                        encontrou = true;
                        // Overwrites the object's codes with the stored values, so after the call
                        // they match the database row.
                        doca.Filial.Codigo = readerSql["Filial"].ToString();
                        doca.EnderecoEntrada.Codigo = readerSql["EnderecoEntrada"].ToString();
                        doca.EnderecoSaida.Codigo = readerSql["EnderecoSaida"].ToString();

                        // The related lookups run while this reader is still open, so the branch
                        // and both address objects are fully loaded before the not-found check
                        // below.
                        Cadastro.FilialDAL.Ler(doca.Filial);

                        WMSEnderecoDAL.Ler(doca.EnderecoEntrada);
                        WMSEnderecoDAL.Ler(doca.EnderecoSaida);
                    }
                    // No row leaves the doca's codes as they were and only sets the message;
                    // nothing is thrown for this case.
                    if (!encontrou)
                    {
                        r = "Não existe a doca desta filial. ";
                    }
                }
                catch (Exception ex)
                {
                    // Only the message text of the caught exception is carried into the new one.
                    throw new Exception("WMSDocaDAL - Falha na leitura de doca. \n" + ex.Message);
                }
                finally
                {
                    if (readerSql != null)
                    {
                        readerSql.Close();
                    }
                }
                return r;
            }
        }

        public static bool Existe(string codigoFilial)
        {
            // Starts true and becomes false only when the count is exactly 0, so two or more rows
            // for the branch also count as existing.
            bool r = true;

            using (var conexao = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                Microsoft.Data.SqlClient.SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    string sql = "select count(*) from WMSDocas where Filial = @Filial ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Filial", codigoFilial));

                    // count(*) comes back as an int, which is why the direct cast to int is used.
                    int nRet = (int)command.ExecuteScalar();

                    if (nRet == 0)
                    {
                        r = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("WMSDocaDAL - Falha em ver se existe a doca de WMS. \n" + ex.Message);
                }
                return r;
            }
        }
        //------------------------------------------------------------//
        //                      Incluir                               //
        //------------------------------------------------------------//
        public static string Incluir(WMSDoca doca)
        {
            // Consistir returns every problem at once; any non-empty result stops the insert and
            // all messages are put into the exception text.
            string r = Consistir(doca);
            if (!r.Equals(""))
            {
                throw new Exception("WMSDocaDAL - Erros detectados.\n" + r);
            }

            // Rejects a second dock for the same branch, keeping the one-row-per-Filial shape that
            // Ler, Alterar and Excluir rely on.
            if (Existe(doca.Filial.Codigo))
            {
                throw new Exception("WMSDocaDAL - Já existe a doca.");
            }

            using (var conexao = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var command = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        string sql = "";
                        sql += " insert into WMSDocas ( ";
                        sql += " Filial, ";
                        sql += " EnderecoEntrada,  ";
                        sql += " EnderecoSaida ";
                        sql += "  ) values ( ";
                        sql += "  @Filial, ";
                        sql += "  @EnderecoEntrada, ";
                        sql += "  @EnderecoSaida ";
                        sql += " )";

                        command.CommandText = sql;
                        // Codes are trimmed before storing, so values with leading or trailing
                        // spaces are stored without them.
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Filial", doca.Filial.Codigo.Trim()));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EnderecoEntrada", doca.EnderecoEntrada.Codigo.Trim()));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EnderecoSaida", doca.EnderecoSaida.Codigo.Trim()));

                        command.ExecuteNonQuery();
                        // Logged only after the insert has run; if the log call throws, the row is
                        // already inserted but the caller still receives the insertion failure
                        // message.
                        Cadastro.LoggDAL.Incluir("WMSDoca", doca.Filial.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("WMSDocaDAL - Falha na inclusão de doca. \n" + ex.Message);
                    }
                    // Success always returns ""; every failure path throws instead.
                    return "";
                }
            }
        }

        //------------------------------------------------------------//
        //                      Inicializar                           //
        //------------------------------------------------------------//
        public static string Inicializar()
        {
            using (var conexao = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var command = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        // Seeding happens only when the table is completely empty; if any row
                        // exists, branches without a dock stay without one.
                        command.CommandText = "select count(*) from WMSDocas ";
                        int nregs = (int)command.ExecuteScalar();
                        if (nregs == 0)
                        {
                            string sql = "";
                            sql += "insert into WMSDocas ";
                            // Inserts one row per branch in Filiais, using the same WMSEnderecos
                            // code for both entry and exit; "top 1" has no order by, so which
                            // address is taken is not fixed. For example, an empty WMSDocas and
                            // three branches give three rows. No audit entry is written here.
                            sql += "  select Filiais.Codigo, ";
                            sql += "         (select top 1 Codigo from WMSEnderecos),  ";
                            sql += "         (select top 1 Codigo from WMSEnderecos)";
                            sql += "   from Filiais";
                            
                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("WMSDocaDAL - Falha na inicialização de docas. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        //------------------------------------------------------------//
        //                      Alterar                               //
        //------------------------------------------------------------//
        public static string Alterar(WMSDoca doca)
        {
            // Same validation gate as Incluir; since a non-empty result throws, the value returned
            // at the end is always "".
            string r = Consistir(doca);
            if (!r.Equals(""))
            {
                throw new Exception("WMSDocaDAL - Erros detectados.\n" + r);
            }

            // Updating requires an existing row for the branch; the branch code is the lookup key
            // and is not itself changed by the update.
            if (!Existe(doca.Filial.Codigo))
            {
                throw new Exception("WMSDocaDAL - Não existe a doca.");
            }

            using (var conexao = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        string sql = "";
                        // Only the two address codes are rewritten; the row is matched by the
                        // trimmed branch code.
                        sql += " update WMSDocas set ";
                        sql += " EnderecoEntrada = @EnderecoEntrada, ";
                        sql += " EnderecoSaida = @EnderecoSaida ";
                        sql += " where Filial = @Filial ";

                        command.CommandText = sql;
                        command.Connection = conexao;
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Filial", doca.Filial.Codigo.Trim()));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EnderecoEntrada", doca.EnderecoEntrada.Codigo.Trim()));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EnderecoSaida", doca.EnderecoSaida.Codigo.Trim()));

                        command.ExecuteNonQuery();
                        // Audit entry with the ALTE code, written after the update has run.
                        Cadastro.LoggDAL.Incluir("WMSDoca", doca.Filial.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("WMSDocaDAL - Falha na alteração de doca. \n" + ex.Message);
                    }
                    return r;
                }
            }
        }

        //------------------------------------------------------------//
        //                      Excluir                               //
        //------------------------------------------------------------//
        public static string Excluir(WMSDoca doca)
        {
            string r = "";
            // Deletion skips Consistir and only requires that a row exists for the branch.
            if (!Existe(doca.Filial.Codigo))
            {
                throw new Exception("WMSDocaDAL - Não existe a doca.");
            }

            using (var conexao = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        command.CommandText = " delete from WMSDocas where Filial = @Filial ";
                        // The branch code is used untrimmed here, as in Ler and Existe.
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Filial", doca.Filial.Codigo));
                        command.ExecuteNonQuery();
                        // Audit entry with the EXCL code, written after the delete has run.
                        Cadastro.LoggDAL.Incluir("WMSDoca", doca.Filial.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("WMSDocaDAL - Falha na exclusão de doca. \n" + ex.Message);
                    }
                    return r;
                }
            }
        }

        //------------------------------------------------------------//
        //                      Consistir                             //
        //------------------------------------------------------------//
        public static string Consistir(WMSDoca doca)
        {
            string r = "";
            try
            {
                // All three checks always run and their messages are appended, each ending in a
                // newline; for example, an invalid branch and an invalid exit address give two
                // lines, while an empty result means all three passed.
                r += ConsistirFilial(doca.Filial.Codigo);
                r += ConsistirEnderecoEntrada(doca.EnderecoEntrada.Codigo);
                r += ConsistirEnderecoSaida(doca.EnderecoSaida.Codigo);
                return r;
            }
            catch (Exception ex)
            {
                throw new Exception("WMSDocaDAL - Falha na consistência de doca. \n" + ex.Message);
            }
        }
        /// <summary>
        /// Returns "" when FilialDAL.Existe accepts the code, otherwise a message that includes the
        /// rejected code.
        /// </summary>
        public static string ConsistirFilial(string x)
        {
            string r = "";
            if (!Cadastro.FilialDAL.Existe(x))
            {
                r = "Filial inválida. " + x + Environment.NewLine;
            }
            return r;
        }
        public static string ConsistirEnderecoEntrada(string x)
        {
            string r = "";
            // Entry and exit addresses are checked with the same WMSEnderecoDAL.VerSeExiste call;
            // only the message text differs between the two methods.
            if (!WMSEnderecoDAL.VerSeExiste(x))
            {
                r = "Doca de entrada inválida. " + x + Environment.NewLine;
            }
            return r;
        }
        public static string ConsistirEnderecoSaida(string x)
        {
            string r = "";
            if (!WMSEnderecoDAL.VerSeExiste(x))
            {
                r = "Doca de saída inválida. " + x + Environment.NewLine;
            }
            return r;
        }

        //-----------------------------------------------------
        //                      Coleta todos
        //-----------------------------------------------------
        public static IList<WMSDoca> GetTable()
        {
            // Returns one item per branch, docked or not, in branch code order.
            IList<WMSDoca> rLista = new List<WMSDoca>();

            Microsoft.Data.SqlClient.SqlDataReader readerSql = null;
            using (var conexao = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                Microsoft.Data.SqlClient.SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    string sql = "";
                    // The left join from Filiais keeps branches with no dock row, and coalesce
                    // turns their missing addresses into "". For example, branches 01 and 02 with
                    // only 01 docked give two items, with 02 having empty address codes.
                    sql += "select  ";
                    sql += "      Filiais.Codigo as Filial,  ";
                    sql += "      coalesce(WMSDocas.EnderecoEntrada, '') as EnderecoEntrada,  ";
                    sql += "      coalesce(WMSDocas.EnderecoSaida, '')  as EnderecoSaida";
                    sql += " from Filiais";
                    sql += " left join WMSDocas";
                    sql += "      on WMSDocas.Filial = Filiais.Codigo";
                    sql += " order by Filiais.Codigo ";
                    command.CommandText = sql;
                    readerSql = command.ExecuteReader();
                    while (readerSql.Read())
                    {
                        WMSDoca reg = new WMSDoca();
                        reg.Filial.Codigo = readerSql["Filial"].ToString();
                        reg.EnderecoEntrada.Codigo = readerSql["EnderecoEntrada"].ToString();
                        reg.EnderecoSaida.Codigo = readerSql["EnderecoSaida"].ToString();

                        // The branch is always loaded; address lookups are skipped for empty
                        // codes, so undocked branches keep address objects whose only value is
                        // Codigo "".
                        Cadastro.FilialDAL.Ler(reg.Filial);
                        if (!reg.EnderecoEntrada.Codigo.Equals(""))
                        {
                            WMSEnderecoDAL.Ler(reg.EnderecoEntrada);
                        }
                        if (!reg.EnderecoSaida.Codigo.Equals(""))
                        {
                            WMSEnderecoDAL.Ler(reg.EnderecoSaida);
                        }
                        rLista.Add(reg);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including one in the nested lookups, discards the partial list
                    // and is reported as a collection failure.
                    throw new Exception("WMSDocaDAL - Falha na coleta de docas. \n" + ex.Message);
                }
                finally
                {
                    if (readerSql != null)
                    {
                        readerSql.Close();
                    }
                }
                return rLista;
            }
        }
    }
}
