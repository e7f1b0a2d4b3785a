/*
 * Maintains the commission bands in ComissoesFaixas; each band is identified by its pair of
 * Inferior and Superior limits and carries a Percentual. Reads, existence checks, writes and
 * deletes all locate a band by both limits together. Incluir, Alterar and Excluir check existence
 * through Existe, open their own connection and record the action through LoggDAL, while GetTable
 * returns every band sorted by lower limit. Errors are rethrown as new Exceptions whose messages
 * carry a class prefix and the inner message.
 */
using System;
using System.Collections.Generic;
using Modelo.Configuracao;
using Modelo.Comissoes;
using Modelo._Util;
using Microsoft.Data.SqlClient;
using Persistencia.Cadastro;

namespace Persistencia.Comissoes
{
    public class ComissaoFaixaDAL
    {                
        /// <summary>
        /// Opens a connection from RegraNegocio.Conexao, delegates to the overload below and
        /// returns its result. Use the other overload to read within a connection the caller
        /// already holds.
        /// </summary>
        public static string Ler(ComissaoFaixa faixa)
        {
            string retorno = "";
                        
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                retorno = Ler(faixa, command);
                
                return retorno;
            }
        }

        /// <summary>
        /// Looks up the band whose limits equal faixa's exactly and sets faixa.Existe accordingly;
        /// when a row is found it also copies Percentual into faixa. Returns an empty string on
        /// success, otherwise "Não existe ". The caller's command must be on an open connection,
        /// and its text and parameters are replaced.
        /// </summary>
        public static string Ler(ComissaoFaixa faixa, SqlCommand command)
        {
            string retorno = "";

            try
            {
                string comando = "";
                comando += " select top 1 ";
                comando += "   Inferior, ";
                comando += "   Superior, ";
                comando += "   Percentual ";
                comando += " from ComissoesFaixas ";
                comando += " where Inferior = @Inferior ";
                comando += "   and Superior = @Superior ";
                command.CommandText = comando;
                // Clearing lets a command that ran other statements be reused here without
                // leftover parameters.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Inferior", faixa.Inferior));
                command.Parameters.Add(new SqlParameter("@Superior", faixa.Superior));

                // Existe is reset before the read, so a faixa reused from an earlier lookup cannot
                // keep a stale true.
                faixa.Existe = false;
                using (SqlDataReader rs = command.ExecuteReader())
                {
                    while (rs.Read())
                    {
                        faixa.Existe = true;
                        faixa.Percentual = decimal.Parse(rs["Percentual"].ToString());
                    }
                }

                if (!faixa.Existe)
                {
                    retorno = "Não existe ";
                }
            }
            catch (Exception erro)
            {
                throw new Exception("ComissaoFaixaDAL - Falha na leitura. \n" + erro.Message);
            }

            return retorno;
        }

        /// <summary>
        /// True when a row has exactly this pair of limits; a band with the same Inferior but a
        /// different Superior counts as absent.
        /// </summary>
        public static bool Existe(decimal inferior, decimal superior)
        {
            bool retorno = true;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    command.CommandText = "select count(*) from ComissoesFaixas where Inferior = @Inferior and Superior = @Superior";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Inferior", inferior));
                    command.Parameters.Add(new SqlParameter("@Superior", superior));

                    int numReg = (int)command.ExecuteScalar();
                    if (numReg == 0)
                    {
                        retorno = false;
                    }
                }
                catch(Exception erro)
                {
                    throw new Exception("ComissaoFaixaDAL - Falha na existência. \n" + erro.Message);
                }

