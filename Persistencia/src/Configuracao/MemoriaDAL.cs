/*
 * Reads and maintains per-user values in the Memorias table, where each row is identified by Id
 * together with the user code in Usuario.Codigo. Incluir, Alterar and Excluir each call Ler first
 * to pull the stored Valor into the passed object and then test memoria.Existe. Incluir and
 * Alterar also run Consistir beforehand, whose user check queries UsuarioDAL. Every public method
 * opens its own connection from RegraNegocio.Conexao, and changes are logged through LoggDAL under
 * the key Id, a space, and the user code. The two GetTable overloads return trimmed rows ordered
 * by Id, read under a ReadUncommitted hint.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using Cadastro = Persistencia.Cadastro;

namespace Persistencia.Configuracao
{
    public class MemoriaDAL
    {
        /// <summary>
        /// Copies only Valor from the matching row into memoria, while Id and Usuario stay as
        /// passed. Returns an empty string when found and "Não existe. " plus the Id otherwise,
        /// leaving Valor unchanged. memoria.Usuario must be set, since its Codigo is read to build
        /// the query.
        /// </summary>
        public static string Ler(MemoriaPermanente memoria)
        {
            string retorno = "";
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try
                {
                    string cmd = "";
                    cmd += " select top 1 ";
                    cmd += " Id, ";
                    cmd += " Usuario, ";
                    cmd += " Valor ";
                    cmd += " from Memorias ";
                    cmd += " where Id = @Id ";
                    cmd += "   and Usuario = @Usuario ";
                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", memoria.Id));
                    command.Parameters.Add(new SqlParameter("@Usuario", memoria.Usuario.Codigo));
                    bool achou = false;
                    using (var rs = command.ExecuteReader())
                        while (rs.Read())
                        {
                            achou = true;
                            memoria.Valor = rs["Valor"].ToString();
                        }

                    if (!achou)
                    {
                        retorno = "Não existe. " + memoria.Id;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("MemoriaDAL - Falha na leitura de memória. \n" + e.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Validation precedes the lookup, so a bad Id, unknown user or invalid Valor is rejected
        /// before Ler runs. Ler's return text is ignored, and the decision rests on memoria.Existe
        /// alone. Valor is trimmed before storing, so " x " is saved as "x".
        /// </summary>
        public static string Incluir(MemoriaPermanente memoria)
        {
            string alert = Consistir(memoria);
            if (alert != "")
            {
                throw new Exception("MemoriaDAL - Erros detectados. \n" + alert);
            }
            Ler(memoria);
            if (memoria.Existe)
            {
                throw new Exception("MemoriaDAL - Já existe.");
            }
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        string cmd = "";
                        cmd += " insert into Memorias ( ";
                        cmd += " Id, ";
                        cmd += " Usuario,";
                        cmd += " Valor ";
                        cmd += " ) values ( ";
                        cmd += " @Id, ";
                        cmd += " @Usuario, ";
                        cmd += " @Valor ";
                        cmd += " )";
                        command.CommandText = cmd;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", memoria.Id));
                        command.Parameters.Add(new SqlParameter("@usuario", memoria.Usuario.Codigo));
                        command.Parameters.Add(new SqlParameter("@Valor", memoria.Valor.Trim()));
                        command.ExecuteNonQuery();
                        // The log is written after the insert outside any transaction, so a
                        // logging failure leaves the row inserted while the caller still receives
                        // an exception.
                        Cadastro.LoggDAL.Incluir("Memoria", memoria.Id + " " + memoria.Usuario.Codigo, "INCL", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("MemoriaDAL - Falha na inclusão de origem. \n" + e.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Validates, requires the row to exist, then rewrites only Valor. The returned validation
        /// text is always empty here, because a non-empty one has already been thrown.
        /// </summary>
        public static string Alterar(MemoriaPermanente memoria)
        {
            string alert = Consistir(memoria);
            if (!alert.Equals(""))
            {
                throw new Exception("MemoriaDAL - Erros detectados. \n" + alert);
            }
            // Ler overwrites memoria.Valor with the stored value, so the new value is kept here
            // and restored after the lookup. For example, a caller sending "B" over a stored "A"
            // would otherwise write "A" back, making the update a no-op.
            string valorNovo = memoria.Valor;
            Ler(memoria);
            if (!memoria.Existe)
            {
                throw new Exception("MemoriaDAL - Não existe.");
            }
            memoria.Valor = valorNovo;
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        string cmd = "";
                        cmd += " update Memorias set ";
                        cmd += " Valor = @Valor ";
                        cmd += " where Id = @Id ";
                        cmd += "   and Usuario = @usuario ";
                        command.CommandText = cmd;
                        command.Connection = con;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", memoria.Id));
                        command.Parameters.Add(new SqlParameter("@usuario", memoria.Usuario.Codigo));
                        command.Parameters.Add(new SqlParameter("@Valor", memoria.Valor.Trim()));
                        command.ExecuteNonQuery();
                        // Id is trimmed for the log text but sent untrimmed to the WHERE clause.
                        Cadastro.LoggDAL.Incluir("Memoria", memoria.Id.Trim() + " " + memoria.Usuario.Codigo, "ALTE", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("MemoriaDAL - Falha na alteração. \n" + e.Message);
                    }
                    return alert;
                }
            }
        }

        /// <summary>
        /// Requires only that the row exists, with no validation. As a side effect, Ler replaces
        /// memoria.Valor with the stored value, so the caller's object leaves this method holding
        /// what was deleted.
        /// </summary>
        public static string Excluir(MemoriaPermanente memoria)
        {
            string alert = "";
            Ler(memoria);
            if (!memoria.Existe)
            {
                throw new Exception("MemoriaDAL - Não existe.");
            }
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        command.CommandText = " delete from memorias where Id = @Id and Usuario = @Usuario ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", memoria.Id));
                        command.Parameters.Add(new SqlParameter("@usuario", memoria.Usuario.Codigo));
                        command.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("Memoria", memoria.Id.Trim() + " " + memoria.Usuario.Codigo, "EXCL", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("MemoriaDAL - Falha na exclusão de origem." + memoria.Usuario.Codigo.Trim() + "\n" + e.Message);
                    }
                    return alert;
                }
            }
        }

        /// <summary>
        /// Concatenates the three field messages, so an empty result means all passed. A null
        /// Usuario throws before any check runs. The user check costs a database query through
        /// UsuarioDAL.Existe.
        /// </summary>
        public static string Consistir(MemoriaPermanente memoria)
        {
            string alertas = "";
            alertas += ConsistirId(memoria.Id);
            alertas += ConsistirUsuario(memoria.Usuario.Codigo);
            alertas += ConsistirValor(memoria.Valor);
            return alertas;
        }

        public static string ConsistirId(string id)
        {
            string mensagem = "";
            // A non-empty result from Util.ConsistirFaixa against MemoriaPermanente.Ids marks the
            // Id as invalid.
            if (Modelo._Util.Util.ConsistirFaixa(id, MemoriaPermanente.Ids) != "")
            {
                mensagem = "Id inválido. " + id + Environment.NewLine;
            }
            return mensagem;
        }

        public static string ConsistirUsuario(string x)
        {
            string mensagem = "";
            if (!Cadastro.UsuarioDAL.Existe(x)) mensagem = "Usuário inválido. " + x + Environment.NewLine;
            return mensagem;
        }

        public static string ConsistirValor(string x)
        {
            string mensagem = "";
            // Any non-empty text from Util.ConsistirAlfa, called with 250 as its second argument,
            // makes the value invalid.
            if (Modelo._Util.Util.ConsistirAlfa(x, 250) != "") mensagem = "Valor inválido. " + x + Environment.NewLine;
            return mensagem;
        }

        /// <summary>
        /// Returns all rows ordered by Id with every column trimmed, or an empty list when the
        /// table is empty. The ReadUncommitted hint lets the read see rows from transactions that
        /// have not committed yet. Setting Usuario.Codigo directly relies on a new
        /// MemoriaPermanente already holding a Usuario object.
        /// </summary>
        public static IList<MemoriaPermanente> GetTable()
        {
            IList<MemoriaPermanente> listaRetorno = new List<MemoriaPermanente>();
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;

                try
                {
                    string cmd = "";
                    cmd += " select  ";
                    cmd += " Id,  ";
                    cmd += " Usuario,  ";
                    cmd += " Valor ";
                    cmd += " from Memorias  (ReadUncommitted) ";
                    cmd += " order by Id ";
                    command.CommandText = cmd;
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            MemoriaPermanente memoria = new MemoriaPermanente();
                            memoria.Id = reader["Id"].ToString().Trim();
                            memoria.Usuario.Codigo = reader["Usuario"].ToString().Trim();
                            memoria.Valor = reader["Valor"].ToString().Trim();
                            listaRetorno.Add(memoria);
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("MemoriaDAL - Falha na coleta. \n" + e.Message);
                }
                return listaRetorno;
            }
        }

        /// <summary>
        /// Works like the unfiltered overload but is limited to one user. The code is trimmed
        /// before matching, so " u01 " matches "u01". A null usuario throws on Trim before the
        /// query runs.
        /// </summary>
        public static IList<MemoriaPermanente> GetTable(string usuario)
        {
            IList<MemoriaPermanente> listaRetorno = new List<MemoriaPermanente>();
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;

                try
                {
                    string cmd = "";
                    cmd += " select  ";
                    cmd += " Id,  ";
                    cmd += " Usuario,  ";
                    cmd += " Valor ";
                    cmd += " from Memorias (ReadUncommitted) ";
                    cmd += " where Usuario = @Usuario ";
                    cmd += " order by Id ";
                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Usuario", usuario.Trim()));
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            MemoriaPermanente memoria = new MemoriaPermanente();
                            memoria.Id = reader["Id"].ToString().Trim();
                            memoria.Usuario.Codigo = reader["Usuario"].ToString().Trim();
                            memoria.Valor = reader["Valor"].ToString().Trim();
                            listaRetorno.Add(memoria);
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("MemoriaDAL - Falha na coleta por usuário. \n" + e.Message);
                }
                return listaRetorno;
            }
        }
    }
}
