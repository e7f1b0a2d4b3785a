/*
 * Reads, lists, validates and writes rows of the Especies table in SQL Server, and can move
 * references from one especie code to another across several related tables. The read queries turn
 * the stored codes into display labels in SQL, and the readers copy each column into an Especie as
 * text. Atualizar takes a full list of especies and makes the table match it: it validates the
 * list, loads a snapshot through GetTable, then calls Incluir, Alterar and Excluir inside one
 * transaction. Those three methods, and Existe, take an optional SqlTransaction so that their
 * commands run on that transaction's connection. Each method turns any failure into a new
 * Exception whose message starts with "EspecieDAL" and carries the inner message only.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia._Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Static data-access class for Especies; every method opens its own connection from
    /// RegraNegocio.Conexao, and no state is kept between calls.
    /// </summary>
    public class EspecieDAL
    {
        /// <summary>
        /// Fills the given Especie from its row and returns "" when found, or a "Não existe
        /// espécie" message when not; the caller must set Codigo first, and the same object is
        /// updated in place.
        /// </summary>
        public static string Ler(Especie especie)
        {
            // Stays "" on success; only a missing row sets a message, while database errors are
            // thrown instead.
            string Retorno = "";

            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                Con.Open();
                SqlCommand oCmd = Con.CreateCommand();
                oCmd.Connection = Con;
                try
                {
                    string Sql = "";
                    // "top 1" limits the reader to at most one row, so the loop below fills the
                    // object at most once.
                    Sql += " select top 1 ";
                    Sql += " Codigo, ";
                    Sql += " MeioPagamento, ";
                    // Maps the stored code to a label, so '17' yields 'PIX'. Any code not listed,
                    // and NULL, falls to the else branch and shows 'Outros'.
                    Sql += " case";
                    Sql += "   when MeioPagamento = '01' then 'Dinheiro' ";
                    Sql += "   when MeioPagamento = '02' then 'Cheque' ";
                    Sql += "   when MeioPagamento = '03' then 'C de Crédito' ";
                    Sql += "   when MeioPagamento = '04' then 'C de Débito' ";
                    Sql += "   when MeioPagamento = '05' then 'Crediário' ";
                    Sql += "   when MeioPagamento = '10' then 'V Refeição' ";
                    Sql += "   when MeioPagamento = '12' then 'V Presente' ";
                    Sql += "   when MeioPagamento = '13' then 'V Combustível' ";
                    Sql += "   when MeioPagamento = '15' then 'Boleto' ";
                    Sql += "   when MeioPagamento = '16' then 'Depósito' ";
                    Sql += "   when MeioPagamento = '17' then 'PIX' ";
                    Sql += "   when MeioPagamento = '18' then 'Transferência' ";
                    Sql += "   when MeioPagamento = '19' then 'Fid, CashBack' ";
                    Sql += "   when MeioPagamento = '90' then 'Sem Pagto' ";
                    Sql += "   when MeioPagamento = '99' then 'Outros' ";
                    Sql += "   else 'Outros' ";
                    Sql += " end as MeioPagamentoNome, ";
                    Sql += " Nome, ";
                    Sql += " EndTef, ";
                    Sql += " PermitePrazo, ";
                    Sql += " case";
                    // Only exactly 'S' shows 'Sim'; 'N', any other value and NULL all show 'Não'.
                    // The same rule is used for FlagCaixa and FlagPDV.
                    Sql += "   when PermitePrazo = 'S' then 'Sim'";
                    Sql += " else  'Não' ";
                    Sql += " end as PermitePrazoNome, ";
                    Sql += " FlagCaixa, ";
                    Sql += " case";
                    Sql += "   when FlagCaixa = 'S' then 'Sim'";
                    Sql += " else  'Não' ";
                    Sql += " end as FlagCaixaNome, ";
                    Sql += " FlagPDV,  ";
                    Sql += " case";
                    Sql += "   when FlagPDV = 'S' then 'Sim'";
                    Sql += " else  'Não' ";
                    Sql += " end as FlagPDVNome, ";
                    Sql += " MeioDestino, ";
                    // Same code-to-label table as MeioPagamento, applied to MeioDestino.
                    Sql += " case";
                    Sql += "   when MeioDestino = '01' then 'Dinheiro' ";
                    Sql += "   when MeioDestino = '02' then 'Cheque' ";
                    Sql += "   when MeioDestino = '03' then 'C de Crédito' ";
                    Sql += "   when MeioDestino = '04' then 'C de Débito' ";
                    Sql += "   when MeioDestino = '05' then 'Crediário' ";
                    Sql += "   when MeioDestino = '10' then 'V Refeição' ";
                    Sql += "   when MeioDestino = '12' then 'V Presente' ";
                    Sql += "   when MeioDestino = '13' then 'V Combustível' ";
                    Sql += "   when MeioDestino = '15' then 'Boleto' ";
                    Sql += "   when MeioDestino = '16' then 'Depósito' ";
                    Sql += "   when MeioDestino = '17' then 'PIX' ";
                    Sql += "   when MeioDestino = '18' then 'Transferência' ";
                    Sql += "   when MeioDestino = '19' then 'Fid, CashBack' ";
                    Sql += "   when MeioDestino = '90' then 'Sem Pagto' ";
                    Sql += "   when MeioDestino = '99' then 'Outros' ";
                    Sql += "   else 'Outros' ";
                    Sql += " end as MeioDestinoNome ";
                    Sql += "   from Especies ";
                    Sql += "  where Codigo = @Codigo ";
                    oCmd.CommandText = Sql;
                    // The code is sent as a parameter, so its value never becomes part of the SQL
                    // text.
                    oCmd.Parameters.Add(new SqlParameter("@Codigo", especie.Codigo));

                    bool achou = false;
                    // Reset before the read so that a code that is not found leaves Existe false
                    // even if the object was loaded before. Other fields are not cleared and keep
                    // whatever they held.
                    especie.Existe = false;
                    using (SqlDataReader oDr = oCmd.ExecuteReader())
                    {
                        while (oDr.Read())
                        {
                            achou = true;
                            especie.Existe = true;
                            // Every column is copied with ToString, so a NULL column becomes ""
                            // rather than null.
                            especie.Codigo = oDr["Codigo"].ToString();
                            especie.MeioPagamento = oDr["MeioPagamento"].ToString();
                            especie.MeioPagamentoNome = oDr["MeioPagamentoNome"].ToString();
                            especie.MeioDestino = oDr["MeioDestino"].ToString();
                            especie.MeioDestinoNome = oDr["MeioDestinoNome"].ToString();
                            especie.Nome = oDr["Nome"].ToString();
                            especie.EndTef = oDr["EndTef"].ToString();
                            especie.PermitePrazo = oDr["PermitePrazo"].ToString();
                            especie.PermitePrazoNome = oDr["PermitePrazoNome"].ToString();
                            especie.FlagCaixa = oDr["FlagCaixa"].ToString();
                            especie.FlagCaixaNome = oDr["FlagCaixaNome"].ToString();
                            especie.FlagPDV = oDr["FlagPDV"].ToString();
                            especie.FlagPDVNome = oDr["FlagPDVNome"].ToString();
                        }
                    }

                    if (!achou)
                    {
                        // Codigo is echoed in the message as it was passed in, since no row
                        // overwrote it.
                        Retorno = "Não existe espécie " + especie.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    // Only the inner message is kept; the original exception type and stack trace
                    // are not carried into the new exception.
                    throw new Exception("EspecieDAL - Falha na leitura. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Returns true when at least one Especies row has this code. Pass oTrans to count rows
        /// that the same transaction has written and not yet committed.
        /// </summary>
        public static bool Existe(string codigo, SqlTransaction oTrans = null)
        {
            // Starts as true and becomes false only when the count is zero.
            bool Retorno = true;

            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                Con.Open();
                SqlCommand oCmd = Con.CreateCommand();
                // With a transaction, the command must run on that transaction's connection,
                // because SqlClient rejects a command whose Transaction belongs to another
                // connection. Con is still opened here, but it is left unused in that case.
                oCmd.Connection = oTrans?.Connection ?? Con;
                oCmd.Transaction = oTrans;
                try
                {
                    oCmd.CommandText = "select count(*) from Especies where Codigo = @Codigo ";
                    oCmd.Parameters.Clear();
                    oCmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an int, so the cast matches the scalar type.
                    int i = (int)oCmd.ExecuteScalar();
                    if (i == 0)
                    {
                        Retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("EspecieDAL - Falha em ver se existe de espécie. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Returns the especies that have FlagPdv = 'S', built with the same columns and labels as
        /// Ler. A null argument lists all of them, and a non-null one adds a code filter through
        /// FiltraQuery.
        /// </summary>
        public static List<Especie> Listar(ParametrosPesquisaEspecie parametros = null)
        {
            try
            {
                // An empty list, not null, is returned when no row matches.
                List<Especie> Retorno = new List<Especie>();
                string Sql = "";
                Sql += " select ";
                Sql += " Codigo, ";
                Sql += " MeioPagamento, ";
                Sql += " case";
                Sql += "   when MeioPagamento = '01' then 'Dinheiro' ";
                Sql += "   when MeioPagamento = '02' then 'Cheque' ";
                Sql += "   when MeioPagamento = '03' then 'C de Crédito' ";
                Sql += "   when MeioPagamento = '04' then 'C de Débito' ";
                Sql += "   when MeioPagamento = '05' then 'Crediário' ";
                Sql += "   when MeioPagamento = '10' then 'V Refeição' ";
                Sql += "   when MeioPagamento = '12' then 'V Presente' ";
                Sql += "   when MeioPagamento = '13' then 'V Combustível' ";
                Sql += "   when MeioPagamento = '15' then 'Boleto' ";
                Sql += "   when MeioPagamento = '16' then 'Depósito' ";
                Sql += "   when MeioPagamento = '17' then 'PIX' ";
                Sql += "   when MeioPagamento = '18' then 'Transferência' ";
                Sql += "   when MeioPagamento = '19' then 'Fid, CashBack' ";
                Sql += "   when MeioPagamento = '90' then 'Sem Pagto' ";
                Sql += "   when MeioPagamento = '99' then 'Outros' ";
                Sql += "   else 'Outros' ";
                Sql += " end as MeioPagamentoNome, ";
                Sql += " Nome, ";
                Sql += " EndTef, ";
                Sql += " PermitePrazo, ";
                Sql += " case";
                Sql += "   when PermitePrazo = 'S' then 'Sim'";
                Sql += " else  'Não' ";
                Sql += " end as PermitePrazoNome, ";
                Sql += " FlagCaixa, ";
                Sql += " case";
                Sql += "   when FlagCaixa = 'S' then 'Sim'";
                Sql += " else  'Não' ";
                Sql += " end as FlagCaixaNome, ";
                Sql += " FlagPDV,  ";
                Sql += " case";
                Sql += "   when FlagPDV = 'S' then 'Sim'";
                Sql += " else  'Não' ";
                Sql += " end as FlagPDVNome, ";
                Sql += " MeioDestino, ";
                Sql += " case";
                Sql += "   when MeioDestino = '01' then 'Dinheiro' ";
                Sql += "   when MeioDestino = '02' then 'Cheque' ";
                Sql += "   when MeioDestino = '03' then 'C de Crédito' ";
                Sql += "   when MeioDestino = '04' then 'C de Débito' ";
                Sql += "   when MeioDestino = '05' then 'Crediário' ";
                Sql += "   when MeioDestino = '10' then 'V Refeição' ";
                Sql += "   when MeioDestino = '12' then 'V Presente' ";
                Sql += "   when MeioDestino = '13' then 'V Combustível' ";
                Sql += "   when MeioDestino = '15' then 'Boleto' ";
                Sql += "   when MeioDestino = '16' then 'Depósito' ";
                Sql += "   when MeioDestino = '17' then 'PIX' ";
                Sql += "   when MeioDestino = '18' then 'Transferência' ";
                Sql += "   when MeioDestino = '19' then 'Fid, CashBack' ";
                Sql += "   when MeioDestino = '90' then 'Sem Pagto' ";
                Sql += "   when MeioDestino = '99' then 'Outros' ";
                Sql += "   else 'Outros' ";
                Sql += " end as MeioDestinoNome ";
                Sql += "   from Especies ";
                // This WHERE is always present, so FiltraQuery can add its conditions with "and".
                Sql += " where FlagPdv = 'S' ";

                using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = con.CreateCommand())
                    {
                        command.CommandText = Sql;
                        // Filters are added to the command text and parameters before the
                        // connection opens, so the query runs with them already in place.
                        FiltraQuery(command, parametros);
                        con.Open();
                        using (SqlDataReader oDr = command.ExecuteReader())
                        {
                            while (oDr.Read())
                            {
                                // A new object is made for each row, so the items in the list
                                // never share state.
                                Especie especie = new Especie();
                                especie.Codigo = oDr["Codigo"].ToString();
                                especie.MeioPagamento = oDr["MeioPagamento"].ToString();
                                especie.MeioPagamentoNome = oDr["MeioPagamentoNome"].ToString();
                                especie.MeioDestino = oDr["MeioDestino"].ToString();
                                especie.MeioDestinoNome = oDr["MeioDestinoNome"].ToString();
                                especie.Nome = oDr["Nome"].ToString();
                                especie.EndTef = oDr["EndTef"].ToString();
                                especie.PermitePrazo = oDr["PermitePrazo"].ToString();
                                especie.PermitePrazoNome = oDr["PermitePrazoNome"].ToString();
                                especie.FlagCaixa = oDr["FlagCaixa"].ToString();
                                especie.FlagCaixaNome = oDr["FlagCaixaNome"].ToString();
                                especie.FlagPDV = oDr["FlagPDV"].ToString();
                                especie.FlagPDVNome = oDr["FlagPDVNome"].ToString();
                                Retorno.Add(especie);
                            }
                        }
                    }
                }
                return Retorno;
            }
            catch (Exception ex)
            {
                throw new Exception("EspecieDAL - Falha na lista de especies. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Adds the search conditions to the command and returns the same command. A null
        /// parametros leaves the command unchanged.
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaEspecie parametros)
        {
            if (parametros == null)
                return command;

            // Filtros.
            UtilPersistencia.FiltraQuery("Especies.Codigo", parametros.Codigo, command, "and", "");

            // The command is returned so the call can be chained; the changes are made to the
            // object that was passed in.
            return command;
        }

        /// <summary>
        /// Makes the Especies table match the given list exactly. Items are matched to existing
        /// rows by code, ignoring case and surrounding spaces: matched items that differ are
        /// updated, unmatched items are inserted, and rows absent from the list are deleted. All of
        /// this runs in one transaction, and the method returns "" on success.
        /// </summary>
        public static string Atualizar(IList<Especie> especies)
        {
            string Retorno = "";
            foreach (Especie item in especies)
            {
                // Validation happens before any write. The throw sits inside the loop, so the
                // first invalid item stops the whole call and nothing is written.
                if (Consistir(item) != "")
                {
                    Retorno += "EspecieDAL - Erros na espécie " + item.Codigo;
                }
                if (Retorno != "")
                {
                    throw new Exception("EspecieDAL - Erros detectados na atualização.\n" + Retorno);
                }
            }

            // The snapshot is read outside the transaction and before it starts. It holds complete
            // Especie objects, because GetTable calls Ler for each code.
            List<Especie> cadAnt = GetTable();

            using (SqlConnection oCon = new SqlConnection(RegraNegocio.Conexao))
            {
                oCon.Open();
                using (SqlTransaction oTrans = oCon.BeginTransaction())
                {
                    using (SqlCommand oCmd = oCon.CreateCommand())
                    {
                        oCmd.Transaction = oTrans;
                        bool achou = false;

                        try
                        {
                            foreach (Especie item in especies)
                            {
                                // Reset for each item, so a match found for the previous item does
                                // not carry over.
                                achou = false;
                                bool alterou = false;
                                foreach (Especie eant in cadAnt)
                                {
                                    // Codes are compared trimmed and in upper case, so "din " in
                                    // the list matches "DIN" in the table.
                                    if (item.Codigo.Trim().ToUpper() == eant.Codigo.Trim().ToUpper())
                                    {
                                        achou = true;
                                        // Only Nome, MeioPagamento, MeioDestino, FlagPDV and
                                        // FlagCaixa are compared, each ignoring case and
                                        // surrounding spaces, to decide whether Alterar is called.
                                        if (item.Nome.Trim().ToUpper() != eant.Nome.Trim().ToUpper())
                                            alterou = true;
                                        if (item.MeioPagamento.Trim().ToUpper() != eant.MeioPagamento.Trim().ToUpper())
                                            alterou = true;
                                        if (item.MeioDestino.Trim().ToUpper() != eant.MeioDestino.Trim().ToUpper())
                                            alterou = true;
                                        if (item.FlagPDV.Trim().ToUpper() != eant.FlagPDV.Trim().ToUpper())
                                            alterou = true;
                                        if (item.FlagCaixa.Trim().ToUpper() != eant.FlagCaixa.Trim().ToUpper())
                                            alterou = true;
                                        // Stops at the first snapshot row with the same code, so
                                        // later duplicates are never compared.
                                        break;
                                    }
                                }

                                if (achou)
                                {
                                    if (alterou)
                                    {
                                        // Passing oTrans makes Alterar's existence check and
                                        // update run inside this transaction.
                                        Alterar(item, oTrans);
                                    }
                                }

                                if (!achou)
                                {
                                    // Incluir runs Consistir again and checks Existe inside the
                                    // transaction, so the same code listed twice fails on the
                                    // second insert and the whole update rolls back.
                                    Incluir(item, oTrans);
                                }
                            }

                            // Second pass: a row in the snapshot whose code appears nowhere in the
                            // list is deleted. Example: with the table holding DIN and CHQ and the
                            // list holding DIN and PIX, PIX is inserted above and CHQ is deleted
                            // here.
                            foreach (Especie item in cadAnt)
                            {
                                achou = false;
                                foreach (Especie esp in especies)
                                {
                                    if (esp.Codigo.Trim().ToUpper() == item.Codigo.Trim().ToUpper())
                                    {
                                        achou = true;
                                        break;
                                    }
                                }
                                if (!achou)
                                {
                                    Excluir(item, oTrans);
                                }
                            }
                            // If any step throws before this line, the transaction is disposed
                            // without a commit and its changes are rolled back.
                            oTrans.Commit();
                            // One summary log entry with an empty key is written after the commit,
                            // in addition to the entries Incluir, Alterar and Excluir write for
                            // each item.
                            LoggDAL.Incluir("Especie", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("EspecieDAL - Falha na atualização de especies.\n" + ex.Message);
                        }
                        return Retorno;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one especie after it passes Consistir and is confirmed not to exist. It throws
        /// on either failure and returns "" on success.
        /// </summary>
        public static string Incluir(Especie especie, SqlTransaction oTrans = null)
        {
            string Retorno = Consistir(especie);
            if (!Retorno.Equals(""))
            {
                // The validation messages are not included here; call Consistir directly to see
                // which fields failed.
                throw new Exception("EspecieDAL - Erros detectados.");
            }

            // Checked on the same transaction, so a code inserted earlier in the same transaction
            // counts as existing.
            if (Existe(especie.Codigo, oTrans))
            {
                throw new Exception("EspecieDAL - Já existe a espécie a incluir.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = con.CreateCommand())
                {
                    try
                    {
                        con.Open();
                        // The local connection is opened either way, but the insert uses the
                        // transaction's connection whenever oTrans is given.
                        cmd.Connection = oTrans?.Connection ?? con;
                        cmd.Transaction = oTrans;
                        cmd.CommandText = " insert into Especies ( \r\n" +
                                          "     Codigo, \r\n" +
                                          "     MeioPagamento, \r\n" +
                                          "     MeioDestino,\r\n" +
                                          "     Nome,\r\n" +
                                          "     EndTEF, \r\n" +
                                          "     PermitePrazo, \r\n" +
                                          "     FlagCaixa, \r\n" +
                                          "     FlagPDV, \r\n" +
                                          "     FlagPagamento,  \r\n" +
                                          "     FlagRecebimento\r\n" +
                                          ") values (\r\n" +
                                          "     @Codigo, \r\n" +
                                          "     @MeioPagamento,\r\n" +
                                          "     @MeioDestino,\r\n" +
                                          "     @Nome, \r\n" +
                                          "     @EndTEF, \r\n" +
                                          "     @PermitePrazo, \r\n" +
                                          "     @FlagCaixa, \r\n" +
                                          "     @FlagPDV, \r\n" +
                                          "     @FlagPagamento, \r\n" +
                                          "     @FlagRecebimento\r\n" +
                                          ")";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Codigo", especie.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@MeioPagamento", especie.MeioPagamento));
                        cmd.Parameters.Add(new SqlParameter("@MeioDestino", especie.MeioDestino));
                        cmd.Parameters.Add(new SqlParameter("@Nome", especie.Nome));
                        cmd.Parameters.Add(new SqlParameter("@EndTEF", especie.EndTef));
                        cmd.Parameters.Add(new SqlParameter("@PermitePrazo", especie.PermitePrazo));
                        cmd.Parameters.Add(new SqlParameter("@FlagCaixa", especie.FlagCaixa));
                        cmd.Parameters.Add(new SqlParameter("@FlagPDV", especie.FlagPDV));
                        // FlagPagamento and FlagRecebimento are not fields of the Especie here;
                        // every new row gets "S" in both.
                        cmd.Parameters.Add(new SqlParameter("@FlagPagamento", "S"));
                        cmd.Parameters.Add(new SqlParameter("@FlagRecebimento", "S"));
                        cmd.ExecuteNonQuery();
                        // The log entry is written after the insert and before any commit, so a
                        // transaction that later rolls back can still leave this entry.
                        LoggDAL.Incluir("Especie", especie.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("EspecieDAL - Falha na inclusão de espécie. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Updates an existing especie by Codigo after Consistir passes and Existe confirms the
        /// row. The code itself is never changed; use the string overload to move references to
        /// another code.
        /// </summary>
        public static string Alterar(Especie especie, SqlTransaction oTrans = null)
        {
            string Retorno = Consistir(especie);
            if (!Retorno.Equals(""))
            {
                throw new Exception("EspecieDAL - Erros detectados.");
            }

            // The existence check uses the same transaction as the update, so a row that this
            // transaction inserted is found.
            if (!Existe(especie.Codigo, oTrans))
            {
                throw new Exception("EspecieDAL - Não existe a espécie a alterar.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                using (SqlCommand cmd = con.CreateCommand())
                {
                    try
                    {
                        // Sets seven columns. FlagPagamento and FlagRecebimento are left as they
                        // are in the table.
                        cmd.CommandText = "update Especies  set \r\n" +
                                          "   MeioPagamento = @MeioPagamento,\r\n" +
                                          "   MeioDestino = @MeioDestino,\r\n" +
                                          "   Nome = @Nome,\r\n" +
                                          "   EndTEF = @EndTEF, \r\n" +
                                          "   PermitePrazo = @PermitePrazo,\r\n" +
                                          "   FlagCaixa = @FlagCaixa, \r\n" +
                                          "   FlagPDV = @FlagPDV \r\n" +
                                          "where Codigo = @Codigo ";
                        // The connection is chosen after the command text is set but before
                        // execution; with oTrans, the update runs on the transaction's connection.
                        cmd.Connection = oTrans?.Connection ?? con;
                        cmd.Transaction = oTrans;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Codigo", especie.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@MeioPagamento", especie.MeioPagamento));
                        cmd.Parameters.Add(new SqlParameter("@MeioDestino", especie.MeioDestino));
                        cmd.Parameters.Add(new SqlParameter("@Nome", especie.Nome));
                        cmd.Parameters.Add(new SqlParameter("@EndTEF", especie.EndTef));
                        cmd.Parameters.Add(new SqlParameter("@PermitePrazo", especie.PermitePrazo));
                        cmd.Parameters.Add(new SqlParameter("@FlagCaixa", especie.FlagCaixa));
                        cmd.Parameters.Add(new SqlParameter("@FlagPDV", especie.FlagPDV));
                        cmd.Parameters.Add(new SqlParameter("@FlagPagamento", "S"));
                        cmd.Parameters.Add(new SqlParameter("@FlagRecebimento", "S"));
                        cmd.ExecuteNonQuery();
                        // Logged with "ALTE", the same action code Atualizar uses for its summary
                        // entry.
                        LoggDAL.Incluir("Especie", especie.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("EspecieDAL - Falha na alteração de espécie. \n" + ex.Message);
                    }
                    // At this point Retorno is the empty result of Consistir.
                    return Retorno;
                }
            }
        }

        /// <summary>
        /// Repoints every reference from code antiga to code nova in CaixaLancamentos, CPGParcelas,
        /// PedidosParcelas and Contas, and deletes antiga from Especies when excluir is true. All
        /// of it commits as one transaction. nova must already exist.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            // Checked without a transaction and before the transaction below begins.
            if (!Existe(nova))
            {
                throw new Exception("EspecieLDAL - Nova espécie inválida");
            }

            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand oCmd = Con.CreateCommand())
                {
                    Con.Open();
                    oCmd.Connection = Con;
                    // This transaction is local to the method; it is committed at the end and is
                    // not shared with Incluir, Alterar or Excluir.
                    SqlTransaction oTrans = Con.BeginTransaction();
                    oCmd.Transaction = oTrans;
                    try
                    {
                        oCmd.CommandText = "update CaixaLancamentos set Especie = @Nova where Especie = @Antiga ";
                        oCmd.Parameters.Clear();
                        // The new code is stored trimmed and in upper case, while the old code is
                        // only trimmed before matching. Example: antiga " chq " and nova "din "
                        // set 'DIN' on rows whose Especie matches 'chq'.
                        oCmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        oCmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        // All statements run in one transaction, so if a later table fails, none
                        // of the tables keep the new code.
                        oCmd.ExecuteNonQuery();
                        oCmd.CommandText = "update CPGParcelas set Especie = @Nova where Especie = @Antiga ";
                        oCmd.Parameters.Clear();
                        oCmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        oCmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        oCmd.ExecuteNonQuery();
                        oCmd.CommandText = "update PedidosParcelas set Especie = @Nova where Especie = @Antiga ";
                        oCmd.Parameters.Clear();
                        oCmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        oCmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        oCmd.ExecuteNonQuery();
                        oCmd.CommandText = "update Contas set Especie = @Nova where Especie = @Antiga ";
                        oCmd.Parameters.Clear();
                        oCmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        oCmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        oCmd.ExecuteNonQuery();
                        if (excluir)
                        {
                            // Runs only after all four tables have been repointed, so no reference
                            // is left pointing at the deleted code inside this transaction.
                            oCmd.CommandText = "delete from Especies where Codigo = @Antiga ";
                            oCmd.Parameters.Clear();
                            oCmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            oCmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            oCmd.ExecuteNonQuery();
                        }
                        // Nothing becomes visible to other connections until this commit.
                        oTrans.Commit();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("EspecieDAL - Falha na alteração global de Especie. \n" + ex.Message);
                    }
                    // Returns "" on success; failures are thrown.
                    return "";
                }
            }
        }

        /// <summary>
        /// Deletes one especie by code after checking that it exists, and logs "EXCL". Rows in
        /// other tables that hold this code are not changed here.
        /// </summary>
        public static string Excluir(Especie especie, SqlTransaction oTrans = null)
        {
            string Retorno = "";

            // With oTrans, the check sees this transaction's own earlier writes.
            if (!Existe(especie.Codigo, oTrans))
            {
                throw new Exception("EspecieDAL - Não existe a espécie a excluir.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    try
                    {
                        // Follows the same rule as Incluir: the transaction's connection takes
                        // priority over the one opened locally.
                        cmd.Connection = oTrans?.Connection ?? cn;
                        cmd.Transaction = oTrans;
                        cmd.CommandText = " delete from Especies where Codigo = @Codigo ";
                        cmd.Parameters.Add(new SqlParameter("@Codigo", especie.Codigo));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("Especie", especie.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("EspecieDAL - Falha na exclusão de espécie. \n" + ex.Message);
                    }
                    return Retorno;
                }
            }
        }

        /// <summary>
        /// Runs every field check and joins their messages. Each failing check adds one line ending
        /// in a newline, so "" means the especie is valid. Example: a bad Nome and a bad FlagPDV
        /// give two lines.
        /// </summary>
        public static string Consistir(Especie especie)
        {
            string Retorno = "";
            Retorno += ConsistirCodigo(especie.Codigo);
            Retorno += ConsistirMeioPagamento(especie.MeioPagamento);
            Retorno += ConsistirMeioDestino(especie.MeioDestino);
            Retorno += ConsistirNome(especie.Nome);
            Retorno += ConsistirEndTEF(especie.EndTef);
            Retorno += ConsistirPermitePrazo(especie.PermitePrazo);
            Retorno += ConsistirFlagCaixa(especie.FlagCaixa);
            Retorno += ConsistirFlagPDV(especie.FlagPDV);
            return Retorno;
        }

        /// <summary>
        /// Codigo is cleaned with LimparCaracteres and then checked with 16 as the length argument.
        /// Only the local copy is cleaned; the Especie's Codigo keeps its original value.
        /// </summary>
        public static string ConsistirCodigo(string x)
        {
            string Retorno = "";
            x = Util.LimparCaracteres(x);
            if (Util.ConsistirAlfa(x, 16) != "")
            {
                // The message shows the cleaned value, which can differ from what the user typed.
                Retorno = "Id inválido. " + x + Environment.NewLine;
            }
            return Retorno;
        }

        /// <summary>
        /// Nome is checked with 40 as the limit and, unlike Codigo, without cleaning first.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string Retorno = "";
            if (Util.ConsistirAlfa(x, 40) != "")
                Retorno = "Nome inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// The value must fall within the range given by Especie.Meios.
        /// </summary>
        public static string ConsistirMeioPagamento(string x)
        {
            string Retorno = "";
            if (Util.ConsistirFaixa(x, Especie.Meios) != "")
                Retorno = "Meio de Pagamento inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// Uses the same Especie.Meios range as MeioPagamento, so both fields accept the same
        /// codes.
        /// </summary>
        public static string ConsistirMeioDestino(string x)
        {
            string Retorno = "";
            if (Util.ConsistirFaixa(x, Especie.Meios) != "")
                Retorno = "Meio de destino inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// Cleaned first, then checked with ConsistirAlfaBranco and a limit of 20; the check is
        /// different from the one used for Codigo and Nome.
        /// </summary>
        public static string ConsistirEndTEF(string x)
        {
            string Retorno = "";
            x = Util.LimparCaracteres(x);
            if (Util.ConsistirAlfaBranco(x, 20) != "")
                Retorno = "Endereço TEF inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// The range string "S|N" is shared by this check and the two flag checks below.
        /// </summary>
        public static string ConsistirPermitePrazo(string x)
        {
            string Retorno = "";
            if (Util.ConsistirFaixa(x, "S|N") != "")
                Retorno = " Permite prazo inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirFlagCaixa(string x)
        {
            string Retorno = "";
            if (Util.ConsistirFaixa(x, "S|N") != "")
                Retorno = " Flag caixa inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirFlagPDV(string x)
        {
            string Retorno = "";
            if (Util.ConsistirFaixa(x, "S|N") != "")
                Retorno = " Flag PDV inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// Builds a DataSet for a picker: each row's Nome column reads "name [code]" with both
        /// parts trimmed, and Codigo holds the raw code. Rows are ordered by Codigo.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            // The SQL function trim requires SQL Server 2017 or later.
            PesquisaDAL.Pesquisar(" select " +
                                  "   (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, " +
                                  "   Codigo as Codigo " +
                                  " from Especies " +
                                  " order by Codigo ", ds, null);
            return ds;
        }

        /// <summary>
        /// Returns SELECT text with no WHERE clause. Its columns are renamed for display: Tipo for
        /// the payment label, and PermitePrazo, Caixa and PDV as 'Sim'/'Não'. It has no MeioDestino
        /// or EndTef column.
        /// </summary>
        public static string GetQuery()
        {
            return " select " +
                    " Codigo, " +
                    " case " +
                    "   when MeioPagamento = '01' then 'Dinheiro' " +
                    "   when MeioPagamento = '02' then 'Cheque' " +
                    "   when MeioPagamento = '03' then 'C de Crédito' " +
                    "   when MeioPagamento = '04' then 'C de Débito' " +
                    "   when MeioPagamento = '05' then 'Crediário' " +
                    "   when MeioPagamento = '10' then 'V Refeição' " +
                    "   when MeioPagamento = '12' then 'V Presente' " +
                    "   when MeioPagamento = '13' then 'V Combustível' " +
                    "   when MeioPagamento = '15' then 'Boleto' " +
                    "   when MeioPagamento = '16' then 'Depósito' " +
                    "   when MeioPagamento = '17' then 'PIX' " +
                    "   when MeioPagamento = '18' then 'Transferência' " +
                    "   when MeioPagamento = '19' then 'Fid, CashBack' " +
                    "   when MeioPagamento = '90' then 'Sem Pagto' " +
                    "   when MeioPagamento = '99' then 'Outros' " +
                    "   else 'Outros' " +
                    " end as Tipo, " +
                    " Nome, " +
                    " case" +
                    "   when PermitePrazo = 'S' then 'Sim'" +
                    " else  'Não' " +
                    " end as PermitePrazo, " +
                    " case" +
                    "   when FlagCaixa = 'S' then 'Sim'" +
                    " else  'Não' " +
                    " end as Caixa, " +
                    " case" +
                    "   when FlagPDV = 'S' then 'Sim'" +
                    " else  'Não' " +
                    " end as PDV " +
                    "   from Especies ";
        }

        /// <summary>
        /// Returns every especie with all fields filled. It reads the codes first and then calls
        /// Ler once per code, so N rows take N + 1 queries.
        /// </summary>
        public static List<Especie> GetTable()
        {
            List<Especie> Retorno = new List<Especie>();

            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                Con.Open();
                SqlCommand oCmd = Con.CreateCommand();
                oCmd.Connection = Con;
                try
                {
                    // No WHERE and no ORDER BY, so all rows are returned in whatever order the
                    // server gives.
                    oCmd.CommandText = "select codigo from Especies ";
                    using (SqlDataReader oDr = oCmd.ExecuteReader())
                    {
                        while (oDr.Read())
                        {
                            Especie espe = new Especie();
                            espe.Codigo = oDr["Codigo"].ToString();
                            // Ler opens its own connection while this reader is still open on Con,
                            // and its status string is ignored because each code comes from an
                            // existing row.
                            Ler(espe);
                            Retorno.Add(espe);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("EspecieDAL - Falha na busca de coleção de espécies. \n" + ex.Message);
                }
            }
            return Retorno;
        }

        /// <summary>
        /// Returns the code of one especie whose MeioPagamento equals meio, or "" when none does.
        /// </summary>
        public static string BuscaEspeciePorMeio(string meio)
        {
            string Retorno = "";

            using (SqlConnection Con = new SqlConnection(RegraNegocio.Conexao))
            {
                Con.Open();
                SqlCommand oCmd = Con.CreateCommand();
                oCmd.Connection = Con;
                try
                {
                    // "top 1" without ORDER BY means that, when several especies share the same
                    // meio, the query does not fix which code comes back.
                    oCmd.CommandText = "select top 1 codigo from Especies where MeioPagamento = @meio";
                    oCmd.Parameters.Clear();
                    oCmd.Parameters.Add(new SqlParameter("@meio", meio));
                    using (SqlDataReader oDr = oCmd.ExecuteReader())
                    {
                        while (oDr.Read())
                        {
                            // The loop runs at most once because of "top 1", so Retorno stays ""
                            // when no row is found.
                            Retorno = oDr["Codigo"].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("EspecieDAL - Falha em obter espécie por meio de pagto. \n" + ex.Message);
                }
                return Retorno;
            }
        }
    }
}
