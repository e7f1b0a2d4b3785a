/*
 * Maintains the link table RotasVendedores, which pairs route codes with seller codes, through
 * static ADO.NET calls that each open their own connection from RegraNegocio.Conexao. Reads use
 * inner joins to Rotas and Vendedores to return the route name and the seller's name, phone and
 * email, so links whose route or seller row is absent are not returned. The public Incluir and
 * Excluir validate, check existence, run the SQL and log. Their command forms only run SQL on a
 * caller's command, so Atualizar can replace the whole set inside one transaction. Failures are
 * rethrown as new exceptions that carry a class prefix and the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Comercial;
using Modelo.Configuracao;
using Modelo._Util;
using System;
using System.Collections.Generic;

using Persistencia.Cadastro;

namespace Persistencia.Comercial
{
    public class RotaVendedorDAL
    {
        #region Metodos Staticos

        /// <summary>
        /// Fills the given object in place from the first matching row. It overwrites both ids and
        /// sets the route name and the seller's name, phone and email through
        /// Util.ConverteParaString. Returns an empty string when found and "Não existe. "
        /// otherwise, leaving the object unchanged in that case. The ids are sent untrimmed.
        /// </summary>
        public static string Ler(RotaVendedor rotaVendedor)
        {
            string retorno = "";

            // The seller id is read from Vendedores.Codigo, which the join makes equal to the
            // link's Vendedor column; top 1 means at most one row comes back.
            string textoComando = @"select top 1
    RotasVendedores.Rota as RotaId,  
    Rotas.Nome as RotaNome,  
    Vendedores.Codigo as VendedorId,  
    Vendedores.Nome as VendedorNome,  
    Vendedores.Telefone as VendedorTelefone,  
    Vendedores.Email as VendedorEmail
from RotasVendedores
    inner join Rotas on Rotas.Codigo = RotasVendedores.Rota
    inner join Vendedores on Vendedores.Codigo = RotasVendedores.Vendedor
where RotasVendedores.Rota = @Rota and RotasVendedores.Vendedor = @Vendedor
order by Rotas.Codigo, Vendedores.Codigo";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened before the try, so a failure to open is not wrapped
                // with this class's message.
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    command.CommandText = textoComando;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Rota", rotaVendedor.IdRota));
                    command.Parameters.Add(new SqlParameter("@Vendedor", rotaVendedor.IdVendedor));

                    bool existe = false;
                    using (SqlDataReader leitor = command.ExecuteReader())
                    {
                        // With top 1 the loop runs at most once; existe records whether a row was
                        // read.
                        while (leitor.Read())
                        {
                            existe = true;

                            rotaVendedor.IdRota = Util.ConverteParaString(leitor["RotaId"]);
                            rotaVendedor.NomeRota = Util.ConverteParaString(leitor["RotaNome"]);
                            rotaVendedor.IdVendedor = Util.ConverteParaString(leitor["VendedorId"]);
                            rotaVendedor.NomeVendedor = Util.ConverteParaString(leitor["VendedorNome"]);
                            rotaVendedor.TelefoneVendedor = Util.ConverteParaString(leitor["VendedorTelefone"]);
                            rotaVendedor.EmailVendedor = Util.ConverteParaString(leitor["VendedorEmail"]);

                        }
                    }
                    if (existe == false) { retorno = "Não existe. "; }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaVendedorDAL - Falha na leitura de vendedor rota.\n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Counts link rows for the trimmed pair, without joining to the master tables, and returns
        /// false only when the count is zero.
        /// </summary>
        public static bool Existe(string rota, string vendedor)
        {
            bool retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    command.CommandText = "select count(*) from RotasVendedores where Rota = @Rota and Vendedor = @vendedor ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Rota", rota.Trim()));
                    command.Parameters.Add(new SqlParameter("@Vendedor", vendedor.Trim()));

                    // count(*) returns an int, so the direct cast holds.
                    int valor = (int)command.ExecuteScalar();
                    if (valor == 0) { retorno = false; }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaVendedorDAL - Falha em ver se existe vendedor de rota. \n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Makes RotasVendedores match the given list exactly and returns an empty string; problems
        /// are thrown. Example: the database holds (R1,V1) and (R1,V2) and the list holds (R1,V1)
        /// and (R2,V1), so (R2,V1) is inserted and (R1,V2) deleted.
        /// </summary>
        public static string Atualizar(List<RotaVendedor> listaRotaVendedor)
        {
            string retorno = "";

            // All items are validated before any write; the route codes of failing items are
            // gathered into one exception, so a single invalid item stops the whole update.
            foreach (RotaVendedor cat in listaRotaVendedor)
            {
                if (Consistir(cat) != "")
                {
                    retorno += " " + cat.IdRota;
                }
            }
            if (retorno != "") { throw new Exception("RotaVendedorDAL - Erros detectados na atualização.\n" + retorno); }

            // Read on its own connection before the transaction, through GetTable's joins, so only
            // links with existing route and seller rows are compared and can be deleted.
            var lerBanco = GetTable();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // One command bound to the transaction serves every insert and delete; the
                        // command forms overwrite its text and parameters on each call.
                        command.Transaction = trans;
                        bool existe = false;
                        try
                        {
                            foreach (RotaVendedor cat in listaRotaVendedor)
                            {
                                existe = false;
                                foreach (RotaVendedor bd in lerBanco)
                                {
                                    // Trimmed, upper-cased comparison: codes differing only in
                                    // case or padding count as the same pair.
                                    if (cat.IdRota.Trim().ToUpper() == bd.IdRota.Trim().ToUpper())
                                    {
                                        if (cat.IdVendedor.Trim().ToUpper() == bd.IdVendedor.Trim().ToUpper())
                                        {
                                            existe = true; break;
                                        }
                                    }
                                }
                                // A list item missing from the database is inserted; repeated
                                // copies of such an item are each inserted, leaving the outcome to
                                // the table's constraints.
                                if (!existe)
                                {
                                    Incluir(cat, command);
                                }
                            }
                            // Second pass: each database link with no matching list item is
                            // deleted, using the database values.
                            foreach (RotaVendedor bd in lerBanco)
                            {
                                existe = false;
                                foreach (RotaVendedor cat in listaRotaVendedor)
                                {
                                    if (cat.IdRota.Trim().ToUpper() == bd.IdRota.Trim().ToUpper())
                                    {
                                        if (cat.IdVendedor.Trim().ToUpper() == bd.IdVendedor.Trim().ToUpper())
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

                            // Any exception before this point disposes the transaction
                            // uncommitted, rolling back every insert and delete.
                            trans.Commit();
                            // Logging runs after the commit, so a logging failure is reported as
                            // an update failure although the changes are saved.
                            LoggDAL.Incluir("RotaVendedor", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("RotaVendedorDAL - Falha na atualização de vendedor de rota.\n" + ex.Message);
                        }
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Adds one link on its own connection, without a transaction. It throws the validation
        /// messages for an unknown route or seller, throws "Já existe." for an existing pair, then
        /// inserts and logs with INCL. Returns an empty string whenever it does not throw.
        /// </summary>
        public static string Incluir(RotaVendedor rotaVendedor)
        {
            string retorno = Consistir(rotaVendedor);
            if (retorno != "") { throw new Exception("RotaVendedorDAL - Erros detectados.\n" + retorno); }

            if (Existe(rotaVendedor.IdRota, rotaVendedor.IdVendedor)) { throw new Exception("RotaVendedorDAL - Já existe."); }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        Incluir(rotaVendedor, command);
                        LoggDAL.Incluir("RotaVendedor", rotaVendedor.IdRota + " " + rotaVendedor.IdVendedor, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RotaVendedorDAL - Falha na inclusão de vendedor em rota. \n" + ex.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Runs the insert on a caller-owned command whose connection is open. Parameters are
        /// cleared first so the command can be reused. The route is stored trimmed and upper-cased,
        /// the seller only trimmed.
        /// </summary>
        public static string Incluir(RotaVendedor rotaVendedor, SqlCommand command)
        {
            try
            {
                string textCommand = "";
                textCommand += " insert into RotasVendedores ( ";
                textCommand += " Rota, ";
                textCommand += " Vendedor ";
                textCommand += " ) values ( ";
                textCommand += " @Rota, ";
                textCommand += " @Vendedor ";
                textCommand += " ) ";

                command.CommandText = textCommand;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Rota", rotaVendedor.IdRota.Trim().ToUpper()));
                command.Parameters.Add(new SqlParameter("@Vendedor", rotaVendedor.IdVendedor.Trim()));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaVendedorDAL - Falha na inclusão vendedor em Rota. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Deletes one existing link on its own connection and logs it with EXCL; it throws "Não
        /// existe." first when Existe finds no such pair. Errors from the command form are wrapped
        /// a second time here.
        /// </summary>
        public static string Excluir(RotaVendedor rotaVendedor)
        {
            string retorno = "";
            if (!Existe(rotaVendedor.IdRota, rotaVendedor.IdVendedor)) { throw new Exception("RotasVendedoresDAL - Não existe."); }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        Excluir(rotaVendedor, command);
                        LoggDAL.Incluir("RotaVendedor", rotaVendedor.IdRota.Trim() + " " + rotaVendedor.IdVendedor, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RotaVendedorDAL - Falha na exclusão interna de vendedor em rota " + rotaVendedor.IdRota.Trim() + "\n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Deletes the pair on the caller's command, trimming and upper-casing as the insert does;
        /// when no row matches, nothing is deleted and no error is raised.
        /// </summary>
        public static string Excluir(RotaVendedor rotaVendedor, SqlCommand command)
        {
            string retorno = "";
            try
            {
                string textCommand = "";
                textCommand += " delete from RotasVendedores ";
                textCommand += " where RotasVendedores.Rota = @Rota ";
                textCommand += "   and RotasVendedores.vendedor = @vendedor ";
                command.CommandText = textCommand;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Rota", rotaVendedor.IdRota.Trim().ToUpper()));
                command.Parameters.Add(new SqlParameter("@vendedor", rotaVendedor.IdVendedor.Trim()));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaVendedorDAL - Falha na exclusão interna de vendedor em rota " + rotaVendedor.IdRota.Trim() + "\n" + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Joins the route and seller check messages; an empty result means both codes exist.
        /// Example: a valid route with unknown seller V9 yields "vendedor inválido. V9" followed by
        /// a newline.
        /// </summary>
        public static string Consistir(RotaVendedor rotaVendedor)
        {
            string retorno = "";
            try
            {
                retorno += ConsistirRota(rotaVendedor.IdRota);
                retorno += Consistirvendedor(rotaVendedor.IdVendedor);
            }
            catch (Exception ex)
            {
                throw new Exception("RotaVendedorDAL - Falha na consistência de vendedor na rota. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Returns a message line naming the code when RotaDAL.Existe reports false, otherwise an
        /// empty string.
        /// </summary>
        public static string ConsistirRota(string codigo)
        {
            string retorno = "";
            if (RotaDAL.Existe(codigo) == false) { retorno = "Rota inválida. " + codigo + Environment.NewLine; }
            return retorno;
        }

        /// <summary>
        /// Returns a message line naming the code when VendedorDAL.Existe reports false, otherwise
        /// an empty string.
        /// </summary>
        public static string Consistirvendedor(string codigo)
        {
            string retorno = "";
            if (VendedorDAL.Existe(codigo) == false) { retorno = "vendedor inválido. " + codigo + Environment.NewLine; }
            return retorno;
        }

        /// <summary>
        /// Returns every link with route and seller details, ordered by route code and then seller
        /// code; an empty table gives an empty list.
        /// </summary>
        public static List<RotaVendedor> GetTable()
        {
            List<RotaVendedor> retorno = new List<RotaVendedor>();

            string textoComando = @"select 
    RotasVendedores.Rota as RotaId,  
    Rotas.Nome as RotaNome,  
    Vendedores.Codigo as VendedorId,  
    Vendedores.Nome as VendedorNome,  
    Vendedores.Telefone as VendedorTelefone,  
    Vendedores.Email as VendedorEmail
from RotasVendedores
inner join Rotas on Rotas.Codigo = RotasVendedores.Rota
inner join Vendedores on Vendedores.Codigo = RotasVendedores.Vendedor
order by Rotas.Codigo, Vendedores.Codigo";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    command.CommandText = textoComando;

                    using (SqlDataReader leitor = command.ExecuteReader())
                    {
                        while (leitor.Read())
                        {
                            RotaVendedor cat = new RotaVendedor();

                            cat.IdRota = Util.ConverteParaString(leitor["RotaId"]);
                            cat.NomeRota = Util.ConverteParaString(leitor["RotaNome"]);
                            cat.IdVendedor = Util.ConverteParaString(leitor["VendedorId"]);
                            cat.NomeVendedor = Util.ConverteParaString(leitor["VendedorNome"]);
                            cat.TelefoneVendedor = Util.ConverteParaString(leitor["VendedorTelefone"]);
                            cat.EmailVendedor = Util.ConverteParaString(leitor["VendedorEmail"]);

                            retorno.Add(cat);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotasVendedoresDAL - Falha na coleta vendedors de Rotas. \n" + ex.Message);
                }
                return retorno;
            }
        }

        #endregion
    }
}
