/*
 * Reads, validates, inserts, updates and deletes rows of the WMSCaracteristicas table, a
 * code-and-name list, and supplies that list for combo boxes. The write methods follow one fixed
 * order: validate fields with Consistir and its helpers, check existence with VerSeExiste, ask
 * PermissaoDAL for the "Tabelas" permission matching the operation, and only then run SQL on a
 * fresh connection and log through LoggDAL. Validation and existence problems are thrown as
 * exceptions rather than returned, so the strings returned by the write methods are empty on
 * success. Each method opens and closes its own connection, and no transaction spans the data
 * change and the log entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Text.RegularExpressions;
using Modelo.Configuracao;
using Modelo.WMS;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace Persistencia.WMS {

    public class WMSCaracteristicaDAL {

        // Ler o registro.
        //
        public static bool Ler(WMSCaracteristica caracteristica) {
            // The method returns true only when a matching row exists. In that case the passed
            // object is overwritten with the stored code and name.
            bool ok = true;

            SqlDataReader dr = null;

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao)) {
                dbConnection.Open();
                SqlCommand dbCommand = dbConnection.CreateCommand();
                dbCommand.Connection = dbConnection;

                try {
                    // Comando SQL.
                    //
                    string sql = "";
                    sql += " select top 1 ";
                    sql += " Codigo, ";
                    sql += " Nome ";
                    sql += " from WMSCaracteristicas ";
                    sql += " where Codigo = @Codigo ";
                    dbCommand.CommandText = sql;
                    // The code is passed untrimmed, so padding has to match the stored key
                    // exactly.
                    dbCommand.Parameters.Add(new SqlParameter("@Codigo", caracteristica.Codigo));

                    dr = dbCommand.ExecuteReader();
                    bool existe = false;
                    while (dr.Read()) {

                        existe = true;
                        caracteristica.Codigo = dr["Codigo"].ToString();
                        caracteristica.Nome = dr["Nome"].ToString();
                    }

                    if (!existe) {
                        // When nothing is found the object keeps the values it came in with, and
                        // the caller learns this only from the false result.
                        ok = false;
                    }

                } catch (Exception e) {
                    throw new Exception("WMSCaracteristicaDAL - Falha na leitura de característica. \n" + e.Message);
                } finally {
                    if (dr != null) dr.Close();
                }
                return ok;
            }
        }

        //Verificar se existe
        public static bool VerSeExiste(string codigo) {
            bool ok = true;

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao)) {
                dbConnection.Open();
                SqlCommand dbCommand = dbConnection.CreateCommand();
                dbCommand.Connection = dbConnection;
                try {
                    dbCommand.CommandText = "select count(*) from WMSCaracteristicas where Codigo = @Codigo ";
                    dbCommand.Parameters.Clear();
                    dbCommand.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // count(*) comes back boxed as an int, so the cast holds. Any nonzero count is
                    // treated as existing.
                    int z = (int)dbCommand.ExecuteScalar();
                    if (z == 0) {
                        ok = false;
                    }
                } catch (Exception e) {
                    throw new Exception("WMSCaracteristicaDAL - Falha na leitura rápida de característica. \n" + e.Message);
                }

                return ok;
            }
        }

        // Incluir no banco de dados.
        //
        public static string Incluir(WMSCaracteristica característica) {

            // Every field error is collected into one message, and the whole batch is thrown
            // before any database access.
            string resultado = Consistir(característica);
            if (!resultado.Equals("")) {
                throw new Exception("WMSCaracteristicaDAL - Erros detectados.\n" +
                                    resultado);
            }

            // Duplicate codes are rejected by a separate count query before the insert is
            // attempted.
            if (VerSeExiste(característica.Codigo)) {
                throw new Exception(@"WMSCaracteristicaDAL - Já existe a característica.");
            }

            // Permissão.
            //
            if (!PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "INCL")) {
                throw new Exception(@"WMSCaracteristicaDAL - Operação negada.");
            }

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand dbCommand = dbConnection.CreateCommand()) {
                    try {
                        dbConnection.Open();

                        // Comando SQL.
                        //
                        string sql = "";
                        sql += " insert into WMSCaracteristicas ( ";
                        sql += " Codigo, ";
                        sql += " Nome ";
                        sql += " ) Values ( ";
                        sql += " @Codigo, ";
                        sql += " @Nome ";
                        sql += " )";

                        dbCommand.CommandText = sql;
                        dbCommand.Parameters.Clear();
                        dbCommand.Parameters.Add(new SqlParameter("@Codigo", característica.Codigo));
                        dbCommand.Parameters.Add(new SqlParameter("@Nome", característica.Nome));

                        dbCommand.ExecuteNonQuery();

                        // The log entry is written only after the insert returns, so a failed
                        // insert leaves no "INCL" record.
                        LoggDAL.Incluir(nameof(WMSCaracteristica), característica.Codigo, "INCL", "");

                    } catch (Exception e) {
                        throw new Exception("WMSCaracteristicaDAL - Falha na inclusão de característica. \n" + e.Message);
                    }
                }
            }
            // Success is always signalled by an empty string. Every failure arrives as an
            // exception instead.
            return "";
        }


        // Alterar os dados da característica.
        //
        public static string Alterar(WMSCaracteristica característica) {

            string resultado = Consistir(característica);
            if (!resultado.Equals("")) {
                throw new Exception("WMSCaracteristicaDAL - Erros detectados.\n" +
                                    resultado);
            }

            // Updating requires the code to exist, the reverse of the check made on insert.
            if (!VerSeExiste(característica.Codigo)) {
                throw new Exception(@"WMSCaracteristicaDAL - Característica não existe.");
            }

            // Permissão.
            //
            if (!PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "ALTE")) {
                throw new Exception(@"WMSCaracteristicaDAL - Operação negada.");
            }

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand dbCommand = dbConnection.CreateCommand()) {
                    dbConnection.Open();

                    try {
                        // Comando SQL.
                        //
                        string sql = "";
                        sql += " update WMSCaracteristicas set ";
                        sql += " Nome = @Nome ";
                        // Only Nome changes. Codigo is the key and identifies the row.
                        sql += " where Codigo = @Codigo ";

                        dbCommand.CommandText = sql;

                        // Chave primária.
                        //
                        dbCommand.Connection = dbConnection;
                        dbCommand.Parameters.Add(new SqlParameter("@Codigo", característica.Codigo));
                        dbCommand.Parameters.Add(new SqlParameter("@Nome", característica.Nome));

                        dbCommand.ExecuteNonQuery();

                        LoggDAL.Incluir(nameof(WMSCaracteristica), característica.Codigo, "ALTE", "");

                    } catch (Exception e) {
                        throw new Exception("WMSCaracteristicaDAL - Falha na alteração de característica. \n" + e.Message);
                    }
                    // At this point resultado is the empty string left by Consistir, because any
                    // other value threw earlier.
                    return resultado;
                }
            }
        }

        // Excluir registro.
        // 
        public static string Excluir(WMSCaracteristica característica) {
            string resultado = "";

            // Deletion needs no field validation, but it does require the code to exist.
            if (!VerSeExiste(característica.Codigo)) {
                throw new Exception(@"WMSCaracteristicaDAL - Não existe a característica.");
            }

            // Verifica se pode ser excluído.
            //
            if (!Persistencia._Util.UtilPersistencia.PodeExcluir("WMSCaracteristicas", característica.Codigo)) {
                throw new Exception(@"WMSCaracteristicaDAL - Não pode ser excluído - Há referência em outra tabela. ");
            }

            // Permissão.
            //
            if (!PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "EXCL")) {
                throw new Exception(@"WMSCaracteristicaDAL - Operação negada.");
            }

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand dbCommand = dbConnection.CreateCommand()) {

                    dbConnection.Open();
                    try {
                        dbCommand.CommandText = " delete from WMSCaracteristicas where Codigo = @Codigo ";
                        dbCommand.Parameters.Add(new SqlParameter("@Codigo", característica.Codigo));

                        dbCommand.ExecuteNonQuery();

                        // Loga.
                        //
                        LoggDAL.Incluir(nameof(WMSCaracteristica), característica.Codigo, "EXCL", "");

                    } catch (Exception e) {
                        // Unlike the other write errors, this message includes the trimmed code of
                        // the failing record.
                        throw new Exception(@"WMSCaracteristicaDAL - Falha na exclusão de característica com código " + característica.Codigo.Trim() + "\n" + e.Message);
                    }
                    return resultado;
                }
            }
        }

        /// <summary>
        /// Concatenates every field message, each ending in a newline. An empty result means all
        /// fields passed.
        /// </summary>
        public static string Consistir(WMSCaracteristica característica) {

            string resultado = "";

            resultado += ConsistirCodigo(característica.Codigo);
            resultado += ConsistirNome(característica.Nome);

            return resultado;
        }

        // Metodos Auxiliares
        //
        public static string ConsistirCodigo(string codigo) {
            string resultado = "";
            // Código.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Za-z]{1,16}$)")) {
                resultado = "Código inválido. " + codigo + Environment.NewLine;
            }
            return resultado;
        }

        public static string ConsistirNome(string x) {
            string resultado = "";

            // Name rules are delegated to the shared ConsistirAlfa with a limit of 40. Any
            // non-empty answer from it marks the name invalid, and the rejected value is echoed
            // back.
            if (!Modelo._Util.Util.ConsistirAlfa(x, 40).Equals("")) resultado = "Nome invalido. " + x + Environment.NewLine;

            return resultado;
        }

        // Preencher um combo-box
        //
        public static IList<WMSCaracteristica> GetTable() {

            // Returns every characteristic ordered by code. An empty table gives an empty list,
            // not null.
            IList<WMSCaracteristica> list = new List<WMSCaracteristica>();
            SqlDataReader dr = null;

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao)) {
                dbConnection.Open();
                SqlCommand dbCommand = dbConnection.CreateCommand();
                dbCommand.Connection = dbConnection;

                try {
                    // Comando SQL.
                    //
                    string sql = "";
                    sql += " select  ";
                    sql += " Codigo,  ";
                    sql += " Nome  ";
                    sql += " from WMSCaracteristicas ";
                    sql += " order by Codigo ";
                    dbCommand.CommandText = sql;

                    dr = dbCommand.ExecuteReader();
                    while (dr.Read()) {
                        WMSCaracteristica caracteristica = new WMSCaracteristica();
                        caracteristica.Codigo = dr["Codigo"].ToString();
                        caracteristica.Nome = dr["Nome"].ToString();

                        list.Add(caracteristica);
                    }
                } catch (Exception e) {
                    throw new Exception("WMSCaracteristicaDAL - Falha na coleta de características. \n" + e.Message);
                }
                return list;
            }
        }

        // Preencher um combo-box
        //
        public static DataSet GetCombo() {

            DataSet ds = new DataSet();

            // Nome comes first and Codigo second, so the display text and the value are in the
            // order the combo-filling code expects from PesquisaDAL.
            string sql = " select    Nome as Nome,    Codigo as Codigo  from WMSCaracteristicas  order by Codigo ";

            PesquisaDAL.Pesquisar(sql, ds);

            return ds;
        }

        // Preencher um combo-box
        //
        public static DataSet GetCombo2() {

            DataSet ds = new DataSet();

            // The same query as GetCombo, returned as a separate DataSet instance.
            string sql = " select    Nome as Nome,    Codigo as Codigo  from WMSCaracteristicas  order by Codigo ";

            PesquisaDAL.Pesquisar(sql, ds);

            return ds;
        }


        // Retorna o primeiro registro.
        //
        public static string GetPrimeiro() {

            // Stays empty when the table has no rows, so callers get "" instead of an exception.
            string codigo = "";
            SqlDataReader dr = null;

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao)) {
                dbConnection.Open();
                SqlCommand dbCommand = dbConnection.CreateCommand();
                dbCommand.Connection = dbConnection;

                try {
                    // Comando SQL.
                    //
                    string sql = "";
                    // Ordering by Codigo with top 1 picks the lowest code under the database's
                    // collation.
                    sql += " select  top 1 ";
                    sql += " Codigo  ";
                    sql += " from WMSCaracteristicas ";
                    sql += " order by Codigo ";
                    dbCommand.CommandText = sql;

                    dr = dbCommand.ExecuteReader();
                    while (dr.Read()) {
                        codigo = dr["Codigo"].ToString();
                    }
                } catch (Exception e) {
                    throw new Exception("WMSCaracteristicaDAL - Falha na coleta de primeira características. \n" + e.Message);
                }
                return codigo;
            }
        }
    }
}
