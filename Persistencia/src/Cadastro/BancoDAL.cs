/*
 * Maintains the Bancos table (Codigo, Nome) for Banco objects and reports changes to it from the
 * Logg table. Every public method takes an optional connection string and falls back to
 * RegraNegocio.Conexao when it is null or empty. Incluir, Alterar and Excluir each have two
 * overloads. The string overload validates, checks existence, asks PermissaoDAL.PodeOperar for the
 * matching INCL, ALTE or EXCL right, opens a connection and then calls the SqlCommand overload,
 * which only issues the SQL. Atualizar reuses those SqlCommand overloads inside one transaction to
 * make the table match a supplied list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Modelo._Util;
using Persistencia._Util;

namespace Persistencia.Cadastro
{
    public class BancoDAL
    {
        /// <summary>
        /// Fills banco from the row whose Codigo matches banco.Codigo and returns whether it
        /// exists; on false, banco keeps its prior values. Unlike Listar, the values are not
        /// trimmed.
        /// </summary>
        public static Boolean Ler(Banco banco, String stringConexao = null)
        {
            // Every public method applies the same fallback: a null or empty string selects the
            // default connection.
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            bool existe = true;

            using (SqlConnection con = new SqlConnection(stringConexao))
            {
                con.Open();
                SqlCommand cmd = con.CreateCommand();
                cmd.Connection = con;

                try
                {
                    string strCmd;
                    strCmd = "";
                    strCmd += " select top 1 ";
                    strCmd += " Codigo, ";
                    strCmd += " Nome ";
                    strCmd += " from Bancos ";
                    strCmd += " where Codigo = @Codigo ";
                    cmd.CommandText = strCmd;
                    cmd.Parameters.Add(new SqlParameter("@Codigo", banco.Codigo));

                    Boolean temRegistro = false;

                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            temRegistro = true;
                            banco.Codigo = dr["Codigo"].ToString();
                            banco.Nome = dr["Nome"].ToString();
                        }
                    }
                    
                    if (!temRegistro)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("BancoDAL - Falha na leitura de banco. \n" + ex.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Returns true when count(*) for the code is nonzero. Incluir, Alterar and Excluir use it
        /// as their guard, on the same connection string they write to.
        /// </summary>
        public static bool Existe(string codigo, string stringConexao = null)
        {
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            bool existe = true;
            using (SqlConnection con = new SqlConnection(stringConexao))
            {
                con.Open();
                SqlCommand cmd = con.CreateCommand();
                cmd.Connection = con;

                try
                {
                    cmd.CommandText = "select count(*) from Bancos where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    int numItens = (int)cmd.ExecuteScalar();

                    if (numItens == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("BancoDAL - Falha na leitura rápida de banco. \n" + ex.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Returns all banks with Codigo and Nome trimmed, in whatever order the server yields,
        /// since the query has no order by. A NULL column arrives as DBNull, whose ToString is
        /// empty, so such fields end up as empty strings.
        /// </summary>
        public static List<Banco> Listar(ParametrosPesquisaBanco parametros = null, string stringConexao = null)
        {
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            try
            {
                var retorno = new List<Banco>();

                string strCmd = "";
                strCmd += "select Codigo, Nome ";
                strCmd += "from Bancos ";
                {

                    using (var con = new SqlConnection(stringConexao))
                    {
                        using (var comm = con.CreateCommand())
                        {
                            comm.CommandText = strCmd;
                            con.Open();
                            using (var dr = comm.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var item = new Banco();
                                    item.Codigo = dr["Codigo"]?.ToString().Trim() ?? "";
                                    item.Nome = dr["Nome"]?.ToString().Trim() ?? "";
                                    retorno.Add(item);
                                }
                            }
                        }
                    }
                }
                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception("BancoDAL - Falha na lista de bancos. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the banks whose log entries are newer than a checkpoint, one item per code, for
        /// incremental sync. ultimoNumeroAtualizar starts at the input checkpoint and stays there
        /// when nothing new is found, so the caller can store it as the next checkpoint either way.
        /// </summary>
        public static List<Banco> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaUsuario filtros = null, string stringConexao = null)
        {
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            try
            {

                ultimoNumeroAtualizar = ultimoNumeroProcessado;
                var retorno = new List<Banco>();

                string strCmd = "";
                // The inner query takes Logg rows for table 'Banco' whose operation is incl, alte
                // or excl (trimmed, any case) and whose Numero is above the checkpoint. ROW_NUMBER
                // per code in descending Numero, filtered to rn = 1, keeps only the latest entry
                // for each code. The LEFT JOIN keeps codes no longer in Bancos, and Coalesce names
                // them 'EXCLUIDO'. Example: with checkpoint 9 and entries 10 INCL 001, 12 ALTE 001
                // and 15 EXCL 002, the result is 001 at 12 with its current name and 002 at 15 as
                // 'EXCLUIDO', and the output checkpoint is 15.
                strCmd += "select Lg.Numero, Lg.Codigo, Coalesce(Nome,'EXCLUIDO') Nome  ";
                strCmd += " FROM  (SELECT Numero, Tabela, Codigo, Operacao, ";
                strCmd += " ROW_NUMBER() OVER(PARTITION BY Tabela, Codigo ORDER BY Numero DESC) as rn ";
                strCmd += " FROM Logg WHERE Tabela = 'Banco' ";
                strCmd += " and lower(trim(Operacao)) in ('incl', 'alte', 'excl') ";
                strCmd += " and Numero > " + ultimoNumeroProcessado.ToString();
                strCmd += " ) AS Lg LEFT JOIN Bancos ON Lg.Codigo = Bancos.Codigo ";
                strCmd += " WHERE rn = 1 " ;
                strCmd += " ORDER BY Lg.Numero " ;
                {

                    using (var con = new SqlConnection(stringConexao))
                    {
                        using (var comm = con.CreateCommand())
                        {
                            comm.CommandText = strCmd;
                            con.Open();
                            using (var dr = comm.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var item = new Banco();
                                    item.Codigo = dr["Codigo"]?.ToString().Trim() ?? "";
                                    item.Nome = dr["Nome"]?.ToString().Trim() ?? "";
                                    // The checkpoint moves with each row read; the rows come in
                                    // Numero order, so it ends at the highest one.
                                    ultimoNumeroAtualizar = long.Parse(dr["Numero"].ToString());
                                    retorno.Add(item);
                                }
                            }
                        }
                    }
                }
                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception("BancoDAL - Falha na lista de bancos. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Inserts one bank. The checks run in this order, and each throws on failure: field
        /// validation, duplicate code, then the INCL permission on "Tabelas" under
        /// Comum.RegraSeguranca. The insert and the log entry share one try, so a failure in either
        /// is reported as an inclusion failure. Returns an empty string on success.
        /// </summary>
        public static String Incluir(Banco banco, String stringConexao = null)
        {
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            String strRes = Consistir(banco);
            if (strRes != "")
            {
                throw new System.Exception("BancoDAL - Erros detectados.\n" + strRes);
            }

            // Existe is called with stringConexao, so it checks the same connection.
            if (Existe(banco.Codigo, stringConexao))
            {
                throw new Exception("BancoDAL - Já existe o banco.");
            }

            if (!(PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "INCL")))
            {
                throw new Exception("BancoDAL - Operação negada.");
            }

            using (SqlConnection con = new SqlConnection(stringConexao))
            {
                using (SqlCommand command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        Incluir(banco, command);
                        LoggDAL.Incluir("Banco", banco.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("BancoDAL - Falha na inclusão de banco. \n" + ex.Message);
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Issues the insert on a command the caller owns, so it runs on that command's connection
        /// and transaction; Atualizar relies on this. Parameters are cleared first because the same
        /// command is reused across rows. No validation or logging happens here.
        /// </summary>
        public static String Incluir(Banco banco, SqlCommand command)
        {
            try
            {
                string strCmd = "";
                strCmd += " insert into Bancos ( ";
                strCmd += " Codigo, ";
                strCmd += " Nome ";
                strCmd += " ) Values ( ";
                strCmd += " @Codigo, ";
                strCmd += " @Nome ";
                strCmd += " )";
                command.CommandText = strCmd;

                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", banco.Codigo));
                command.Parameters.Add(new SqlParameter("@Nome", banco.Nome));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("BancoDAL - Falha na inclusão interna de banco. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Updates one bank's Nome. It follows the same check order as Incluir but requires an
        /// existing code and the ALTE permission. The returned strRes is empty whenever this point
        /// is reached.
        /// </summary>
        public static String Alterar(Banco banco, String stringConexao = null)
        {
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            String strRes = "";
            strRes += Consistir(banco);
            if (strRes != "")
            {
                throw new System.Exception("BancoDAL - Erros detectados.\n" + strRes);
            }

            if (!Existe(banco.Codigo, stringConexao))
            {
                throw new System.Exception("BancoDAL - Banco não existe.");
            }

            if (!(PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "ALTE")))
            {
                throw new Exception("BancoDAL - Operação negada.");
            }

            using (SqlConnection con = new SqlConnection(stringConexao))
            {
                using (SqlCommand command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        Alterar(banco, command);
                        LoggDAL.Incluir("Banco", banco.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("BancoDAL - Falha na alteração de banco. \n" + ex.Message);
                    }
                    return strRes;
                }
            }
        }

        /// <summary>
        /// Sets Nome for the row matching banco.Codigo on the caller's command; Codigo is the key
        /// and is never changed. Clearing the parameters lets the command be reused between calls.
        /// If no row matches, the update affects nothing and raises no error.
        /// </summary>
        public static String Alterar(Banco banco, SqlCommand command)
        {
            String strRes = "";
            try
            {
                string strCmd = "";
                strCmd += " update Bancos set ";
                strCmd += " Nome = @Nome ";
                strCmd += " where Codigo = @Codigo ";
                command.CommandText = strCmd;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", banco.Codigo));
                command.Parameters.Add(new SqlParameter("@Nome", banco.Nome));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("BancoDAL - Falha na alteração interna de banco. \n" + ex.Message);
            }
            return strRes;
        }

        /// <summary>
        /// Deletes one bank after three checks in order: the code exists,
        /// UtilPersistencia.PodeExcluir reports no blocking reference for this Bancos code, and the
        /// EXCL permission is granted. The Codigo is trimmed only for the failure message.
        /// </summary>
        public static String Excluir(Banco banco, String stringConexao = null)
        {
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            String strRes = "";
            if (!Existe(banco.Codigo, stringConexao))
            {
                throw new System.Exception("BancoDAL - Não existe o banco.");
            }

            if (!UtilPersistencia.PodeExcluir("Bancos", banco.Codigo))
            {
                throw new System.Exception("BancoDAL - Não pode ser excluído - Há referência em outra tabela. ");
            }

            if (!(PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "EXCL")))
            {
                throw new Exception("BancoDAL - Operação negada.");
            }

            using (SqlConnection con = new SqlConnection(stringConexao))
            {
                using (SqlCommand command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        Excluir(banco, command);
                        LoggDAL.Incluir("Banco", banco.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("BancoDAL - Falha na exclusão de banco com código "
                            + banco.Codigo.Trim() + "\n" + ex.Message);
                    }
                    return strRes;
                }
            }
        }

        /// <summary>
        /// Deletes by code on the caller's command and transaction, with no existence, reference or
        /// permission check of its own; Atualizar calls it directly this way.
        /// </summary>
        public static String Excluir(Banco banco, SqlCommand command)
        {
            String strRes = "";
            try
            {
                command.CommandText = " delete from Bancos where Codigo = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", banco.Codigo));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("BancoDAL - Falha na exclusão interna de banco com código "
                    + banco.Codigo.Trim() + "\n" + ex.Message);
            }
            return strRes;
        }

        /// <summary>
        /// Makes the Bancos table match the given list in one transaction. Codes present in both
        /// are updated only when Nome differs, new codes are inserted, and stored codes absent from
        /// the list are deleted. Codes and names are compared trimmed and upper-cased, so a change
        /// only in case or surrounding spaces counts as no change. Example: with stored 001 "Alfa"
        /// and 002 "Beta" and a list of 001 "ALFA" and 003 "Gama", 001 is left alone, 003 is
        /// inserted and 002 is deleted.
        /// </summary>
        public static String Atualizar(IList<Banco> bancos, String stringConexao = null)
        {
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            String strRes = "";

            foreach (Banco item in bancos)
            {
                if (Consistir(item) != "")
                {
                    strRes += "BancoDAL - Erros no banco " + item.Codigo;
                }
                // The error check sits inside the loop, so the first invalid item throws at once
                // with only its code in the message.
                if (strRes != "")
                {
                    throw new System.Exception("BancoDAL - Erros detectados na atualização.\n" + strRes);
                }
            }

            // The current rows are read before the transaction opens, using the same
            // connection string.
            IList<Banco> collAtu = GetTable(stringConexao);

            using (SqlConnection con = new SqlConnection(stringConexao))
            {
                con.Open();
                using (SqlTransaction transacao = con.BeginTransaction())
                {
                    using (SqlCommand command = con.CreateCommand())
                    {
                        // Each helper call reuses this command, so every insert, update and delete
                        // joins the same transaction.
                        command.Transaction = transacao;
                        bool achei = false;
                        try
                        {
                            foreach (Banco reg in bancos)
                            {
                                achei = false;
                                bool mexeu = false;

                                // Linear search: each list item scans the stored rows, so the work
                                // grows with the product of both sizes.
                                foreach (Banco regAtu in collAtu)
                                {
                                    if (reg.Codigo.Trim().ToUpper() == regAtu.Codigo.Trim().ToUpper())
                                    {
                                        achei = true;
                                        if (reg.Nome.Trim().ToUpper() != regAtu.Nome.Trim().ToUpper()) mexeu = true;

                                        break;
                                    }
                                }

                                if (achei == true)
                                {
                                    if (mexeu == true)
                                    {
                                        Alterar(reg, command);
                                    }
                                }
                                if (achei == false)
                                {
                                    Incluir(reg, command);
                                }

                            }

                            // The second pass finds stored rows with no counterpart in the new
                            // list, using the same trimmed, case-insensitive match.
                            foreach (Banco reg in collAtu)
                            {
                                achei = false;
                                foreach (Banco regNovo in bancos)
                                {
                                    if (regNovo.Codigo.Trim().ToUpper() == reg.Codigo.Trim().ToUpper())
                                    {
                                        achei = true;
                                        break;
                                    }
                                }
                                if (achei == false)
                                {
                                    Excluir(reg, command);
                                }
                            }
                            // The commit happens only after all inserts, updates and deletes
                            // succeed. If any helper throws, control leaves the using block
                            // uncommitted, and disposing the SqlTransaction rolls it back. A
                            // single log entry with an empty code then records the whole batch as
                            // ALTE, written only after the commit.
                            transacao.Commit();
                            LoggDAL.Incluir("Banco", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("BancoDAL - Falha na atualização de bancos.\n" + ex.Message);
                        }
                        return strRes;
                    }
                }
            }
        }

        /// <summary>
        /// Joins the code and name messages; an empty result means the bank is valid.
        /// </summary>
        public static String Consistir(Banco banco)
        {
            String strRes = "";
            strRes += ConsistirCodigo(banco.Codigo);
            strRes += ConsistirNome(banco.Nome);
            return strRes;
        }

        /// <summary>
        /// Accepts a code that, after trimming, is 1 to 6 characters of digits or uppercase letters
        /// A–Z. For example " 341 " and "B12" pass, while "b12" (lowercase) and "1234567" (seven
        /// characters) fail. A null code throws on Trim instead of producing a message.
        /// </summary>
        public static String ConsistirCodigo(String codigo)
        {
            String strRes = "";
            if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,6}$)"))
            {
                strRes = "Código inválido. " + codigo + Environment.NewLine;
            }
            return strRes;
        }

        public static String ConsistirNome(String x)
        {
            String strRes = "";
            // Any non-empty result from Util.ConsistirAlfa with limit 40 marks the name invalid;
            // its own text is replaced by this message.
            if (Modelo._Util.Util.ConsistirAlfa(x, 40) != "") strRes = "Nome invalido. " + x + Environment.NewLine;
            return strRes;
        }

        /// <summary>
        /// Loads every bank, ordered by Codigo, without trimming. Atualizar compares against this
        /// snapshot and trims both sides itself.
        /// </summary>
        public static IList<Banco> GetTable(String stringConexao = null)
        {
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            IList<Banco> coll = new List<Banco>();

            using (SqlConnection con = new SqlConnection(stringConexao))
            {
                con.Open();
                SqlCommand cmd = con.CreateCommand();
                cmd.Connection = con;

                try
                {
                    String strCmd;
                    strCmd = "";
                    strCmd += " select  ";
                    strCmd += " Codigo,  ";
                    strCmd += " Nome  ";
                    strCmd += " from Bancos ";
                    strCmd += " order by Codigo ";
                    cmd.CommandText = strCmd;


                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Banco reg = new Banco();

                            reg.Codigo = dr["Codigo"].ToString();
                            reg.Nome = dr["Nome"].ToString();
                            coll.Add(reg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("BancoDAL - Falha na coleta de bancos. \n" + ex.Message);
                }
                return coll;
            }
        }

        /// <summary>
        /// Builds display rows for selection controls in which Nome reads as the trimmed name
        /// followed by the code in brackets, while Codigo stays the raw key. For example, Nome
        /// "Banco Alfa" with Codigo "001" shows as "Banco Alfa [001]". The query, the DataSet and
        /// the connection string go to PesquisaDAL.Pesquisar, and the same DataSet is returned.
        /// </summary>
        public static DataSet GetCombo(String stringConexao = null)
        {
            stringConexao = string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao;
            DataSet ds = new DataSet();

            PesquisaDAL.Pesquisar(" select " +
                "   (TRIM(Nome) + " +
                "   ' [' + TRIM(Codigo) + ']') as Nome" +
                " , " +
                "   Codigo as Codigo " +
                " from Bancos" +
                " order by Codigo ", ds, stringConexao);

            return ds;
        }
    }
}
