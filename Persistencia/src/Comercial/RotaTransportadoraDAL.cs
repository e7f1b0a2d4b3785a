/*
 * Maintains the link table RotasTransportadoras, which pairs route codes with carrier codes,
 * through static ADO.NET calls that each open their own connection from RegraNegocio.Conexao.
 * Reads join the link rows to Rotas and Transportadoras to bring back both names, so a link whose
 * route or carrier row is absent is not returned by Ler or GetTable. Incluir and Excluir each have
 * a public form that validates, checks existence, runs the SQL and logs, and a command form that
 * only runs SQL on a caller's command. Atualizar uses the command forms inside one transaction to
 * make the table match a given list. Failures are rethrown as new exceptions whose message is a
 * class prefix followed by the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Comercial;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;

namespace Persistencia.Comercial
{
    public class RotaTransportadoraDAL
    {
        #region Metodos Staticos

        /// <summary>
        /// Fills the given object in place from the first matching link row, replacing both ids
        /// with the trimmed database values and setting both names. Returns an empty string when a
        /// row is found, and "Não existe. " when none matches, leaving the object untouched in that
        /// case. The ids are sent as they are, without trimming.
        /// </summary>
        public static string Ler(RotaTransportadora rotaTransportadora)
        {
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened before the try, so a failure to open surfaces as the
                // driver's own exception rather than the wrapped one.
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    string textCommand = "";
                    textCommand += " select top 1 ";
                    textCommand += "      RotasTransportadoras.Rota, ";
                    textCommand += "      Rotas.Nome as NomeRota, ";
                    textCommand += "      RotasTransportadoras.Transportadora, ";
                    textCommand += "      Transportadoras.Nome as NomeTransportadora ";
                    // The comma join with the two conditions at the end acts as an inner join: the
                    // link is found only if its route is also in Rotas and its carrier in
                    // Transportadoras.
                    textCommand += "  from RotasTransportadoras, Rotas, Transportadoras ";
                    textCommand += " where RotasTransportadoras.Rota = @Rota ";
                    textCommand += "   and RotasTransportadoras.Transportadora = @Transportadora ";
                    textCommand += "   and Rotas.Codigo = RotasTransportadoras.Rota ";
                    textCommand += "   and Transportadoras.Codigo = RotasTransportadoras.Transportadora ";

                    command.CommandText = textCommand;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Rota", rotaTransportadora.IdRota));
                    command.Parameters.Add(new SqlParameter("@Transportadora", rotaTransportadora.IdTransportadora));

                    bool existe = false;
                    using (SqlDataReader leitor = command.ExecuteReader())
                    {
                        // With top 1 the loop runs at most once; existe records whether it did.
                        while (leitor.Read())
                        {
                            existe = true;
                            rotaTransportadora.IdRota = leitor["Rota"].ToString().Trim();
                            rotaTransportadora.NomeRota = leitor["NomeRota"].ToString().Trim();
                            rotaTransportadora.IdTransportadora = leitor["Transportadora"].ToString().Trim();
                            rotaTransportadora.NomeTransportadora = leitor["NomeTransportadora"].ToString().Trim();
                        }
                    }
                    if (existe == false) { retorno = "Não existe. "; }
                }
                catch (Exception ex)
                {
                    // Only the message text of the original exception is carried over, after a
                    // newline.
                    throw new Exception("RotaTransportadoraDAL - Falha na leitura de transportadora rota.\n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Counts link rows for the trimmed pair and returns false only when the count is zero,
        /// true for one or more. Unlike Ler, it does not join to Rotas or Transportadoras, so a
        /// link row counts even if its route or carrier has no master row.
        /// </summary>
        public static bool Existe(string rota, string transportadora)
        {
            bool retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    command.CommandText = "select count(*) from RotasTransportadoras where Rota = @Rota and Transportadora = @Transportadora ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Rota", rota.Trim()));
                    command.Parameters.Add(new SqlParameter("@Transportadora", transportadora.Trim()));

                    // count(*) comes back as an int, so the direct cast holds.
                    int valor = (int)command.ExecuteScalar();
                    if (valor == 0) { retorno = false; }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaTransportadoraDAL - Falha em ver se existe transportadora de rota. \n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Replaces the whole set of route–carrier links with the given list and returns an empty
        /// string; any problem is thrown. Example: the database holds (R1,T1) and (R1,T2) and the
        /// list holds (R1,T1) and (R2,T1), so (R2,T1) is inserted, (R1,T2) is deleted and (R1,T1)
        /// is left alone.
        /// </summary>
        public static string Atualizar(IList<RotaTransportadora> cats)
        {
            string retorno = "";

            // Every item is validated before anything is written; the route codes of all failing
            // items are gathered, space-separated, into one exception, so a single bad item blocks
            // the whole update.
            foreach (RotaTransportadora cat in cats)
            {
                if (Consistir(cat) != "")
                {
                    retorno += " " + cat.IdRota;
                }
            }
            if (retorno != "") { throw new Exception("RotaTransportadoraDAL - Erros detectados na atualização.\n" + retorno); }

            // The current links are read on a separate connection before the transaction begins,
            // and through GetTable's join, so only links with existing route and carrier rows take
            // part in the comparison and can be deleted.
            var lerBanco = GetTable();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // Every insert and delete reuses this one command bound to the
                        // transaction; the command forms of Incluir and Excluir reset its text and
                        // parameters each time.
                        command.Transaction = trans;
                        bool existe = false;
                        try
                        {
                            foreach (RotaTransportadora cat in cats)
                            {
                                existe = false;
                                foreach (RotaTransportadora bd in lerBanco)
                                {
                                    // Pairs are compared after trimming and upper-casing both
                                    // sides, so differences in case or padding cause no insert or
                                    // delete.
                                    if (cat.IdRota.Trim().ToUpper() == bd.IdRota.Trim().ToUpper())
                                    {
                                        if (cat.IdTransportadora.Trim().ToUpper() == bd.IdTransportadora.Trim().ToUpper())
                                        {
                                            existe = true; break;
                                        }
                                    }
                                }
                                // An item absent from the database is inserted; if the list
                                // repeats such an item, each copy is inserted, and the outcome
                                // rests on the table's constraints.
                                if (!existe)
                                {
                                    Incluir(cat, command);
                                }
                            }
                            // Second pass: each database link not found in the list is deleted,
                            // using the values as read from the database.
                            foreach (RotaTransportadora bd in lerBanco)
                            {
                                existe = false;
                                foreach (RotaTransportadora cat in cats)
                                {
                                    if (cat.IdRota.Trim().ToUpper() == bd.IdRota.Trim().ToUpper())
                                    {
                                        if (cat.IdTransportadora.Trim().ToUpper() == bd.IdTransportadora.Trim().ToUpper())
                                        {
                                            existe = true; break;
                                        }
                                    }
                                }
                                if (!existe)
                                {
                                    Excluir(bd, command);
                                }
                            }

                            // If anything above throws, the transaction is disposed without a
                            // commit and the inserts and deletes are rolled back.
                            trans.Commit();
                            // The log entry is written after the commit, so if logging throws, the
                            // caller gets the wrapped failure although the changes are already
                            // saved.
                            LoggDAL.Incluir("RotaTransportador", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("RotaTransportadoraDAL - Falha na atualização de transportadora de rota.\n" + ex.Message);
                        }
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Adds one link on its own connection, without a transaction. It throws with the
        /// validation messages if the route or carrier is unknown, throws "Já existe." if the pair
        /// is already linked, then inserts and logs the pair with INCL. Returns an empty string
        /// whenever it does not throw.
        /// </summary>
        public static string Incluir(RotaTransportadora cat)
        {
            string retorno = Consistir(cat);
            if (retorno != "") { throw new Exception("RotaTransportadoraDAL - Erros detectados.\n" + retorno); }

            if (Existe(cat.IdRota, cat.IdTransportadora)) { throw new Exception("RotaTransportadoraDAL - Já existe."); }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        Incluir(cat, command);
                        LoggDAL.Incluir("RotaTransportadora", cat.IdRota + " " + cat.IdTransportadora, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RotaTransportadoraDAL - Falha na inclusão de transportadora em rota. \n" + ex.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Runs the insert on a command whose connection the caller has opened and, in Atualizar,
        /// whose transaction is set. Clearing the earlier parameters lets the command be reused in
        /// a loop. The route is stored trimmed and upper-cased, the carrier only trimmed.
        /// </summary>
        public static string Incluir(RotaTransportadora cat, SqlCommand command)
        {
            try
            {
                string textCommand = "";
                textCommand += " insert into RotasTransportadoras ( ";
                textCommand += " Rota, ";
                textCommand += " Transportadora ";
                textCommand += " ) values ( ";
                textCommand += " @Rota, ";
                textCommand += " @Transportadora ";
                textCommand += " ) ";

                command.CommandText = textCommand;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Rota", cat.IdRota.Trim().ToUpper()));
                command.Parameters.Add(new SqlParameter("@Transportadora", cat.IdTransportadora.Trim()));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaTransportadoraDAL - Falha na inclusão transportadora em Rota. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Removes one existing link on its own connection and logs it with EXCL, after throwing
        /// "Não existe." when Existe finds no such pair. Errors from the command form arrive
        /// already wrapped and are wrapped again here, so the message carries two prefixes.
        /// </summary>
        public static string Excluir(RotaTransportadora cat)
        {
            string retorno = "";
            if (!Existe(cat.IdRota, cat.IdTransportadora)) { throw new Exception("RotasTransportadorasDAL - Não existe."); }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        Excluir(cat, command);
                        LoggDAL.Incluir("RotaTransportadora", cat.IdRota.Trim() + " " + cat.IdTransportadora, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RotaTransportadoraDAL - Falha na exclusão interna de transportadora em rota " + cat.IdRota.Trim() + "\n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Deletes the pair on the caller's command, trimming and upper-casing as the insert does;
        /// a pair that matches no row deletes nothing and raises no error.
        /// </summary>
        public static string Excluir(RotaTransportadora cat, SqlCommand command)
        {
            string retorno = "";
            try
            {
                string textCommand = "";
                textCommand += " delete from RotasTransportadoras ";
                textCommand += " where RotasTransportadoras.Rota = @Rota ";
                textCommand += "   and RotasTransportadoras.Transportadora = @Transportadora ";
                command.CommandText = textCommand;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Rota", cat.IdRota.Trim().ToUpper()));
                command.Parameters.Add(new SqlParameter("@Transportadora", cat.IdTransportadora.Trim()));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaTransportadoraDAL - Falha na exclusão interna de transportadora em rota " + cat.IdRota.Trim() + "\n" + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Returns the route and carrier check messages joined together; an empty string means both
        /// codes exist. Example: an unknown route R9 with a valid carrier yields "Rota inválida.
        /// R9" followed by a newline.
        /// </summary>
        public static string Consistir(RotaTransportadora rota)
        {
            string retorno = "";
            try
            {
                retorno += ConsistirRota(rota.IdRota);
                retorno += ConsistirTransportadora(rota.IdTransportadora);
            }
            catch (Exception ex)
            {
                throw new Exception("RotaTransportadoraDAL - Falha na consistência de transportadora na rota. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Asks RotaDAL.Existe about the code and returns a message line naming the code when it
        /// reports false, otherwise an empty string.
        /// </summary>
        public static string ConsistirRota(string codigo)
        {
            string retorno = "";
            if (RotaDAL.Existe(codigo) == false) { retorno = "Rota inválida. " + codigo + Environment.NewLine; }
            return retorno;
        }

        /// <summary>
        /// Asks TransportadoraDAL.Existe about the code and returns a message line naming the code
        /// when it reports false, otherwise an empty string.
        /// </summary>
        public static string ConsistirTransportadora(string codigo)
        {
            string retorno = "";
            if (TransportadoraDAL.Existe(codigo) == false) { retorno = "Transportadora inválida. " + codigo + Environment.NewLine; }
            return retorno;
        }

        /// <summary>
        /// Returns every link joined to its route and carrier names, with no ORDER BY. The values
        /// are not trimmed here, unlike in Ler. An empty table gives an empty list.
        /// </summary>
        public static IList<RotaTransportadora> GetTable()
        {
            IList<RotaTransportadora> retorno = new List<RotaTransportadora>();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    string textCommand = "";
                    textCommand += " select ";
                    textCommand += "      RotasTransportadoras.Rota, ";
                    textCommand += "      Rotas.Nome as NomeRota, ";
                    textCommand += "      RotasTransportadoras.Transportadora, ";
                    textCommand += "      Transportadoras.Nome as NomeTransportadora ";
                    textCommand += "  from RotasTransportadoras, Rotas, Transportadoras ";
                    textCommand += " where Rotas.Codigo = RotasTransportadoras.Rota ";
                    textCommand += "   and Transportadoras.Codigo = RotasTransportadoras.Transportadora ";

                    command.CommandText = textCommand;

                    using (SqlDataReader leitor = command.ExecuteReader())
                    {
                        while (leitor.Read())
                        {
                            RotaTransportadora cat = new RotaTransportadora();
                            cat.IdRota = leitor["Rota"].ToString();
                            cat.NomeRota = leitor["NomeRota"].ToString();
                            cat.IdTransportadora = leitor["Transportadora"].ToString();
                            cat.NomeTransportadora = leitor["NomeTransportadora"].ToString();
                            retorno.Add(cat);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotasTransportadorasDAL - Falha na coleta transportadoras de Rotas. \n" + ex.Message);
                }
                return retorno;
            }
        }

        #endregion
    }
}