                return retorno;
            }
        }
        
        public static string Incluir(ComissaoFaixa faixa)
        {
            string retorno = Consistir(faixa);
            if (retorno != "")
            {
                throw new Exception("ComissaoFaixaDAL - Erros detectados.\n" + retorno);
            }

            // Duplicates are judged by the pair, so two bands sharing a lower limit but differing
            // in upper limit can both be inserted.
            if (Existe(faixa.Inferior, faixa.Superior))
            {
                throw new Exception("ComissaoFaixaDAL - Já existe. ");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        string comando = "";
                        comando += " insert into ComissoesFaixas ( ";
                        comando += "   Inferior, ";
                        comando += "   Superior, ";
                        comando += "   Percentual ";
                        comando += " ) values ( ";
                        comando += "   @Inferior, ";
                        comando += "   @Superior, ";
                        comando += "   @Percentual ";
                        comando += " ) ";
                        command.CommandText = comando;

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Inferior", faixa.Inferior));
                        command.Parameters.Add(new SqlParameter("@Superior", faixa.Superior));
                        command.Parameters.Add(new SqlParameter("@Percentual", faixa.Percentual));

                        command.ExecuteNonQuery();

                        // The log key is only the lower limit, so entries for bands that share
                        // Inferior carry the same key.
                        LoggDAL.Incluir("ComissaoFaixa", faixa.Inferior.ToString(), "INCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ComissaoFaixaDAL - Falha na inclusão. \n" + erro.Message);
                    }

                    // Returns the literal empty string, since any problem has already been thrown.
                    return "";
                }
            }
        }

        /// <summary>
        /// Only Percentual can change here. The two limits are the key used to find the row, so
        /// moving a band's limits means excluding it and including a new one.
        /// </summary>
        public static string Alterar(ComissaoFaixa faixa)
        {
            string retorno = Consistir(faixa);
            if (retorno != "")
            {
                throw new Exception("ComissaoFaixaDAL - Erros detectados. \n" + retorno);
            }

            if (!Existe(faixa.Inferior, faixa.Superior))
            {
                throw new Exception("ComissaoFaixaDAL - Não existe. ");
            }
            
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        string comando = "";
                        comando += " update ComissoesFaixas set ";
                        comando += "   Percentual = @Percentual ";
                        comando += " where Inferior = @Inferior ";
                        comando += "   and Superior = @Superior ";
                        command.CommandText = comando;
                        command.Connection = connection;

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Inferior", faixa.Inferior));
                        command.Parameters.Add(new SqlParameter("@Superior", faixa.Superior));
                        command.Parameters.Add(new SqlParameter("@Percentual", faixa.Percentual));

                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("ComissaoFaixa", faixa.Inferior.ToString(), "ALTE", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ComissaoFaixaDAL - Falha na alteração. \n" + erro.Message);
                    }

                    return retorno;
                }
            }
        }

        /// <summary>
        /// Removes the band that matches both limits after confirming that it exists; no field
        /// validation runs.
        /// </summary>
        public static string Excluir(ComissaoFaixa faixa)
        {
            string retorno = "";

            if (!Existe(faixa.Inferior, faixa.Superior))
            {
                throw new Exception("ComissaoFaixaDAL - Não existe. ");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();                        
                        command.CommandText = " delete from ComissoesFaixas where Inferior = @Inferior and Superior = @Superior  ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Inferior", faixa.Inferior));
                        command.Parameters.Add(new SqlParameter("@Superior", faixa.Superior));
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("ComissaoFaixa", faixa.Inferior.ToString(), "EXCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ComissaoFaixaDAL - Falha na exclusão. \n" + erro.Message);
                    }

                    return retorno;
                }
            }
        }

        /// <summary>
        /// Concatenates the three field messages, each ending in a newline; an empty result means
        /// the band is valid. The limits are each checked on their own and not against each other.
        /// </summary>
        public static string Consistir(ComissaoFaixa faixa)
        {
            string retorno = "";

            try
            {
                retorno += ConsistirInferior(faixa.Inferior.ToString());
                retorno += ConsistirSuperior(faixa.Superior.ToString());
                retorno += ConsistirPercentual(faixa.Percentual.ToString());
            }
            catch (Exception erro)
            {
                throw new Exception("ComissaoFaixaDAL - Falha na consistência. \n" + erro.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Accepts 0 to 999999, replacing any message from Util.ConsistirNum with a field-specific
        /// one.
        /// </summary>
        public static string ConsistirInferior(string x)
        {
            string retorno = Util.ConsistirNum(x, 2, 0, 999999);
            if (retorno != "") retorno = "Limite inferior inválido. " + x + Environment.NewLine;

            return retorno;
        }

        public static string ConsistirSuperior(string x)
        {
            string retorno = Util.ConsistirNum(x, 2, 0, 999999);
            if (retorno != "") retorno = "Limite superior inválido. " + x + Environment.NewLine;

            return retorno;
        }

        /// <summary>
        /// Uses the same bounds as the limits, 0 to 999999, rather than the -100 to 100 used by
        /// ComissaoDAL.ConsistirPercentual.
        /// </summary>
        public static string ConsistirPercentual(string x)
        {
            string retorno = Util.ConsistirNum(x, 2, 0, 999999);
            if (retorno != "") retorno = "Percentual inválido. " + x + Environment.NewLine;

            return retorno;
        }

        /// <summary>
        /// Returns every band ordered by ascending Inferior, one new ComissaoFaixa per row. An
        /// empty table gives an empty list, never null.
        /// </summary>
        public static IList<ComissaoFaixa> GetTable()
        {
            string comando = "";
            IList<ComissaoFaixa> lista = new List<ComissaoFaixa>();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    comando += " select";
                    comando += "       Superior,  ";
                    comando += "       Inferior,";
                    comando += "       Percentual";
                    comando += "  from ComissoesFaixas";
                    comando += " order by Inferior";

                    command.CommandText = comando;
                    using (SqlDataReader rs = command.ExecuteReader())
                    {
                        while (rs.Read())
                        {
                            ComissaoFaixa faixa = new ComissaoFaixa();
                            faixa.Inferior = decimal.Parse(rs["Inferior"].ToString());
                            faixa.Superior = decimal.Parse(rs["Superior"].ToString());
                            faixa.Percentual = decimal.Parse(rs["Percentual"].ToString());

                            lista.Add(faixa);
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("ComissaoFaixaDAL - Falha na leitura de coleção. \n" + erro.Message);
                }

                return lista;
            }
        }
    }
}
