/*
 * Reads, validates and writes the RotasCliFor rows that link a route code to a CliFor code with a
 * Deslocamento value, using SQL Server through Microsoft.Data.SqlClient. Each public operation
 * opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao. The single-item Incluir,
 * Alterar and Excluir first check the item with Consistir or Existe, then hand the SQL to their
 * overloads that take a SqlCommand. Atualizar reuses those same overloads inside one transaction
 * to make the table match a whole list. Failures are rethrown as a plain Exception whose message
 * prefixes the original one, and successful writes are recorded through Cadastro.LoggDAL.Incluir.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using FiscalBr.EFDFiscal;
using FiscalBr.Common;
using DfeClient;

namespace Persistencia.Comercial
{
    /// <summary>
    /// Classe de RotaCliFor. Usada na manutenção da tabela RotasCliFor
    /// </summary>
    public class RotaCliForDAL
    {
        /// <summary>
        /// Ler clifor de rota
        /// </summary>
        /// <param name="rotaClifor"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static string Ler(Modelo.Comercial.RotaCliFor rotaClifor)
        {
            // Ler fills the passed object in place and uses the return value only as a status:
            // empty when a row was found, or a message naming the CliFor when none matched.
            string retorno = "";
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cm = conn.CreateCommand();
                cm.Connection = conn;
                try
                {
                    // The joins to Rotas and CliFor mean a RotasCliFor row whose route or CliFor
                    // code has no matching master row is not found here, even though it exists in
                    // RotasCliFor; top 1 limits the loop below to at most one pass.
                    string sql = "";
                    sql += " select top 1 ";
                    sql += "      RotasCliFor.Rota, ";
                    sql += "      Rotas.Nome as NomeRota, ";
                    sql += "      RotasCliFor.CliFor, ";
                    sql += "      Clifor.Nome as NomeCliFor, ";
                    sql += "      RotasCliFor.Deslocamento ";
                    sql += "  from RotasCliFor, Rotas, CliFor ";
                    sql += " where RotasCliFor.Rota = @Rota ";
                    sql += "   and RotasCliFor.CliFor = @CliFor ";
                    sql += "   and Rotas.Codigo = RotasCliFor.Rota ";
                    sql += "   and Clifor.Codigo = RotasCliFor.CliFor ";
                    cm.CommandText = sql;
                    cm.Parameters.Clear();
                    cm.Parameters.Add(new SqlParameter("@Rota", rotaClifor.IdRota));
                    cm.Parameters.Add(new SqlParameter("@CliFor", rotaClifor.IdCliFor));
                    // Dados da clifor
                    bool achou = false;
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achou = true;
                            // Values are trimmed before being written back, so IdRota and IdCliFor
                            // may change from the caller's text to the stored text; a null or
                            // non-numeric Deslocamento makes int.Parse throw, which the catch
                            // below wraps.
                            rotaClifor.IdRota = dr["Rota"].ToString().Trim();
                            rotaClifor.NomeRota = dr["NomeRota"].ToString().Trim();
                            rotaClifor.IdCliFor = dr["CliFor"].ToString().Trim();
                            rotaClifor.NomeCliFor = dr["NomeCliFor"].ToString().Trim();
                            rotaClifor.Deslocamento = int.Parse(dr["Deslocamento"].ToString());
                        }
                    }
                    // achou stays false only when the reader returned no row, and in that case the
                    // object's fields are left exactly as the caller passed them.
                    if (!achou)
                    {
                        retorno = "Não existe CliFor na rota. " + rotaClifor.IdCliFor;
                    }
                }
                catch (Exception ex)
                {
                    // Only the inner message is kept; the original exception is not attached as
                    // InnerException, so its type and stack trace are not carried to the caller.
                    throw new Exception("RotaCliForDAL - Falha na leitura de clifor rota.\n" + ex.Message);
                }
                return retorno;
            }
        }
        /// <summary>
        /// Ver se existe clifor em rota
        /// </summary>
        /// <returns></returns>
        public static bool Existe(string rota, string clifor)
        {
            // Starts as true and is cleared only when the count is zero, so any count of one or
            // more, including duplicate rows, reports true.
            bool retorno = true;
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cm = conn.CreateCommand();
                cm.Connection = conn;
                try
                {
                    cm.CommandText = "select count(*) from RotasCliFor where Rota = @Rota and CliFor = @CliFor ";
                    cm.Parameters.Clear();
                    // Both codes are trimmed here; a null argument fails inside the try and
                    // surfaces as the wrapped Exception rather than a bare NullReferenceException.
                    cm.Parameters.Add(new SqlParameter("@Rota", rota.Trim()));
                    cm.Parameters.Add(new SqlParameter("@CliFor", clifor.Trim()));
                    // count(*) comes back from SQL Server as an int, so the direct cast holds.
                    int i = (int)cm.ExecuteScalar();
                    if (i == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaCliForDAL - Falha em ver se existe clifor de rota. \n" + ex.Message);
                }
                return retorno;
            }
        }
        /// <summary>
        /// Atualizar CliFor para Rota
        /// </summary>
        /// <param name="cats"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static string Atualizar(IList<Modelo.Comercial.RotaCliFor> cats)
        {
            // Atualizar treats cats as the complete desired contents of RotasCliFor: listed rows
            // are updated or inserted and every stored row absent from the list is deleted, so an
            // empty list deletes all rows returned by GetTable.
            string retorno = "";
            // All items are validated before any write; the gathered message only names the route
            // of each failing item, not the details Consistir produced.
            foreach (Modelo.Comercial.RotaCliFor cat in cats)
            {
                if (Consistir(cat) != "")
                {
                    retorno = retorno + "RotaCliForDAL - Erros na CliFor rota " + cat.IdRota;
                }
            }
            if (retorno != "")
            {
                throw new Exception("RotaCliForDAL - Erros detectados na atualização.\n" + retorno);
            }
            // The snapshot is read on its own connection before the transaction starts, and every
            // comparison below is against it, not against rows written during this run; a pair
            // repeated in cats is therefore sent to Incluir twice when it is not yet stored.
            IList<Modelo.Comercial.RotaCliFor> Antes = GetTable();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                // If any step throws, the transaction is disposed without Commit, which rolls back
                // every change made through cd.
                using (SqlTransaction transaction = conn.BeginTransaction())
                {
                    using (SqlCommand cd = conn.CreateCommand())
                    {
                        cd.Transaction = transaction;
                        bool achou = false;
                        try
                        {
                            // Processa os itens na lista comparando com o banco
                            foreach (Modelo.Comercial.RotaCliFor cat in cats)
                            {
                                // Example: stored (R1,C1,10) and (R1,C2,5), list (r1,C1,12) and
                                // (R2,C3,0); this loop calls Alterar for R1/C1 with 12 and Incluir
                                // for R2/C3, then the second loop calls Excluir for R1/C2.
                                achou = false;
                                bool mudou = false;
                                foreach (Modelo.Comercial.RotaCliFor Ante in Antes)
                                {
                                    // Keys are compared after Trim and ToUpper, so " r1 " in the
                                    // list matches "R1" stored; this also absorbs the untrimmed
                                    // values GetTable returns.
                                    if (cat.IdRota.Trim().ToUpper() == Ante.IdRota.Trim().ToUpper())
                                    {
                                        if (cat.IdCliFor.Trim().ToUpper() == Ante.IdCliFor.Trim().ToUpper())
                                        {
                                            achou = true;
                                            // Only Deslocamento is compared, since the key pair is
                                            // already equal; an unchanged item sends no SQL at
                                            // all.
                                            if ((cat.Deslocamento != Ante.Deslocamento) ||
                                                (cat.Deslocamento != Ante.Deslocamento))
                                                mudou = true;
                                            break;
                                        }
                                    }
                                }
                                // Altera CliFor em Rota alterado
                                if (achou)
                                {
                                    if (mudou)
                                    {
                                        Alterar(cat, cd);
                                    }
                                }
                                // Se não achou inclui Novo CliFor em Rota
                                if (!achou)
                                {
                                    Incluir(cat, cd);
                                }
                            }
                            // Processa o arquivo antes comparando com a lista
                            foreach (Modelo.Comercial.RotaCliFor Ante in Antes)
                            {
                                // The second pass finds stored rows that no list item matches,
                                // using the same trimmed, case-insensitive key test as the first
                                // pass.
                                achou = false;
                                foreach (Modelo.Comercial.RotaCliFor cat in cats)
                                {
                                    if (cat.IdRota.Trim().ToUpper() == Ante.IdRota.Trim().ToUpper())
                                    {
                                        if (cat.IdCliFor.Trim().ToUpper() == Ante.IdCliFor.Trim().ToUpper())
                                        {
                                            achou = true;
                                            break;
                                        }
                                    }
                                }
                                // Se não achou exclui clifor em Rota
                                if (!achou)
                                {
                                    Excluir(Ante, cd);
                                }
                            }
                            // Commit happens only after both passes succeed.
                            transaction.Commit();
                            // The log entry is written after Commit, so if LoggDAL.Incluir throws,
                            // the changes stay committed while the caller still receives the
                            // wrapped exception.
                            Cadastro.LoggDAL.Incluir("RotaCliFor", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("RotaCliForDAL - Falha na atualização de CliFor de rota.\n" + ex.Message);
                        }
                        // retorno is always empty here, since any validation error already threw
                        // above.
                        return retorno;
                    }
                }
            }
        }
        /// <summary>
        /// Incluir banco com dados
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static string Incluir(Modelo.Comercial.RotaCliFor cat)
        {
            // Validation, the existence check and the insert each use separate connections and no
            // transaction, so the check and the insert are separate steps.
            string retorno = Consistir(cat);
            if (retorno != "")
            {
                throw new Exception("RotaCliForDAL - Erros detectados.\n" + retorno);
            }
            // Existe trims both codes, matching how the insert overload stores them.
            if (Existe(cat.IdRota, cat.IdCliFor))
            {
                throw new Exception("RotaCliForDAL - Já existe.");
            }
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = conn.CreateCommand())
                {
                    // The connection is opened after the command is created; the command stays
                    // bound to it and runs without a transaction.
                    conn.Open();
                    try
                    {
                        Incluir(cat, cm);
                        // The log key is the route and CliFor joined by one space, as given by the
                        // caller, without trimming.
                        Cadastro.LoggDAL.Incluir("RotasCliFor", cat.IdRota + " " + cat.IdCliFor, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CanalCategoriaDAL - Falha na inclusão de CliFor em rota. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }
        /// <summary>
        /// Incluir banco com dados
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static string Incluir(Modelo.Comercial.RotaCliFor cat, SqlCommand command)
        {
            // Shared by the single Incluir and by Atualizar; it rewrites CommandText and
            // Parameters, so one command can be reused for each statement, and whatever
            // transaction is set on the command applies.
            try
            {
                string sql = "";
                sql += " insert into RotasCliFor ( ";
                sql += " Rota, ";
                sql += " CliFor, ";
                sql += " Deslocamento ";
                sql += " ) values ( ";
                sql += " @Rota, ";
                sql += " @CliFor, ";
                sql += " @Deslocamento ";
                sql += " ) ";
                command.CommandText = sql;
                command.Parameters.Clear();
                // The route is stored trimmed and upper-cased, while CliFor is only trimmed, so
                // CliFor keeps its original case.
                command.Parameters.Add(new SqlParameter("@Rota", cat.IdRota.Trim().ToUpper()));
                command.Parameters.Add(new SqlParameter("@CliFor", cat.IdCliFor.Trim()));
                command.Parameters.Add(new SqlParameter("@Deslocamento", cat.Deslocamento));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaCliForDAL - Falha na inclusão CliFor em Rota. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Alterar CliFor em rota
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static string Alterar(Modelo.Comercial.RotaCliFor cat)
        {
            string retorno = "";
            // Same order as Incluir, validate then check existence, except that here the pair must
            // already exist.
            retorno += Consistir(cat);
            if (retorno != "")
            {
                throw new Exception("RotaCliForDAL - Erros detectados.\n" + retorno);
            }
            if (!Existe(cat.IdRota, cat.IdCliFor))
            {
                throw new Exception("RotaCliForDAL - Não existe.");
            }
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        Alterar(cat, cm);
                        Cadastro.LoggDAL.Incluir("RotasCliFor", cat.IdRota + " " + cat.IdCliFor, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RotaCliFoirDAL - Falha na alteração CliFor em rota. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }
        /// <summary>
        /// Atualizar CliFor em rota
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static string Alterar(Modelo.Comercial.RotaCliFor cat, SqlCommand command)
        {
            // Only Deslocamento is updated; the route and CliFor in cat select the row, with the
            // same trimming and upper-casing used on insert.
            string retorno = "";
            try
            {
                string sql = "";
                sql += " update RotasCliFor  set ";
                sql += "       Deslocamento = @Deslocamento ";
                sql += " where RotasCliFor.Rota = @Rota ";
                sql += "   and RotasCliFor.CliFor = @CliFor ";
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Rota", cat.IdRota.Trim().ToUpper()));
                command.Parameters.Add(new SqlParameter("@CliFor", cat.IdCliFor.Trim()));
                command.Parameters.Add(new SqlParameter("@Deslocamento", cat.Deslocamento));
                // The affected row count is not checked, so a key that matches nothing updates
                // zero rows without error.
                command.ExecuteNonQuery();
                // Parameters are cleared after running so the shared command carries nothing into
                // the next call.
                command.Parameters.Clear();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaCliForDAL - Falha na alteração interna de CliFor em rota. \n" + ex.Message);
            }
            return retorno;
        }
        /// <summary>
        /// Excluir CliFor em rota
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static string Excluir(Modelo.Comercial.RotaCliFor cat)
        {
            string retorno = "";
            // No Consistir call here, only existence is checked, so a row whose route or CliFor
            // master is gone can still be deleted.
            if (!Existe(cat.IdRota, cat.IdCliFor))
            {
                throw new Exception("RotaCliForDAL - Não existe.");
            }
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        Excluir(cat, cm);
                        // Here the route is trimmed in the log key, unlike in Incluir and Alterar.
                        Cadastro.LoggDAL.Incluir("RotaCliFor", cat.IdRota.Trim() + " " + cat.IdCliFor, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CanalCategoriaDAL - Falha na exclusão interna de CliFor em rota " + cat.IdRota.Trim() + "\n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }
        /// <summary>
        /// Excluir interno c/command
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static string Excluir(Modelo.Comercial.RotaCliFor cat, SqlCommand command)
        {
            string retorno = "";
            try
            {
                string sql = "";
                // Deletes every row with the pair; since Existe counts such rows, more than one
                // matching row would be removed together.
                sql += " delete from RotasClifor ";
                sql += " where RotasCliFor.Rota = @Rota ";
                sql += "   and RotasCliFor.CliFor = @CliFor ";
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Rota", cat.IdRota.Trim().ToUpper()));
                command.Parameters.Add(new SqlParameter("@CliFor", cat.IdCliFor.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaCliForDAL - Falha na exclusão interna de CliFor em rota " + cat.IdRota.Trim() + "\n" + ex.Message);
            }
            return retorno;
        }
        /// <summary>
        /// Consistir dados
        /// </summary>
        /// <returns></returns>
        public static string Consistir(Modelo.Comercial.RotaCliFor rota)
        {
            // Runs all three checks and concatenates their messages, each ending with a newline,
            // so the caller sees every problem at once; an empty result means the item passed.
            string retorno = "";
            try
            {
                retorno += ConsistirRota(rota.IdRota);
                retorno += ConsistirCliFor(rota.IdCliFor);
                // Deslocamento is an int turned into text here so it goes through the generic
                // numeric check.
                retorno += ConsistirDeslocamento(Convert.ToString(rota.Deslocamento));
            }
            catch (Exception ex)
            {
                throw new Exception("RotaCliForDAL - Falha na consistência de CliFor na rota. \n" + ex.Message);
            }
            return retorno;
        }
        /// <summary>
        /// Consistir rota
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>
        public static string ConsistirRota(string codigo)
        {
            string erro = "";
            // Validity is whatever RotaDAL.Existe reports for the code as passed, without
            // trimming.
            if (!RotaDAL.Existe(codigo))
            {
                erro = "Rota inválida. " + codigo + Environment.NewLine;
            }
            return erro;
        }
        /// <summary>
        /// Consistir CliFor
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>
        public static string ConsistirCliFor(string codigo)
        {
            string erro = "";
            // Validity is whatever Cadastro.CliforDAL.Existe reports for the code as passed,
            // without trimming.
            if (!Cadastro.CliforDAL.Existe(codigo))
            {
                erro = "CliFor inválido. " + codigo + Environment.NewLine;
            }
            return erro;
        }
        /// <summary>
        /// Consistir deslocamento
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static string ConsistirDeslocamento(string x)
        {
            // Any non-empty reply from ConsistirNum is replaced by one fixed message with the
            // value, so its own wording is not passed on.
            string retorno = Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999);
            if (retorno != "") retorno = "Deslocamento inválido. " + x + Environment.NewLine;
            return retorno;
        }
        /// <summary>
        /// Trazer lista de RotaCliFor
        /// </summary>
        /// <returns></returns>
        public static IList<Modelo.Comercial.RotaCliFor> GetTable()
        {
            // Returns every linked row with route and CliFor names; rows lacking a matching Rotas
            // or CliFor master are left out by the join, so Atualizar never sees them and never
            // deletes them.
            IList<Modelo.Comercial.RotaCliFor> local = new List<Modelo.Comercial.RotaCliFor>();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cm = conn.CreateCommand();
                cm.Connection = conn;
                try
                {
                    string sql = "";
                    sql += " select ";
                    sql += "      RotasCliFor.Rota, ";
                    sql += "      Rotas.Nome as NomeRota, ";
                    sql += "      RotasCliFor.CliFor, ";
                    sql += "      Clifor.Nome as NomeCliFor, ";
                    sql += "      RotasCliFor.Deslocamento ";
                    sql += "  from RotasCliFor, Rotas, CliFor ";
                    sql += " where Rotas.Codigo = RotasCliFor.Rota ";
                    sql += "   and Clifor.Codigo = RotasCliFor.CliFor ";
                    cm.CommandText = sql;
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Comercial.RotaCliFor catx = new Modelo.Comercial.RotaCliFor();
                            // Values are not trimmed here, unlike Ler; callers that compare keys
                            // must trim, as Atualizar does.
                            catx.IdRota = dr["Rota"].ToString();
                            catx.NomeRota = dr["NomeRota"].ToString();
                            catx.IdCliFor = dr["CliFor"].ToString();
                            catx.NomeCliFor = dr["NomeCliFor"].ToString();
                            // A null or non-numeric Deslocamento throws, aborting the whole read
                            // through the catch below.
                            catx.Deslocamento = int.Parse(dr["Deslocamento"].ToString());
                            local.Add(catx);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaCliForDAL - Falha na coleta CliFor de Rotas. \n" + ex.Message);
                }
                // An empty table yields an empty list, not null.
                return local;
            }
        }

    }
}
