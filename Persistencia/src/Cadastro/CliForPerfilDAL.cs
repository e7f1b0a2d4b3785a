/*
 * Reads, checks, inserts, updates and deletes rows of the CliforPerfis table, which holds a Codigo
 * and a Nome per profile, and builds the lists that fill selection boxes. Each public method opens
 * its own SqlConnection from RegraNegocio.Conexao, so calls share no state, and only the string
 * overload of Alterar wraps its steps in a transaction. Incluir and Alterar(perfil) run Consistir
 * and then Existe before writing, while Excluir runs only Existe. Each successful write is
 * recorded through LoggDAL.Incluir with the action code INCL, ALTE or EXCL. Database errors are
 * rethrown as a new Exception whose message starts with the class name and ends with the original
 * message.
 */
using System;
using System.Collections.Generic;
using FiscalBr.EFDFiscal;
using Microsoft.Data.SqlClient;
using System.Data;
using System.Collections;

using System.Text.RegularExpressions;
using Modelo.Configuracao;
using Modelo.Cadastro;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Has no fields and only static members, so no instance or setup is needed before any call.
    /// </summary>
    public class CliforPerfilDAL
    {

        /// <summary>
        /// Ler um perfil de Clifor do Banco de Dados
        /// </summary>
        /// <param name="perfil">Modelo.Cadastro.CliForPerfil</param>
        public static string Ler(CliForPerfil perfil)
        {
            // Stays empty when the profile is found; callers test for an empty string, not for a
            // boolean.
            string retorno = "";
            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                SqlCommand command = c.CreateCommand();
                command.Connection = c;
                try
                {
                    String sql = "";
                    sql += " select top 1 Codigo, Nome ";
                    sql += "   from CliforPerfis ";
                    sql += "  where Codigo = @Codigo ";
                    command.CommandText = sql;
                    // perfil.Id is the search key, and the stored Codigo then overwrites it, so
                    // the object passed in is filled in place.
                    command.Parameters.Add(new SqlParameter("@Codigo", perfil.Id));

                    Boolean tudo_ok = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Because of top 1, the loop runs at most once, and tudo_ok records
                        // whether any row came back.
                        while (reader.Read())
                        {
                            tudo_ok = true;
                            perfil.Id = reader["Codigo"].ToString();
                            perfil.Nome = reader["Nome"].ToString();
                        }
                    }

                    // A missing profile is reported through the return value, not by an exception;
                    // only database failures throw.
                    if (!tudo_ok)
                    {
                        retorno = "Não existe o perfil de clifor. ";
                    }
                }
                catch (Exception e)
                {
                    // The new exception carries only the inner message text, not the inner
                    // exception object.
                    throw new Exception("CliforPerfilDAL - Falha na leitura de perfil de clifor. \n" + e.Message);
                }
                return retorno;
            }
        }



        /// <summary>
        /// Consulta a existência do perfil de Clifor logado
        /// </summary>
        public static Boolean Existe(string codigo)
        {
            Boolean retorno = true;
            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                SqlCommand command = c.CreateCommand();
                command.Connection = c;
                try
                {
                    // In SQL Server, count(*) returns an int, which is why the direct cast of
                    // ExecuteScalar below holds.
                    command.CommandText = "select count(*) from CliforPerfis where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    int x = (int)command.ExecuteScalar();
                    // Any count above zero, duplicates included, counts as existing.
                    if (x == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CliforPerfilDAL - Falha em ver se existe de perfil de clifor. \n" + e.Message);
                }
                return retorno;
            }
        }




        /// <summary>
        /// Incluir perfil.
        /// </summary>
        public static string Incluir(CliForPerfil perfil)
        {
            // Consistir returns every validation message joined together, and any non-empty text
            // stops the call before the database is touched.
            string strMsg = Consistir(perfil);
            if (!strMsg.Equals(""))
            {
                throw new Exception("CliforPerfilDAL - Erros detectados.\n" + strMsg);
            }

            // The existence check opens its own connection, separate from the insert below.
            if (Existe(perfil.Id))
            {
                throw new Exception("CliforPerfilDAL - Já existe o perfil de clifor.");
            }
            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = c.CreateCommand())
                {
                    c.Open();
                    try
                    {
                        // Only Codigo and Nome are written, and both values go in as parameters
                        // rather than as text joined into the SQL.
                        command.CommandText = " insert into CliforPerfis " +
                                              " (Codigo, Nome) " +
                                              " Values " +
                                              " (@Codigo, @Nome )";
                        command.Parameters.Add(new SqlParameter("@Codigo", perfil.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", perfil.Nome));
                        command.ExecuteNonQuery();

                        // Logs the inclusion with the profile code as the key and an empty detail
                        // text.
                        LoggDAL.Incluir("CliforPerfil", perfil.Id, "INCL", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("CliforPerfilDAL - Falha na inclusão de perfil de clifor. \n" + e.Message);
                    }
                    // Success is signaled by an empty string, since every failure throws.
                    return "";
                }
            }

        }


        /// <summary>
        /// Alterar um perfil.
        /// </summary>
        public static String Alterar(CliForPerfil perfil)
        {
            // Same validation as Incluir, so an invalid Codigo or Nome throws before any existence
            // check.
            string strMsg = Consistir(perfil);
            if (!strMsg.Equals(""))
            {
                throw new Exception("CliforPerfilDAL - Erros detectados.\n" + strMsg);
            }
            // Unlike Incluir, this call requires the profile to exist already.
            if (!Existe(perfil.Id))
            {
                throw new Exception("CliforPerfilDAL - Não existe o perfil de clifor.");
            }

            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = c.CreateCommand())
                {
                    c.Open();
                    try
                    {                    
                        // Only Nome is updated; the row is found by Codigo, which itself stays as
                        // it is.
                        command.CommandText = " update CliforPerfis set " +
                                          " Nome = @Nome " +
                                          " where Codigo = @Codigo ";
                        command.Connection = c;
                        command.Parameters.Add(new SqlParameter("@Codigo", perfil.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", perfil.Nome));
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("CliforPerfil", perfil.Id, "ALTE", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("CliforPerfilDAL - Falha na alteração de perfil de clifor. \n" + e.Message);
                    }
                    // strMsg is always empty here, because any other value would have thrown
                    // above.
                    return strMsg;
                }
            }
        }


        /// <summary>
        /// Excluir perfil de clifor
        /// </summary>
        public static string Excluir(CliForPerfil perfil)
        {
            string retorno = "";

            // Excluir does not call Consistir, so only the existence of perfil.Id is required and
            // Nome may hold anything.
            if (!Existe(perfil.Id))
            {
                throw new Exception("CliforPerfilDAL - Não existe o perfil de clifor.");
            }

            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = c.CreateCommand())
                {
                    c.Open();
                    try
                    {
                        command.CommandText = " delete from CliforPerfis where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", perfil.Id));
                        command.ExecuteNonQuery();

                        // Logged with action EXCL only after the delete ran without error.
                        LoggDAL.Incluir("CliforPerfil", perfil.Id, "EXCL", "");

                    }
                    catch (Exception e)
                    {
                        throw new Exception("CliforPerfilDAL - Falha na exclusão de perfil de clifor. \n" + e.Message);
                    }
                    return retorno;
                }
            }
        }


        /// <summary>
        /// Consistir 
        /// </summary>
        public static String Consistir(CliForPerfil perfil)
        {
            // Both checks always run and their messages are appended, each ending in a newline, so
            // code and name problems are reported together; an empty result means valid.
            String retorno = "";
            retorno += ConsistirCodigo(perfil.Id);
            retorno += ConsistirNome(perfil.Nome);
            return retorno;
        }



        /// <summary>
        /// Consistir o código
        /// </summary>
        public static String ConsistirCodigo(String codigo)
        {
            String retorno = "";
            // After trimming, the code must be 1 to 16 characters, each a digit, an uppercase
            // letter or a dot. "VAREJO.01" passes, "varejo" fails on the lowercase letters and a
            // 17-character code fails on length. codigo must not be null, because Trim is called
            // on it.
            if( Regex.IsMatch( codigo.Trim(), @"(^[0-9A-Z\.]{1,16}$)") == false)
            {
                // The rejected value is echoed untrimmed, as it was passed in.
                retorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return retorno;
        }


        /// <summary>
        /// Consistir o nome
        /// </summary>
        public static String ConsistirNome(String x)
        {
            String retorno = "";
            // ConsistirAlfa is called with a limit of 40, and only whether its result is empty
            // matters: any non-empty text marks the name invalid, and that text itself is not
            // passed on.
            if (Modelo._Util.Util.ConsistirAlfa(x, 40).Equals("") == false)
                retorno = "Nome Inválido. " + x + Environment.NewLine;
            return retorno;
        }


        /// <summary>
        /// Retorna combo
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();

            String strSQL = "";
            // The display column joins the name and the code with trailing spaces removed, so Nome
            // "Varejo  " with Codigo "V1" becomes "Varejo [V1]", while the Codigo column keeps the
            // key for the selected value.
            strSQL +=    " select " +
                       "    RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']' as Nome, " +
                       "    Codigo as Codigo " +
                       "  from CliforPerfis " +            
                       "  order by Codigo ";


            // PesquisaDAL.Pesquisar runs the query text and fills ds with the result.
            PesquisaDAL.Pesquisar(strSQL, ds, null);
            return ds;
        }





        /// <summary>
        /// Retorna combo
        /// </summary>
        public static DataSet GetComboTodos()
        {
            DataSet ds = new DataSet();

            String strSQL = "";
            strSQL += " select " +
                       "    RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']' as Nome, " +
                       "    Codigo as Codigo " +
                       "  from CliforPerfis " +
                       "  union " +
                       "  select " +
                       "    'Todos' as Nome, " +
                       "    '' as Codigo " +
                       "  from CliforPerfis " +
                       "  order by 2 ";

            PesquisaDAL.Pesquisar(strSQL, ds, null);
            return ds;
        }



        /// <summary>
        /// Get Table.
        /// </summary>
        /// <returns>Todos os itens da tabela, sem filtros.</returns>
        public static IList<CliForPerfil> GetTable()
        {
            // Returns an empty list, not null, when the table has no rows.
            IList<CliForPerfil> lista = new List<CliForPerfil>();
            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                SqlCommand command = c.CreateCommand();
                command.Connection = c;
                try
                {
                    String sql = "";
                    sql += " select  ";
                    sql += " Codigo,  ";
                    sql += " Nome  ";
                    sql += " from CliforPerfis ";
                    sql += " order by Codigo ";
                    command.CommandText = sql;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A new object is built for each row, so the list items share no
                            // state.
                            CliForPerfil perfil = new CliForPerfil();
                            perfil.Id = reader["Codigo"].ToString();
                            perfil.Nome = reader["Nome"].ToString();
                            lista.Add(perfil);
                        }
                    }

                }
                catch (Exception e)
                {
                    throw new Exception("CliforPerfilDAL - Falha na coleta de perfis de Clifor. \n" + e.Message);
                }
                return lista;
            }
        }



        /// <summary>
        /// Alterar perfil Clifor
        /// </summary>
        /// <param name="antiga">Perfil antigo</param>
        /// <param name="nova">Perfil novo</param>
        /// <param name="excluir">Excluir o perfil antigo</param>
        public static string Alterar(string antiga, string nova, Boolean excluir)
        {
            // Only the new code is validated, exactly as passed and before upper-casing, so it
            // must already be uppercase to pass; antiga is not checked and need not exist in
            // CliforPerfis.
            string msg = ConsistirCodigo(nova);
            if (!msg.Equals(""))
            {
                throw new Exception("CliforPerfil - Novo perfil inválido");
            }

            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = c.CreateCommand())
                {
                    c.Open();
                    command.Connection = c;
                    // command.Transaction must be set, because SqlClient rejects a command run on
                    // a connection with an open transaction unless that transaction is attached to
                    // it.
                    SqlTransaction trans = c.BeginTransaction();
                    command.Transaction = trans;
                    try
                    {

                        // Moves every Clifor row whose Tipo equals antiga over to nova, with nova
                        // upper-cased and trimmed and antiga only trimmed. When no row matches,
                        // nothing changes and no error is raised.
                        command.CommandText = "update Clifor set Tipo = @Nova where Tipo = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        // The update and the delete run in one transaction. If the delete
                        // fails, the records stay on antiga.
                        if (excluir)
                        {
                            // The old profile row is deleted only when excluir is true; otherwise
                            // it stays in CliforPerfis.
                            command.CommandText = "delete from CliforPerfis where Codigo = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();
                        }
                        // Commits only after both steps. If an exception is thrown first, the
                        // transaction is never committed, and SqlClient rolls it back when the
                        // connection is disposed.
                        trans.Commit();

                    }
                    catch (Exception e)
                    {
                        throw new Exception("CliforPerfilDAL - Falha na alteração global de perfil. \n" + e.Message);
                    }
                    // msg is always empty here, because any other value would have thrown at the
                    // start.
                    return msg;
                }
            }

        }





    }
}
