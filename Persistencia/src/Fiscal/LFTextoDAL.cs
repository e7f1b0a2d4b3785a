/*
 * Provides create, read, update and delete access to the LFTextos table, whose rows hold a code
 * and a description. The public Incluir, Alterar and Excluir methods first run their checks
 * (validation, existence, references, permission), then open a connection and call an overload
 * that takes a SqlCommand to run the statement, then write a log entry. Atualizar makes the table
 * match a given list inside one transaction, using GetTable to read the current rows and the same
 * command overloads to change them. Each method opens its own connection from
 * RegraNegocio.Conexao. Each failure is rethrown as a plain Exception whose message starts with
 * "LFTextoDAL -" and carries the inner message.
 */
#region

using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Fiscal;
using Persistencia.Cadastro;
using Persistencia._Util;
using System.Data;
using System.Text.RegularExpressions;
using Modelo.Configuracao;
using Modelo.Cadastro;

#endregion

namespace Persistencia.Fiscal
{
    public class LFTextoDAL
    {
        // ###################################################
        // Ler o lfTextos.
        // ###################################################
        #region * Ler

        public static bool Ler(LFTexto lfTexto ){
            var ret     = true;
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                var command    = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    var commandText   = "";
                    commandText       += " select ";
                    commandText       += " Codigo, ";
                    commandText       += " Descricao ";
                    commandText       += " from LFTextos ";
                    commandText       += " where Codigo = @Codigo ";
                    command.CommandText = commandText;
                    command.Parameters.Add(new SqlParameter("@Codigo", lfTexto.Codigo));
                    // --- le o lfTextos
                    var leu = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                       // Codigo is expected to identify one row; if several matched, the last row
                       // read would win.
                       while (reader.Read())
                        {
                            leu = true;
                            lfTexto.Codigo = reader["Codigo"].ToString();
                            lfTexto.Descricao = reader["Descricao"].ToString();

                        }
                    }
                    if (!leu) {
                        ret = false;
                    } 
                }
                catch (Exception ex)
                {
                    // Only the message of the inner exception is kept, so its type and stack trace
                    // do not reach the caller.
                    throw new Exception("LFTextoDAL - Falha na leitura de LFTexto. \n" + ex.Message);
                }
                return(ret);
            }
        }


        #endregion
        // ###################################################
        // Verificar se existe o lfTextos.
        // ###################################################
        #region * Existe

        // ------ existe o lfTextos -----
        public static bool Existe(string codigo) {
            var ret = true;
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                var command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    command.CommandText = "select count(*) from LFTextos where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    // A null codigo throws here, inside the try, so it surfaces as the wrapped
                    // "Falha em ver se existe" exception.
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo.Trim()));
                    var count = (int)command.ExecuteScalar();
                    // --- se não existe -----
                    if (count == 0)
                    {

                        ret = false;

                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("LFTextoDAL - Falha em ver se existe de lftexto. \n" + ex.Message);
                }
                finally
                {
                    // Closing here and disposing through the using block both run; closing an
                    // already closed SqlConnection is allowed.
                    if (conn != null)
                        conn.Close();
                }
                return (ret );
            }
                
        }

        #endregion

        // ###################################################
        // Incluir o lfTextos e retorna string erro.
        // ###################################################
        #region * Incluir

        public static string Incluir(LFTexto lfTextos)
        {

            var erro = Consistir(lfTextos);
            if (erro != "")
            {
                throw new Exception("LFTextoDAL - Erros detectados.\n" + erro);
            }
            // ---- Já existe o LFTexto
            if (Existe(lfTextos.Codigo))
            {
                throw new Exception("LFTextoDAL - Já existe o lfTextos.");
            }
            // --- lendo a permissão --
            if (PermissaoDAL.PodeOperar(Comum.RegraSeguranca,"Tabelas", "INCL") == false) {
                throw new Exception("LFTextoDAL - Operação negada.");
            }
            
            // ------ inclui o lfTextos ------
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = conn.CreateCommand())
                {
                    conn.Open();

                    try
                    {
                        // The overload clears the parameters before adding its own, so the fresh
                        // command needs no preparation beyond an open connection.
                        Incluir(lfTextos, command);
                        // ------ grava o logg -----
                        LoggDAL.Incluir("LFTexto", lfTextos.Codigo, "INCL", "");
                     }
                    catch (Exception ex)
                    {
                        throw new Exception("LFTextoDAL - Falha na inclusão de lfTextos. \n" + ex.Message);
                    }
                }
            } 
            return "";
        }

        /// <summary>
        /// Runs the insert on whatever connection and transaction the caller has set on command,
        /// which lets Atualizar reuse one command for many rows. The values are written exactly as
        /// held in the object, without trimming.
        /// </summary>
        public static string Incluir(LFTexto lfTextos, SqlCommand command)
        {
            try
            {
                var commandText         = "";
                commandText              += " insert into LFTextos ( ";
                commandText              += " Codigo, ";
                commandText              += " Descricao ";
                commandText              += " ) Values ( ";
                commandText              += " @Codigo, ";
                commandText              += " @Descricao ";
                commandText              += " )";

                command.CommandText = commandText;
                // Clearing is needed because the same command may still hold @Codigo and
                // @Descricao from an earlier call; adding them again would make the command fail.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", lfTextos.Codigo));
                command.Parameters.Add(new SqlParameter("@Descricao", lfTextos.Descricao));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("LFTextoDAL - Falha na inclusão interna de lfTextos. \n" + ex.Message);
            }
            return "";
        }
        #endregion

        // ###################################################
        // Alterar o lfTextos e retorna string erro.
        // ###################################################
        #region * Alterar

        public static string Alterar(LFTexto lfTextos)
        {
            var ret = "";
            ret += Consistir(lfTextos);
            if (ret != "")
            {
                throw new Exception("LFTextoDAL - Erros detectados.\n" + ret);
            }
            //  ------ O lfTextos deve existir --------
            if (!Existe(lfTextos.Codigo))
            {
                throw new Exception("LFTextoDAL - LFTexto não existe.");
            }
            // -- leitura de permissão ---
            if (PermissaoDAL.PodeOperar(Comum.RegraSeguranca,"Tabelas", "ALTE") == false)
            {
                throw new Exception("LFTextoDAL - Operação negada.");
            }
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = conn.CreateCommand())
                {
                    conn.Open();
                    
                    // ---- altera o lfTextos ------
                    try
                    {
                        Alterar(lfTextos, command);
                        // ------ grava o logg -----
                        LoggDAL.Incluir("LFTexto", lfTextos.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("LFTextoDAL - Falha na alteração de lfTextos. \n" + ex.Message);
                    }
                    return ret;
                }
            }
        }
        /// <summary>
        /// Sets only Descricao, finding the row by the Codigo held in the object. The command must
        /// already have an open connection.
        /// </summary>
        public static string Alterar(LFTexto lfTextos, SqlCommand command)
        {
            try
            {
                var commandText  = "";
                commandText       += " update LFTextos set ";
                commandText       += " Descricao = @Descricao ";
                commandText       += " where Codigo = @Codigo ";

                command.CommandText = commandText;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", lfTextos.Codigo));
                command.Parameters.Add(new SqlParameter("@Descricao", lfTextos.Descricao));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("LFTextoDAL - Falha na alteração interna de lfTextos. \n" + ex.Message);
            }
            return "";
        }
        #endregion

        // ###################################################
        // Excluir o lfTextos e retorna string erro.
        // ###################################################
        #region * Excluir

        /// <summary>
        ///      Exclui o lfTextos.
        /// </summary>
        public static string Excluir(LFTexto lfTextos)
        {
            var ret = "";
            // ---- O lfTextos deve existir -------
            if (!Existe(lfTextos.Codigo))
            {
                throw new Exception("LFTextoDAL - Não existe o lfTextos.");
            }
            if (UtilPersistencia.PodeExcluir("LFTexto", lfTextos.Codigo, null) == false)
            {
                throw new Exception("LFTextoDAL - Não pode ser excluído - Há referência em outra tabela. ");
            }

            // --- lendo a permissão --
            if (PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "EXCL") == false)
            {
                throw new Exception("LFTextoDAL - Operação negada.");
            }
            // ---- exclui o lfTextos -----
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = conn.CreateCommand())
                {
                    conn.Open();
                    
                    // ---- exclui o lfTextos ------
                    try
                    {
                        Excluir(lfTextos, command);
                        // ------ grava o logg -----
                        LoggDAL.Incluir("LFTexto", lfTextos.Codigo, "EXCL", "");
                     }
                    catch (Exception ex)
                    {
                        // The code is trimmed only for the message; the delete itself uses the
                        // code exactly as held in the object.
                        throw new Exception("LFTextoDAL - Falha na exclusão de lfTextos com código " + lfTextos.Codigo.Trim() + "\n" + ex.Message);
                    }
                    return ret;
                }
            }
        }
        /// <summary>
        /// Deletes by exact Codigo on the caller's command, clearing the parameters first so the
        /// command can be reused inside Atualizar's loops.
        /// </summary>
        public static string Excluir(LFTexto lfTextos, SqlCommand command)
        {
            try
            {
                command.CommandText = "delete from LFTextos where Codigo = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", lfTextos.Codigo));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("LFTextoDAL - Falha na exclusão interna de lfTextos com código " + lfTextos.Codigo.Trim() + "\n" + ex.Message);
            }
            return "";
        }
        #endregion

        // ###################################################
        // Atualizar a coleção do lfTextos e retorna a string de erro.
        // ###################################################
        #region * Atualizar

        // ------ atualiza a coleção do lfTextos -----
        public static string Atualizar(IList<LFTexto> lfTextos ){
            var ret = "";
            // --- consiste o local --
            foreach (LFTexto lfTextos1 in lfTextos)
            {
                // The throw sits inside the loop, so processing stops at the first invalid item
                // and the message names only that code.
                if (Consistir(lfTextos1) != "") {
                    ret = ret + "LFTextoDAL - Erros no lfTextos " + lfTextos1.Codigo;
                }
                if (ret != "")
                {
                    throw new Exception("LFTextoDAL - Erros detectados na atualização.\n" + ret);
                }
            }
            // ---- obtêm a coleção atual de lfTextos -----
            IList<LFTexto> listaAuxiliar = GetTable();
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // --- conecta -----
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    using (var command = conn.CreateCommand())
                    {
                        // ---- atributos comuns para todos ----
                        command.Transaction = transaction;
                        var encontrou = false;
                        // ----- transaciona ----
                        try
                        {
                            // ----- inclui e altera ----- 
                            foreach (LFTexto lfTextos1 in lfTextos)
                            {
                                encontrou = false;
                                var diferente = false;
                                // Codes are matched after trimming and converting to upper case.
                                // Example: stored {A1:"Texto", B2:"y"} and incoming {A1:"TEXTO ",
                                // C3:"z"}. A1 matches with an equal description, so nothing is
                                // written; C3 is inserted; the second loop then deletes B2.
                                foreach (var lfTextos2 in listaAuxiliar)
                                {
                                    // --- vê se encontrou ----
                                    if (lfTextos1.Codigo.Trim().ToUpper() == lfTextos2.Codigo.Trim().ToUpper())
                                    {
                                        encontrou = true;
                                        // Descriptions that differ only in case or in outer spaces
                                        // count as equal, so such a change is never written.
                                        if (lfTextos1.Descricao.Trim().ToUpper() != lfTextos2.Descricao.Trim().ToUpper()) diferente = true;
                                        break;
                                    }
                                }
                                // ---- encontrou , vê se precisa alterar -------
                                if (encontrou)
                                {
                                    if (diferente)
                                    {
                                        Alterar(lfTextos1, command);
                                    }
                                }
                                // --- não encontrou, é novo, inclui -----
                                if (!encontrou) {
                                    // A code with no match in the snapshot is inserted. A
                                    // duplicate code within the incoming list would be inserted
                                    // twice.
                                    Incluir(lfTextos1, command);
                                }
                            }
                            // --- exclui os que não estão na coleção -------
                            foreach (LFTexto lfTextos1 in listaAuxiliar)
                            {
                                encontrou = false;
                                foreach (LFTexto lfTextos2 in lfTextos)
                                {
                                    // --- vê se encontrou ----
                                    if (lfTextos2.Codigo.Trim().ToUpper() == lfTextos1.Codigo.Trim().ToUpper())
                                    {
                                        encontrou = true;
                                        break;
                                    }
                                }
                                // ---- não encontrou, precisa excluir -------
                                if (!encontrou)
                                {
                                    Excluir(lfTextos1, command);
                                }
                            }

                            // If anything before this throws, the transaction is disposed without
                            // a commit, and disposing an uncommitted SqlTransaction rolls it back,
                            // so no partial changes remain.
                            transaction.Commit();
                            // A single "ALTE" entry with an empty code is logged for the whole
                            // batch, after the commit.
                            LoggDAL.Incluir("LFTexto", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("LFTextoDAL - Falha na atualização de lfTextos.\n" + ex.Message);
                        }
                        return ret;
                    }
                }
            }
        }
        #endregion

        // ###################################################
        // consistir o lfTextos
        // ###################################################
        #region * consistência
        public static string Consistir(LFTexto local)
        {
            var erro = "";
            erro += ConsistirCodigo(local.Codigo);
            erro += ConsistirDescricao(local.Descricao);
            return erro;
        }
        public static string ConsistirCodigo(string codigo)
        {
            var erro = "";
            // The trimmed code must be 1 to 6 upper-case letters or digits. "A1B2" passes, "ab12"
            // fails on case, and "ABCDEFG" fails on length. A null code throws instead of
            // returning a message.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,6}$)"))
            {
                erro = "Código inválido.. " + codigo + System.Environment.NewLine;
            }
            return erro;
        }
        public static string ConsistirDescricao(string x)
        {
            var erro = "";
            // Any non-empty result from Util.ConsistirAlfa marks the description as invalid; that
            // helper's own message is dropped and replaced with this one.
            if (Util.ConsistirAlfa(x, 5000) != "") erro = "Descrição do lftexto inválido. " + System.Environment.NewLine;
            return erro;
        }
        #endregion


        // ###################################################
        // Retornando um DataSet
        // ###################################################
        #region * retornando um DataSet

        public static DataSet GetCombo()
        {
            var ret = new DataSet();
          PesquisaDAL.Pesquisar(@" select TRIM(Codigo) + ' ' + TRIM(Descricao) as Descricao,  Codigo as Codigo  from LFTextos " +
                " order by Codigo ", ret, null);

            return ret;
        }

        // -------- Retorna uma coleção de objetos LFTexto  ------------
        public  static IList<LFTexto> GetTable() {

            IList<LFTexto> ret = new List<LFTexto>();

            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                var command = conn.CreateCommand();
                command.Connection = conn;
                try
                {

                    var commandText = @"select
     Codigo,  
     Descricao
from LFTextos 
order by Codigo";
                    command.CommandText = commandText;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LFTexto lfTextos = new LFTexto();
  
                            // A NULL column becomes an empty string here, because
                            // DBNull.ToString() returns "".
                            lfTextos.Codigo = reader["Codigo"].ToString(); 
                            lfTextos.Descricao = reader["Descricao"].ToString(); 

                            ret.Add(lfTextos);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("LFTextoDAL - Falha na coleta de LFTextos. \n" + ex.Message);
                }
                return ret;
            }
        }
     #endregion

    }
}
