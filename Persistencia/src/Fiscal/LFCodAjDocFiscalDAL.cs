/*
 * Data access for the LFCodAjDocFiscal table, whose rows are a code and a description, all through
 * SqlClient on the connection string in RegraNegocio.Conexao. Ler and Existe look up one code,
 * while Listar and GetTable read the whole table. Incluir, Alterar and Excluir each come in two
 * forms. The public form checks the data, whether the row exists and the user's permission, then
 * opens its own connection, runs the command form and writes a log entry. Atualizar makes the
 * table match a given list in a single transaction, reusing the command forms on a shared
 * SqlCommand. Failures are rethrown as plain Exceptions whose message starts with the class name
 * and ends with the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo.Fiscal;
using System;
using System.Collections.Generic;

namespace Persistencia.Fiscal
{
    public class LFCodAjDocFiscalDAL
    {
        /// <summary>
        /// Loads Descricao into the given object by its Codigo and returns false when no row
        /// matches, leaving the object unchanged. If several rows matched, the last one read would
        /// win. Values are copied untrimmed, unlike Listar. A failure in Open comes before the try,
        /// so it reaches the caller without the wrapping message.
        /// </summary>
        public static bool Ler(LFCodAjDocFiscal lfCodAjDocFiscal)
        {
            bool retorno = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    string comando = "";
                    comando += " select ";
                    comando += " Codigo, ";
                    comando += " Descricao ";
                    comando += " from LFCodAjDocFiscal ";
                    comando += " where Codigo = @Codigo ";
                    command.CommandText = comando;
                    command.Parameters.Add(new SqlParameter("@Codigo", lfCodAjDocFiscal.Codigo));
                    bool encontrou = false;
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            encontrou = true;
                            lfCodAjDocFiscal.Codigo = dataReader["Codigo"].ToString();
                            lfCodAjDocFiscal.Descricao = dataReader["Descricao"].ToString();
                        }
                    }
                    // retorno starts as true, so it only turns false when the reader gave no row
                    // at all.
                    if (!encontrou)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("LFCodAjDocFiscalDAL - Falha na leitura de lfCodAjDocFiscal. \n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Returns true when at least one row has this Codigo. Incluir, Alterar and Excluir call it
        /// before they write; it uses its own connection, so the answer can change before their
        /// write runs.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool retorno = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    command.CommandText = "select count(*) from LFCodAjDocFiscal where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as a SQL int, so the direct cast to int matches what
                    // ExecuteScalar returns.
                    int x = (int)command.ExecuteScalar();
                    if (x == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("LFCodAjDocFiscalDAL - Falha na leitura rápida de lfCodAjDocFiscal. \n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Returns every row with both fields trimmed, in no stated order; GetTable is the ordered,
        /// untrimmed read. An empty table gives an empty list, not null.
        /// </summary>
        public static List<LFCodAjDocFiscal> Listar()
        {
            try
            {
                List<LFCodAjDocFiscal> Lista = new List<LFCodAjDocFiscal>();
                String strSql = "";
                strSql += "select Codigo, Descricao ";
                strSql += "from LFCodAjDocFiscal ";
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = conexao.CreateCommand())
                    {
                        cmd.CommandText = strSql;
                        conexao.Open();
                        using (var dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                LFCodAjDocFiscal e = new LFCodAjDocFiscal();
                                // The null-conditional and the ?? "" fallback make sure the
                                // property is never set to null.
                                e.Codigo = dr["Codigo"]?.ToString().Trim() ?? "";
                                e.Descricao = dr["Descricao"]?.ToString().Trim() ?? "";
                                Lista.Add(e);
                            }
                        }
                    }
                }
                return Lista;
            }
            catch (Exception ex)
            {
                throw new Exception("LFCodAjDocFiscalDAL - Falha na lista de lfCodAjDocFiscal. \n" + ex.Message);
            }
        }

        /// <summary>
        /// The checks run in a fixed order: field format first, then that the code is not already
        /// present, then the INCL permission on "Tabelas". Only after all three pass is a
        /// connection opened. The string returned is always empty, because every failure throws.
        /// </summary>
        public static string Incluir(LFCodAjDocFiscal lfCodAjDocFiscal)
        {
            string retorno = Consistir(lfCodAjDocFiscal);
            if (retorno != "")
            {
                throw new Exception("LFCodAjDocFiscalDAL - Erros detectados.\n" + retorno);
            }
            if (Existe(lfCodAjDocFiscal.Codigo))
            {
                throw new Exception("LFCodAjDocFiscalDAL - Já existe o lfCodAjDocFiscal.");
            }

            if (Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "INCL") == false)
            {
                throw new Exception("LFCodAjDocFiscalDAL - Operação negada.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        Incluir(lfCodAjDocFiscal, command);
                        // The log entry is written only once the insert has succeeded, and it is
                        // keyed by the code just inserted.
                        Cadastro.LoggDAL.Incluir("LFCodAjDocFiscal", lfCodAjDocFiscal.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("LFCodAjDocFiscalDAL - Falha na inclusão de lfCodAjDocFiscal. \n" + ex.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The command form of the insert. The caller owns the connection and any transaction on
        /// the command. It can be called many times on one command, as Atualizar does, because it
        /// clears the parameters before adding its own.
        /// </summary>
        public static string Incluir(LFCodAjDocFiscal lfCodAjDocFiscal, SqlCommand command)
        {
            try
            {
                string comando = "";
                comando += " insert into LFCodAjDocFiscal ( ";
                comando += " Codigo, ";
                comando += " Descricao ";
                comando += " ) Values ( ";
                comando += " @Codigo, ";
                comando += " @Descricao ";
                comando += " )";
                command.CommandText = comando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", lfCodAjDocFiscal.Codigo));
                command.Parameters.Add(new SqlParameter("@Descricao", lfCodAjDocFiscal.Descricao));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("LFCodAjDocFiscalDAL - Falha na inclusão interna de lfCodAjDocFiscal. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Checks the fields, that the code already exists and the ALTE permission, then updates
        /// the row. Only Descricao can change, since Codigo is the key in the WHERE clause. retorno
        /// is still empty when it is returned, because any validation error has already thrown.
        /// </summary>
        public static string Alterar(LFCodAjDocFiscal lfCodAjDocFiscal)
        {
            string retorno = "";
            retorno += Consistir(lfCodAjDocFiscal);
            if (retorno != "")
            {
                throw new Exception("LFCodAjDocFiscalDAL - Erros detectados.\n" + retorno);
            }
            if (!Existe(lfCodAjDocFiscal.Codigo))
            {
                throw new Exception("LFCodAjDocFiscalDAL - LFCodAjDocFiscal não existe.");
            }
            if (Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "ALTE") == false)
            {
                throw new Exception("LFCodAjDocFiscalDAL - Operação negada.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        Alterar(lfCodAjDocFiscal, command);
                        Cadastro.LoggDAL.Incluir("LFCodAjDocFiscal", lfCodAjDocFiscal.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("LFCodAjDocFiscalDAL - Falha na alteração de lfCodAjDocFiscal. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// The command form of the update. If no row has this code, the update changes nothing and
        /// raises no error here; the public Alterar checks for the row first.
        /// </summary>
        public static string Alterar(LFCodAjDocFiscal lfCodAjDocFiscal, SqlCommand command)
        {
            string retorno = "";
            try
            {
                string comando = "";
                comando += " update LFCodAjDocFiscal set ";
                comando += " Descricao = @Descricao ";
                comando += " where Codigo = @Codigo ";
                command.CommandText = comando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", lfCodAjDocFiscal.Codigo));
                command.Parameters.Add(new SqlParameter("@Descricao", lfCodAjDocFiscal.Descricao));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("LFCodAjDocFiscalDAL - Falha na alteração interna de lfCodAjDocFiscal. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Unlike Incluir and Alterar, this does not validate the fields. It needs the row to exist
        /// and no other table to refer to the code, as PodeExcluir reports, and then the EXCL
        /// permission.
        /// </summary>
        public static string Excluir(LFCodAjDocFiscal lfCodAjDocFiscal)
        {
            string retorno = "";
            if (!Existe(lfCodAjDocFiscal.Codigo))
            {
                throw new Exception("LFCodAjDocFiscalDAL - Não existe o lfCodAjDocFiscal.");
            }
            if (Persistencia._Util.UtilPersistencia.PodeExcluir("LFCodAjDocFiscal", lfCodAjDocFiscal.Codigo, null) == false)
            {
                throw new Exception("LFCodAjDocFiscalDAL - Não pode ser excluído - Há referência em outra tabela. ");
            }
            if (Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "EXCL") == false)
            {
                throw new Exception("LFCodAjDocFiscalDAL - Operação negada.");
            }
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        Excluir(lfCodAjDocFiscal, command);
                        Cadastro.LoggDAL.Incluir("LFCodAjDocFiscal", lfCodAjDocFiscal.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        // Codigo.Trim() is called here, so a null code would throw inside this
                        // handler.
                        throw new Exception("LFCodAjDocFiscalDAL - Falha na exclusão de lfCodAjDocFiscal com código " + lfCodAjDocFiscal.Codigo.Trim() + "\n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// The command form of the delete. It clears the parameters first so the command can be
        /// reused; the caller supplies the connection and the transaction.
        /// </summary>
        public static string Excluir(LFCodAjDocFiscal lfCodAjDocFiscal, SqlCommand command)
        {
            string retorno = "";
            try
            {
                command.CommandText = " delete from LFCodAjDocFiscal where Codigo = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", lfCodAjDocFiscal.Codigo));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("LFCodAjDocFiscalDAL - Falha na exclusão interna de lfCodAjDocFiscal com código " + lfCodAjDocFiscal.Codigo.Trim() + "\n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Makes the table match the given list in one transaction. It updates rows whose
        /// description differs, inserts codes that are new and deletes rows whose code is not in
        /// the list. An empty list therefore deletes every row. Codes are matched after trimming
        /// and changing to upper case.
        /// </summary>
        public static string Atualizar(IList<LFCodAjDocFiscal> lfCodAjDocFiscal)
        {
            string retorno = "";
            foreach (LFCodAjDocFiscal e in lfCodAjDocFiscal)
            {
                // retorno is checked inside the loop, so the first item that fails validation
                // throws at once and later items are not checked.
                if (Consistir(e) != "")
                    retorno += "LFCodAjDocFiscalDAL - Erros no lfCodAjDocFiscal " + e.Codigo;
                if (retorno != "")
                {
                    throw new Exception("LFCodAjDocFiscalDAL - Erros detectados na atualização.\n" + retorno);
                }
            }
            // This snapshot is read on its own connection before the transaction begins. Every
            // comparison below uses it, not the rows as they change.
            IList<LFCodAjDocFiscal> tabelaBanco = GetTable();

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction conTran = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        // Every Incluir, Alterar and Excluir below runs on this command, so all of
                        // them share the transaction.
                        command.Transaction = conTran;
                        bool ehAlteracao;
                        try
                        {
                            foreach (LFCodAjDocFiscal e in lfCodAjDocFiscal)
                            {
                                ehAlteracao = false;
                                bool ehAlterado = false;
                                foreach (LFCodAjDocFiscal eb in tabelaBanco)
                                {
                                    if (e.Codigo.Trim().ToUpper() == eb.Codigo.Trim().ToUpper())
                                    {
                                        ehAlteracao = true;
                                        // Descriptions are compared without case or surrounding
                                        // spaces. For example, "Ajuste" in the list against
                                        // "AJUSTE " in the database counts as unchanged, so no
                                        // update runs.
                                        if (e.Descricao.Trim().ToUpper() != eb.Descricao.Trim().ToUpper())
                                            ehAlterado = true;
                                        break;
                                    }
                                }
                                if (ehAlteracao)
                                {
                                    if (ehAlterado)
                                    {
                                        Alterar(e, command);
                                    }
                                    
                                }
                                if (!ehAlteracao)
                                {
                                    Incluir(e, command);
                                }
                            }
                            // Second pass: any row in the snapshot whose code is not in the list
                            // is deleted.
                            foreach (LFCodAjDocFiscal e in tabelaBanco)
                            {
                                ehAlteracao = false;
                                foreach (LFCodAjDocFiscal ea in lfCodAjDocFiscal)
                                {
                                    if (ea.Codigo.Trim().ToUpper() == e.Codigo.Trim().ToUpper())
                                    {
                                        ehAlteracao = true;
                                        break;
                                    }
                                }
                                if (!ehAlteracao)
                                {
                                    Excluir(e, command);
                                }
                            }
                            // If anything above throws, Commit is never reached, and disposing the
                            // uncommitted SqlTransaction rolls back every change made in this
                            // call.
                            conTran.Commit();
                            // A single log entry with an empty code covers the whole batch. It is
                            // written after the commit, so a failure in logging does not undo the
                            // committed changes.
                            Cadastro.LoggDAL.Incluir("LFCodAjDocFiscal", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("LFCodAjDocFiscalDAL - Falha na atualização de lfCodAjDocFiscal.\n" + ex.Message);
                        }
                        return retorno;
                    }
                }
            }
        }

        /// <summary>
        /// Joins the code and description messages. An empty result means the object is valid, and
        /// callers test for "" to decide.
        /// </summary>
        public static string Consistir(LFCodAjDocFiscal lfCodAjDocFiscal)
        {
            string retorno = "";
            retorno += ConsistirCodigo(lfCodAjDocFiscal.Codigo);
            retorno += ConsistirDescricao(lfCodAjDocFiscal.Descricao);
            return retorno;
        }

    /// <summary>
    /// The trimmed code must be exactly ten characters: two upper-case letters or digits, then
    /// eight digits. For example, "SP10000001" passes and "sp10000001" fails, because lower case is
    /// not in the class. Trim is called on the argument, so it must not be null.
    /// </summary>
    public static string ConsistirCodigo(string codigo)
    {
        string retorno = "";
        if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), "^[0-9A-Z]{2}[0-9]{8}$"))
        {
            // The message shows the untrimmed code and ends with a newline, so messages from
            // several checks stack line by line.
            retorno = "Código inválido. " + codigo + Environment.NewLine;
        }
        return retorno;
    }
            
    /// <summary>
    /// The description is passed to Util.ConsistirAlfa with a limit argument of 180. Any non-empty
    /// answer is turned into this file's own message, and the helper's own text is dropped.
    /// </summary>
    public static string ConsistirDescricao(string descricao)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirAlfa(descricao, 180) != "")
                retorno = "Descricao invalido. " + descricao + Environment.NewLine;
            return retorno;
        }
        
    /// <summary>
    /// Reads all rows ordered by Codigo with the values untrimmed. Atualizar uses it as its
    /// snapshot and does its own trimming when it compares.
    /// </summary>
    public static IList<LFCodAjDocFiscal> GetTable()
    {
        IList<LFCodAjDocFiscal> lista = new List<LFCodAjDocFiscal>();
        using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
        {
            conexao.Open();
            SqlCommand command = conexao.CreateCommand();
            command.Connection = conexao;
            try
            {
                string comando = "";
                comando += " select  ";
                comando += " Codigo,  ";
                comando += " Descricao  ";
                comando += " from LFCodAjDocFiscal ";
                comando += " order by Codigo ";
                command.CommandText = comando;
                using (SqlDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        LFCodAjDocFiscal e = new LFCodAjDocFiscal();
                        e.Codigo = dataReader["Codigo"].ToString();
                        e.Descricao = dataReader["Descricao"].ToString();
                        lista.Add(e);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("LFCodAjDocFiscalDAL - Falha na coleta de lfCodAjDocFiscal. \n" + ex.Message);
            }
            return lista;
        }
    }

    /// <summary>
    /// Fills a DataSet for a combo box. The display column is the trimmed code and description
    /// joined by a space, and the value column is the raw code. For example, code "SP10000001" with
    /// description "Ajuste" shows as "SP10000001 Ajuste".
    /// </summary>
    public static System.Data.DataSet GetCombo()
    {
        System.Data.DataSet Ds = new System.Data.DataSet();
        Cadastro.PesquisaDAL.Pesquisar(" select TRIM(Codigo) + ' ' + TRIM(Descricao) as Descricao,  Codigo as Codigo  from LFCodAjDocFiscal  order by Codigo ", Ds, null);
        return Ds;
    }
}
}
