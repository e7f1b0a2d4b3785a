/*
 * Reads, validates, inserts, updates, deletes and lists rows of the Seguradoras table, mapping
 * each row to and from Modelo.Patrimonio.PatSeguradora by its Codigo, Nome and Observacao columns.
 * Every method that reaches the database opens its own SqlConnection from RegraNegocio.Conexao, so
 * no connection or transaction is shared between calls. Incluir and Alterar first validate fields
 * with Consistir(PatSeguradora), and Incluir, Alterar and Excluir check existence with
 * Consistir(string) before writing and then record the action through LoggDAL.Incluir. Validation
 * problems come back as text, while database errors are rethrown as a new Exception carrying a
 * class prefix and only the inner message.
 */
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;

namespace Persistencia.Patrimonio {
    /// <summary>
    /// Has only static methods and keeps no state between calls.
    /// </summary>
    public class PatSeguradoraDAL {
        //==========================================================================
        public static string Ler(Modelo.Patrimonio.PatSeguradora seguradora) {
            // Fills the passed object in place from the row whose Codigo equals its Id and returns
            // "" when found or a not-found message otherwise, so callers must test the returned
            // text rather than catch an exception.
            string mensagem = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                // Open runs outside the try, so a connection failure escapes unwrapped, without
                // the class prefix added below.
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    string commandText = "";
                    commandText += " select top 1 ";
                    commandText += " Codigo, ";
                    commandText += " Nome, ";
                    commandText += " Observacao ";
                    commandText += " from Seguradoras ";
                    commandText += " where Codigo = @Codigo ";
                    command.CommandText = commandText;
                    command.Parameters.Add(new SqlParameter("@Codigo", seguradora.Id));
                    bool achou = false;
                    using (SqlDataReader rd = command.ExecuteReader()) {
                        // With top 1 the loop runs at most once, and achou records whether it ran;
                        // when no row matches, the object keeps the values it came in with.
                        while (rd.Read()) {
                            achou = true;
                            // The code is copied as stored, without the Trim and ToUpper that
                            // GetTable applies.
                            seguradora.Id = rd["Codigo"].ToString();
                            seguradora.Nome = rd["Nome"].ToString();
                            seguradora.Observacao = rd["Observacao"].ToString();
                        }
                    }
                    if (!achou) {
                        mensagem = "Não existe a seguradora do patrimônio ";
                    }
                }
                catch (Exception ex) {
                    throw new Exception("PatSeguradoraDAL - Falha na leitura de seguradora de patrimônio. \n" + ex.Message);
                }
                return mensagem;
            }
        }
        //==========================================================================
        public static string Consistir(string codigo) {
            // This overload only checks existence, and its result is inverted compared with field
            // validation: "" means a row with this code exists, and a message means none does.
            string mensagem = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try {
                    command.CommandText = "select count(*) from Seguradoras where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // In SQL Server count(*) returns an int, so the direct cast holds; any count
                    // from 1 upward leaves mensagem empty.
                    int i = (int)command.ExecuteScalar();
                    if (i == 0) {
                        mensagem = "Não existe a seguradora do patrimônio. ";
                    }
                }
                catch (Exception ex) {
                    throw new Exception("PatSeguradoraDAL - Falha na consistência rápida de seguradora do patrimônio. \n" + ex.Message);
                }
                finally {
                    if (conn != null) {
                        conn.Close();
                    }
                }
                return mensagem;
            }
        }
        //==========================================================================
        public static string Incluir(Modelo.Patrimonio.PatSeguradora seguradora) {
            // Every field message is concatenated, so one exception lists all bad fields at once.
            string mensagem = Consistir(seguradora);
            if (!mensagem.Equals("")) {
                throw new Exception("PatSeguradoraDAL - Erros detectados.\n" + mensagem);
            }
            // An empty result here means a row with this code already exists, so the insert is
            // refused before the connection below is opened.
            string mensagem2 = Consistir(seguradora.Id);
            if (mensagem2.Equals("")) {
                throw new Exception("PatSeguradoraDAL - Já existe a seguradora do patrimônio. ");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = conn.CreateCommand()) {
                    conn.Open();
                    try {
                        string commandText = "";
                        commandText += " insert into Seguradoras ( ";
                        commandText += " Codigo, ";
                        commandText += " Nome, ";
                        commandText += " Observacao ";
                        commandText += " ) Values ( ";
                        commandText += " @Codigo, ";
                        commandText += " @Nome, ";
                        commandText += " @Observacao ";
                        commandText += " )";
                        command.CommandText = commandText;
                        command.Parameters.Clear();
                        // The key is stored trimmed and upper-cased, so " abc " is saved as "ABC";
                        // Nome and Observacao are saved exactly as given.
                        command.Parameters.Add(new SqlParameter("@Codigo", seguradora.Id.Trim().ToUpper()));
                        command.Parameters.Add(new SqlParameter("@Nome", seguradora.Nome));
                        command.Parameters.Add(new SqlParameter("@Observacao", seguradora.Observacao));
                        command.ExecuteNonQuery();
                        // The log entry is written only after ExecuteNonQuery returns without
                        // throwing; if logging throws, the row stays inserted but the caller sees
                        // an inclusion failure.
                        LoggDAL.Incluir("PatSeguradora", seguradora.Id, "INCL", "");
                    }
                    catch (Exception ex) {
                        throw new Exception("PatSeguradoraDAL - Falha na inclusão de seguradora do patrimônio. \n" + ex.Message);
                    }
                    // Reaching this line means the insert and the log both succeeded.
                    return "";
                }
            }
        }
        //==========================================================================
        public static string Alterar(Modelo.Patrimonio.PatSeguradora seguradora) {
            // Same field validation as Incluir, run before any database access.
            string mensagem = Consistir(seguradora);
            if (!mensagem.Equals("")) {
                throw new Exception("PatSeguradoraDAL - Erros detectados.\n" + mensagem);
            }
            // Here a non-empty result means no row has this code, so there is nothing to update.
            string mensagem2 = Consistir(seguradora.Id);
            if (!mensagem2.Equals("")) {
                throw new Exception("PatSeguradoraDAL - Não existe a seguradora.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = conn.CreateCommand()) {
                    conn.Open();
                    try {
                        string commandText = "";
                        commandText += " update Seguradoras set ";
                        commandText += " Nome = @Nome, ";
                        commandText += " Observacao = @Observacao ";
                        // Only Nome and Observacao change; Codigo is the match key and cannot be
                        // altered by this method.
                        commandText += " where Codigo = @Codigo ";
                        command.CommandText = commandText;
                        command.Connection = conn;
                        command.Parameters.Add(new SqlParameter("@Codigo", seguradora.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", seguradora.Nome));
                        command.Parameters.Add(new SqlParameter("@Observacao", seguradora.Observacao));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("PatSeguradora", seguradora.Id, "ALTE", "");
                    }
                    catch (Exception ex) {
                        throw new Exception("PatSeguradoraDAL - Falha na alteração de seguradora do patrimônio. \n" + ex.Message);
                    }
                    // mensagem is always "" at this point, because a non-empty value threw above.
                    return mensagem;
                }
            }
        }
        //==========================================================================
        public static string Excluir(Modelo.Patrimonio.PatSeguradora motivo) {
            // Only the Id of the passed object is used; its other fields are ignored.
            string mensagem = "";
            // A non-empty result means no row has this code, so the delete is refused.
            string mensagem2 = Consistir(motivo.Id);
            if (!mensagem2.Equals("")) {
                throw new Exception("PatSeguradoraDAL - Não existe a seguradora do patrimônio.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = conn.CreateCommand()) {
                    conn.Open();
                    try {
                        command.CommandText = " delete from Seguradoras where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", motivo.Id));
                        command.ExecuteNonQuery();
                        // As in Incluir, the log is written after the delete has already run.
                        LoggDAL.Incluir("PatSeguradora", motivo.Id, "EXCL", "");
                    }
                    catch (Exception ex) {
                        // The error text includes the trimmed code so the failing row can be
                        // identified.
                        throw new Exception("PatSeguradoraDAL - Falha na exclusão de seguradora do patrimônio com código " + motivo.Id.Trim() + "\n" + ex.Message);
                    }
                    return mensagem;
                }
            }
        }

        //==========================================================================
        public static string Consistir(Modelo.Patrimonio.PatSeguradora seguradora) {
            // Each ConsistirX returns "" or one message ending in Environment.NewLine, so the
            // result is "" when all three pass and otherwise holds one line per failed field, in
            // the order Id, Nome, Observacao.
            string mensagem = "";
            mensagem += ConsistirId(seguradora.Id);
            mensagem += ConsistirNome(seguradora.Nome);
            mensagem += ConsistirObservacao(seguradora.Observacao);
            return mensagem;
        }
        //==========================================================================
        public static string ConsistirId(string x) {
            string mensagem = "";
            // A field fails whenever Util.ConsistirAlfa returns any non-empty text; 16 is passed
            // along with the value here, 40 for Nome and 240 for Observacao, and the message
            // repeats the rejected value.
            if (Modelo._Util.Util.ConsistirAlfa(x, 16) != "") {
                mensagem = "Id inválido. " + x + Environment.NewLine;
            }
            return mensagem;
        }
        //==========================================================================
        public static string ConsistirNome(string x) {
            string mensagem = "";
            // Same check as ConsistirId, with 40 as the argument.
            if (Modelo._Util.Util.ConsistirAlfa(x, 40) != "")
                mensagem = "Nome invalido. " + x + Environment.NewLine;
            return mensagem;
        }
        //==========================================================================
        public static string ConsistirObservacao(string x) {
            string mensagem = "";
            // Observacao goes through ConsistirAlfaBranco instead of ConsistirAlfa, with 240 as
            // the argument.
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 240) != "")
                mensagem = "Observação invalida. " + x + Environment.NewLine;
            return mensagem;
        }
        //==================================================
        public static IList<Modelo.Patrimonio.PatSeguradora> GetTable() {
            // Returns every row ordered by Codigo, or an empty list when the table has no rows.
            IList<Modelo.Patrimonio.PatSeguradora> motivos = new List<Modelo.Patrimonio.PatSeguradora>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try {
                    string commandText = "";
                    commandText += " select  ";
                    commandText += " Codigo,  ";
                    commandText += " Nome,  ";
                    commandText += " Observacao  ";
                    commandText += " from Seguradoras ";
                    commandText += " order by Codigo ";
                    command.CommandText = commandText;
                    using (SqlDataReader rd = command.ExecuteReader()) {
                        while (rd.Read()) {
                            Modelo.Patrimonio.PatSeguradora m = new Modelo.Patrimonio.PatSeguradora();
                            // The code is trimmed and upper-cased, matching the form Incluir
                            // stores, so " abc " in the table comes out as "ABC".
                            m.Id = rd["Codigo"].ToString().Trim().ToUpper();
                            m.Nome = rd["Nome"].ToString();
                            m.Observacao = rd["Observacao"].ToString();
                            motivos.Add(m);
                        }
                    }
                }
                catch (Exception ex) {
                    // Open at the start of the method is outside this try, so only query and read
                    // failures get this message.
                    throw new Exception("PatSeguradoraDAL - Falha na coleta de seguradoras de patrimônio. \n" + ex.Message);
                }
                return motivos;
            }
        }
        //==============================================================================
        public static DataSet GetCombo() {
            // The DataSet is created here and filled by PesquisaDAL.Pesquisar; the query puts Nome
            // before Codigo and sorts by Codigo.
            DataSet temp = new DataSet();
            PesquisaDAL.Pesquisar(" select    Nome as Nome,    Codigo as Codigo  from Seguradoras  order by Codigo ", temp, null);
            return temp;
        }
    }
}
