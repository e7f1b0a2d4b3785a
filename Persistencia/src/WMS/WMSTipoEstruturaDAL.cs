/*
 * Manages rows of the WMSTiposEstruturas table, where each row is a code with a name. It covers
 * validation, single-row lookup, existence tests, insertion, name updates, deletion behind a
 * reference check, and three read-only queries: the full list, the first code and a combo DataSet.
 * Each static method creates and opens its own connection from RegraNegocio.Conexao, so calls
 * share no state. Insert, update and delete run their checks in a fixed order: local validation,
 * then existence, then PermissaoDAL. Only then do they write and record the action through
 * LoggDAL. Errors are thrown as Exception with the class-name prefix and the inner message copied
 * in.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia.Cadastro;

namespace Persistencia.WMS
{
    /// <summary>
    /// Has no fields; every member is static and keeps nothing between calls.
    /// </summary>
    public class WMSTipoEstruturaDAL
    {
        /// <summary>
        /// Fills tipo in place from the row whose Codigo matches and returns true. If no row
        /// exists, it returns false and leaves tipo untouched. Thanks to top 1, at most one row is
        /// read.
        /// </summary>
        public static bool Ler(Modelo.WMS.WMSTipoEstrutura tipo)
        {
            bool retorno = true;
            // Kept outside the try so that finally can close the reader after both a normal return
            // and a throw.
            SqlDataReader dr = null;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                // Opening happens before the try, so a connection error is not rewrapped with this
                // class's message.
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string cSql = "";
                    cSql += " select top 1 ";
                    cSql += " Codigo, ";
                    cSql += " Nome ";
                    cSql += " from WMSTiposEstruturas ";
                    cSql += " where Codigo = @Codigo ";
                    cmd.CommandText = cSql;
                    cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                    dr = cmd.ExecuteReader();
                    Boolean bExites = false;
                    while (dr.Read())
                    {
                        bExites = true;
                        tipo.Codigo = dr["Codigo"].ToString();
                        tipo.Nome = dr["Nome"].ToString();
                    }
                    // bExites is still false here only when Read found no row at all.
                    if (!bExites)
                    {
                        retorno = false;
                    }

                    return retorno;
                }

                catch (Exception ex)
                {
                    throw new Exception("WMSTipoEstruturaDAL - Falha na leitura de tipo de endereço. \n" + ex.Message);
                }

                finally
                {
                    if (dr != null)
                        dr.Close();
                }
            }
        }

        /// <summary>
        /// Reports whether any row carries this code. Only a count of 0 yields false, so duplicate
        /// rows would still give true. The cast to int matches the int type that SQL Server uses
        /// for count(*).
        /// </summary>
        public static bool VerSeExiste(string codigo)
        {
            bool retorno = true;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = "select count(*) from WMSTiposEstruturas where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    int unidades = (int)cmd.ExecuteScalar();
                    if (unidades == 0)
                    {
                        retorno = false;
                    }
                    return retorno;
                }

                catch (Exception ex)
                {
                    throw new Exception("WMSTipoEstruturaDAL - Falha na leitura rápida de banco. \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds a type and returns "" when it succeeds. Problems are always thrown, never returned.
        /// Checks that need no database run first, then the duplicate lookup, then the "INCL"
        /// permission, so nothing is written unless all three pass.
        /// </summary>
        public static String Incluir(Modelo.WMS.WMSTipoEstrutura tipo)
        {
            // Each invalid field contributes one newline-ended line, and the lines are placed
            // under the "Erros detectados" header.
            String retorno = Consistir(tipo);
            if (!retorno.Equals(""))
            {
                throw new Exception("WMSTipoEstruturaDAL - Erros detectados.\n" + retorno);
            }

            // ConsistirCodigo trimmed only its own copy of the code. The lookup and the INSERT use
            // tipo.Codigo unchanged, so surrounding spaces are kept.
            if (VerSeExiste(tipo.Codigo))
            {
                throw new Exception("WMSTipoEstruturaDAL - Já existe o tipo.");
            }

            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "INCL"))
            {
                throw new Exception("WMSTipoEstruturaDAL - Operação negada.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    try
                    {
                        // Here the connection is opened inside the try, so a failure to connect is
                        // reported as an inclusion failure.
                        cn.Open();
                        string cSql = "";
                        cSql += " insert into WMSTiposEstruturas ( ";
                        cSql += " Codigo, ";
                        cSql += " Nome ";
                        cSql += " ) Values ( ";
                        cSql += " @Codigo, ";
                        cSql += " @Nome ";
                        cSql += " )";

                        cmd.CommandText = cSql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Nome", tipo.Nome));

                        cmd.ExecuteNonQuery();
                        // The log entry is written only after the insert has succeeded. If logging
                        // throws, the catch below reports an inclusion failure even though the row
                        // already exists in the table.
                        LoggDAL.Incluir("WMSTipoEstrutura", tipo.Codigo, "INCL", "");

                    }

                    catch (Exception ex)
                    {
                        throw new Exception("WMSTipoEstruturaDAL - Falha na inclusão de tipo. \n" + ex.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Changes the name of a type that already exists; the code itself is never updated.
        /// Returns retorno, which must be "" by then, because a non-empty validation result throws
        /// first.
        /// </summary>
        public static String Alterar(Modelo.WMS.WMSTipoEstrutura tipo)
        {
            String retorno = Consistir(tipo);
            if (!retorno.Equals(""))
            {
                throw new Exception("WMSTipoEstruturaDAL - Erros detectados.\n" + retorno);
            }

            // Requires the row to exist, the reverse of the check Incluir makes.
            if (!VerSeExiste(tipo.Codigo))
            {
                throw new Exception("WMSTipoEstruturaDAL - Tipo não existe.");
            }

            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "ALTE"))
            {
                throw new Exception("WMSTipoEstruturaDAL - Operação negada.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string cSql = "";
                        // Only Nome changes. The return value of ExecuteNonQuery is discarded, so
                        // a statement that matches no row still returns normally.
                        cSql += " update WMSTiposEstruturas set ";
                        cSql += " Nome = @Nome ";
                        cSql += " where Codigo = @Codigo ";

                        cmd.CommandText = cSql;
                        cmd.Connection = cn;
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Nome", tipo.Nome));

                        cmd.ExecuteNonQuery();

                        LoggDAL.Incluir("WMSTipoEstrutura", tipo.Codigo, "ALTE", "");
                    }

                    catch (Exception ex)
                    {
                        throw new Exception("WMSTipoEstruturaDAL - Falha na alteração de banco. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Removes a type after confirming, in this order, that it exists, that
        /// UtilPersistencia.PodeExcluir finds no blocking reference, and that the user holds
        /// "EXCL". Returns "" when done.
        /// </summary>
        public static String Excluir(Modelo.WMS.WMSTipoEstrutura tipo)
        {
            String retorno = "";

            if (!VerSeExiste(tipo.Codigo))
            {
                throw new Exception("WMSTipoEstruturaDAL - Não existe o tipo.");
            }

            // Receives the table name as spelled in the SQL, the code and null as its third
            // argument.
            if (!Persistencia._Util.UtilPersistencia.PodeExcluir("WMSTiposEstruturas", tipo.Codigo, null))
            {
                throw new Exception("WMSTipoEstruturaDAL - Não pode ser excluído - Há referência em outra tabela. ");
            }

            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "EXCL"))
            {
                throw new Exception("WMSTipoEstruturaDAL - Operação negada.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    // Opened outside the try, like in Alterar, so connection errors skip the
                    // deletion message.
                    cn.Open();
                    try
                    {
                        cmd.CommandText = " delete from WMSTiposEstruturas where Codigo = @Codigo ";

                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));

                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("WMSTipoEstrutura", tipo.Codigo, "EXCL", "");

                    }

                    catch (Exception ex)
                    {
                        // The code is trimmed only for the text of the message.
                        throw new Exception("WMSTipoEstruturaDAL - Falha na exclusão de tipo com código " + tipo.Codigo.Trim() + "\n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Joins the code and name messages, so both problems are reported together. An empty
        /// string means the record is valid.
        /// </summary>
        public static String Consistir(Modelo.WMS.WMSTipoEstrutura tipo)
        {
            String retorno = "";
            retorno += ConsistirCodigo(tipo.Codigo);
            retorno += ConsistirNome(tipo.Nome);

            return retorno;
        }

        /// <summary>
        /// The trimmed code must consist of 1 to 16 characters from 0-9, A-Z and a-z. "X9" passes,
        /// while "X 9", "X_9", "É" and an empty code fail. The message shows the code before
        /// trimming. Passing null throws from Trim.
        /// </summary>
        public static String ConsistirCodigo(String codigo)
        {
            String retorno = "";
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Za-z]{1,16}$)"))
            {
                retorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Util.ConsistirAlfa is called with 40, and any non-empty answer marks the name invalid.
        /// That answer is not passed on; a fixed text with the name is used instead.
        /// </summary>
        public static String ConsistirNome(String x)
        {
            String retorno = "";
            if (! Util.ConsistirAlfa(x, 40).Equals("")) retorno = "Nome invalido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Returns the first Codigo in the database's ordering of that column, for example "A1"
        /// when the codes are "B2" and "A1". An empty table yields "".
        /// </summary>
        public static String GetPrimeiro()
        {
            String trasferencia = "";
            SqlDataReader dr = null;

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string cSql = "";
                    cSql += " select  top 1 ";
                    cSql += " Codigo  ";
                    cSql += " from WMSTiposEstruturas ";
                    cSql += " order by Codigo ";
                    cmd.CommandText = cSql;
                    dr = cmd.ExecuteReader();
                    // top 1 limits the loop to one pass, so trasferencia keeps its initial "" when
                    // no row exists.
                    while (dr.Read())
                    {
                        trasferencia = dr["Codigo"].ToString();
                    }
                    return trasferencia;
                }

                catch (Exception ex)
                {
                    throw new Exception("WMSCaracteristicaDAL - Falha na coleta de primeira características. \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Maps each row, in code order, to a new WMSTipoEstrutura. No rows yields an empty list
        /// rather than null.
        /// </summary>
        public static IList<Modelo.WMS.WMSTipoEstrutura> GetTable()
        {
            IList<Modelo.WMS.WMSTipoEstrutura> tipos = new List<Modelo.WMS.WMSTipoEstrutura>();
            SqlDataReader dr = null;

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string cSql = "";
                    cSql += " select  ";
                    cSql += " Codigo,  ";
                    cSql += " Nome  ";
                    cSql += " from WMSTiposEstruturas ";
                    cSql += " order by Codigo ";
                    cmd.CommandText = cSql;
                    dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        Modelo.WMS.WMSTipoEstrutura tipo = new Modelo.WMS.WMSTipoEstrutura();
                        tipo.Codigo = dr["Codigo"].ToString();
                        tipo.Nome = dr["Nome"].ToString();
                        tipos.Add(tipo);
                    }
                    return tipos;
                }

                catch (Exception ex)
                {
                    throw new Exception("WMSTipoEstruturaDAL - Falha na coleta de tipos. \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Lets PesquisaDAL.Pesquisar load Nome and Codigo, ordered by code, into a DataSet created
        /// here and returned to the caller.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dataset = new DataSet();
            PesquisaDAL.Pesquisar(" select   " +
                                  " Nome as Nome,   " +
                                  " Codigo as Codigo " +
                                  " from WMSTiposEstruturas " +
                                  " order by Codigo ", dataset, null);
            return dataset;
        }

        /// <summary>
        /// Issues the same SELECT as GetCombo, so the returned DataSet has the same columns and
        /// order.
        /// </summary>
        public static DataSet GetCombo2()
        {
            DataSet dataset = new DataSet();
            PesquisaDAL.Pesquisar(" select   " +
                                  " Nome as Nome,   " +
                                  " Codigo as Codigo " +
                                  " from WMSTiposEstruturas " +
                                  " order by Codigo ", dataset, null);
            return dataset;
        }
    }
}
