/*
 * Reads, validates, inserts, updates and deletes display formats kept in four SQL Server tables: a
 * Formatos header row keyed by Codigo, plus FormatosColunas, FormatosSubFuncoes and
 * FormatosPermissoes child rows that point back to it through their Formato column. Incluir and
 * Alterar first run Consistir, whose checks return concatenated error text. They then call
 * VerSeExiste on its own connection, and only after that write the header and its children inside
 * one transaction. Every database method opens a fresh connection from RegraNegocio.Conexao, and
 * each failure is rethrown as a plain Exception whose message starts with "FormatoDAL - ".
 * GetSubFuncoes matches the stored subfunction names against the fixed label-to-form table that
 * GetListaSubFuncoes builds for the format's origin, keeping only names that map to a nonempty
 * form.
 */
using Modelo;
using Modelo.Cadastro;
using Persistencia;
using Persistencia.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using Modelo._Util;
using FiscalBr.EFDFiscal;
namespace Persistencia.Cadastro
{
    /// <summary>
    /// Has no fields and only static members, so calls share nothing but the database and the
    /// connection string read from RegraNegocio.Conexao at each call.
    /// </summary>
    public class FormatoDAL
    {
        /// <summary>
        /// Fills the given Formato in place from the header row whose Codigo matches formato.Codigo
        /// and returns true, or returns false when no header row matches. Up to four queries run on
        /// one open connection, reusing one command whose parameters are cleared before each query.
        /// The three child queries run only when the header was found, and each replaces the
        /// matching list on formato.
        /// </summary>
        public static bool Ler(Formato formato)
        {
            // Stays true unless the header query returns no row, so the return value reports only
            // whether the header exists and says nothing about the child rows.
            bool case_ = true;
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;
                try
                {
                    // The top 1 limits the reader loop below to at most one pass. The case
                    // expression builds OrigemNome, a readable label for the stored origin code,
                    // and falls back to the raw code for any code not listed.
                    string q = " select top 1 \r\n   " +
                               "Formatos.Codigo, \r\n   " +
                               "Formatos.Nome, \r\n   " +
                               "Formatos.Origem, \r\n   " +
                               "case\r\n     " +
                               "when Formatos.Origem = 'NOTAS' then 'Notas' \r\n     " +
                               "when Formatos.Origem = 'PEDIDOS' then 'Pedidos' \r\n     " +
                               "when Formatos.Origem = 'CRECEBER' then 'Contas A Receber' \r\n     " +
                               "when Formatos.origem = 'CPAGAR' then 'Contas a Pagar' \r\n     " +
                               "when Formatos.origem = 'CLIFOR' then 'Clientes e Fornecedores' \r\n     " +
                               "when Formatos.origem = 'PRODUTOS' then 'Produtos' \r\n     " +
                               "when Formatos.origem = 'CAIXA' then 'Caixas' \r\n     " +
                               "when Formatos.origem = 'COMPRA' then 'Compras' \r\n   " +
                               "else Formatos.Origem \r\n   " +
                               "end as OrigemNome \r\n " +
                               "from Formatos \r\n" +
                               "where Formatos.Codigo = @Codigo ";
                    sqlCommand.CommandText = q;
                    sqlCommand.Parameters.Clear();
                    // The first lookup binds the code exactly as the caller supplied it.
                    sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                    bool flag = false;
                    using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        // Colunas and Permissoes are emptied before the header is read, so they
                        // are empty when the method returns false.
                        formato.Colunas.Clear();
                        formato.Permissoes.Clear();
                        while (sqlDataReader.Read())
                        {
                            // Records that the header row exists; every child query below is gated
                            // on this flag.
                            flag = true;
                            // Codigo is overwritten with the trimmed stored value, and the child
                            // queries below bind that value rather than the caller's original
                            // string.
                            formato.Codigo = sqlDataReader["Codigo"].ToString().Trim();
                            formato.Nome = sqlDataReader["Nome"].ToString().Trim();
                            formato.Origem = sqlDataReader["Origem"].ToString().Trim();
                        }
                    }
                    // No header row means a false result, and the child blocks below are skipped.
                    if (!flag)
                    {
                        case_ = false;
                    }
                    if (flag)
                    {
                        q = "";
                        q += " select ";
                        q += " FormatosColunas.Ordem, ";
                        q += " FormatosColunas.Coluna ";
                        q += "   from FormatosColunas ";
                        q += "  where FormatosColunas.Formato = @Codigo ";
                        q += "  order by FormatosColunas.Ordem ";
                        // The order by Ordem clause fixes the sequence in which columns are
                        // appended to formato.Colunas.
                        sqlCommand.CommandText = q;
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                        using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            formato.Colunas.Clear();
                            while (sqlDataReader.Read())
                            {
                                FormatoColuna formatoColuna = new FormatoColuna();
                                // Only the Coluna value is read from the row, and the stored Ordem
                                // is not copied, so list position alone carries the sequence that
                                // the query's order by produced.
                                formatoColuna.Coluna = sqlDataReader["Coluna"].ToString().Trim();
                                formatoColuna.Ordem += 1;
                                formato.Colunas.Add(formatoColuna);
                            }
                        }
                    }
                    if (flag)
                    {
                        // Subfunctions are read the same way as columns, sorted by their stored
                        // Ordem.
                        q = " select \r\n   FormatosSubFuncoes.Ordem, \r\n   FormatosSubFuncoes.SubFuncao \r\n " +
                            "from FormatosSubFuncoes \r\nwhere FormatosSubFuncoes.Formato = @Codigo \r\n" +
                            "order by FormatosSubFuncoes.Ordem ";
                        sqlCommand.CommandText = q;
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                        using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            // SubFuncoes is cleared here, inside the found branch, just before it
                            // is refilled from the query.
                            formato.SubFuncoes.Clear();
                            while (sqlDataReader.Read())
                            {
                                FormatoSubFuncao formatoSubfuncao = new FormatoSubFuncao();
                                formatoSubfuncao.SubFuncao = sqlDataReader["SubFuncao"].ToString().Trim();
                                formatoSubfuncao.Ordem += 1;
                                formato.SubFuncoes.Add(formatoSubfuncao);
                            }
                        }
                    }
                    if (flag)
                    {
                        // Permission rows have no order column and no order by clause, so they
                        // arrive in whatever order the server returns them.
                        q = "";
                        q += " select ";
                        q += " FormatosPermissoes.RegraSeguranca ";
                        q += " from FormatosPermissoes ";
                        q += " where FormatosPermissoes.Formato = @Codigo ";
                        sqlCommand.CommandText = q;
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                        using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            formato.Permissoes.Clear();
                            while (sqlDataReader.Read())
                            {
                                FormatoPermissao formatoPermissao = new FormatoPermissao();
                                // Each permission keeps only its RegraSeguranca value, trimmed.
                                formatoPermissao.RegraSeguranca = sqlDataReader["RegraSeguranca"].ToString().Trim();
                                formato.Permissoes.Add(formatoPermissao);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including a failed query or a bad cast, is rethrown as a plain
                    // Exception. Only the message text is kept, and the original is not attached
                    // as InnerException.
                    throw new Exception("FormatoDAL - Falha na leitura de formato. \n" + ex.Message);
                }
                return case_;
            }
        }
        /// <summary>
        /// Returns true when at least one Formatos row has the given code and false when none does.
        /// It uses its own connection, so when Incluir, Alterar or Excluir call it, the check runs
        /// outside their transaction.
        /// </summary>
        public static bool VerSeExiste(string codigo)
        {
            bool case_ = true;
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;
                try
                {
                    sqlCommand.CommandText = "select count(*) from Formatos where Codigo = @Codigo ";
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an int from SQL Server, so the direct cast holds. A
                    // count of 0 gives false, and 1 or more gives true.
                    int i = (int)sqlCommand.ExecuteScalar();
                    if (i == 0)
                    {
                        case_ = false;
                    }
                }
                catch (Exception ex)
                {
                    // Rethrown with the method's own prefix and the inner message appended.
                    throw new Exception("FormatoDAL - Falha em ver se existe de formato. \n" + ex.Message);
                }
                return case_;
            }
        }
        /// <summary>
        /// Inserts a new format and all its children in one transaction. It throws instead of
        /// returning errors: first for validation text, then for an existing code, then for any
        /// database failure. It returns "" on success.
        /// </summary>
        public static string Incluir(Formato formato)
        {
            // An empty string from Consistir means every check passed. Otherwise the joined
            // messages, one per line, go into the exception text.
            string text = Consistir(formato);
            if (!text.Equals(""))
            {
                throw new Exception("FormatoDAL - Erros detectados.\n" + text);
            }
            // The duplicate check runs before the transaction is opened, on a separate connection.
            if (FormatoDAL.VerSeExiste(formato.Codigo))
            {
                throw new Exception("FormatoDAL - Já existe o formato.");
            }
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                // If any statement throws before Commit, disposing the transaction rolls back
                // every insert made so far, so a header is never left without its children.
                using (SqlTransaction sqlTransaction = sqlConnection.BeginTransaction())
                {
                    using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        // The command must be enlisted in the transaction. SqlClient rejects
                        // commands on a connection with a pending local transaction unless
                        // Transaction is set.
                        sqlCommand.Transaction = sqlTransaction;
                        try
                        {
                            string q = "insert into Formatos ( \r\n   Codigo, \r\n   Nome, \r\n   Origem \r\n) Values ( \r\n   @Codigo, \r\n   @Nome, \r\n   @Origem \r\n) ";
                            sqlCommand.CommandText = q;
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                            sqlCommand.Parameters.Add(new SqlParameter("@Nome", formato.Nome));
                            sqlCommand.Parameters.Add(new SqlParameter("@Origem", formato.Origem));
                            sqlCommand.ExecuteNonQuery();
                            // Ordem is written from the loop index, starting at 0, so three
                            // columns are stored as 0, 1 and 2 in list order, whatever each item's
                            // own Ordem property holds.
                            for (int i = 0; i < formato.Colunas.Count; i++)
                            {
                                q = "";
                                q += " insert into FormatosColunas ( ";
                                q += " Formato, ";
                                q += " Ordem, ";
                                q += " Coluna ";
                                q += " ) values ( ";
                                q += " @Formato, ";
                                q += " @Ordem, ";
                                q += " @Coluna ";
                                q += " ) ";
                                sqlCommand.CommandText = q;
                                sqlCommand.Parameters.Clear();
                                sqlCommand.Parameters.Add(new SqlParameter("@Formato", formato.Codigo));
                                sqlCommand.Parameters.Add(new SqlParameter("@Ordem", i));
                                sqlCommand.Parameters.Add(new SqlParameter("@Coluna", formato.Colunas[i].Coluna));
                                sqlCommand.ExecuteNonQuery();
                            }
                            // Subfunctions get the same 0-based Ordem taken from their list
                            // position.
                            for (int j = 0; j < formato.SubFuncoes.Count; j++)
                            {
                                q = "";
                                q += " insert into FormatosSubFuncoes ( ";
                                q += " Formato, ";
                                q += " Ordem, ";
                                q += " SubFuncao ";
                                q += " ) values ( ";
                                q += " @Formato, ";
                                q += " @Ordem, ";
                                q += " @SubFuncao ";
                                q += " ) ";
                                sqlCommand.CommandText = q;
                                sqlCommand.Parameters.Clear();
                                sqlCommand.Parameters.Add(new SqlParameter("@Formato", formato.Codigo));
                                sqlCommand.Parameters.Add(new SqlParameter("@Ordem", j));
                                sqlCommand.Parameters.Add(new SqlParameter("@SubFuncao", formato.SubFuncoes[j].SubFuncao));
                                sqlCommand.ExecuteNonQuery();
                            }
                            // Permissions are inserted with no order value, and no entry is
                            // skipped here, unlike the filtering done in Alterar.
                            for (int k = 0; k < formato.Permissoes.Count; k++)
                            {
                                q = "";
                                q += " insert into FormatosPermissoes ( ";
                                q += " Formato, ";
                                q += " RegraSeguranca ";
                                q += " ) values ( ";
                                q += " @Formato, ";
                                q += " @RegraSeguranca ";
                                q += " ) ";
                                sqlCommand.CommandText = q;
                                sqlCommand.Parameters.Clear();
                                sqlCommand.Parameters.Add(new SqlParameter("@Formato", formato.Codigo));
                                sqlCommand.Parameters.Add(new SqlParameter("@RegraSeguranca", formato.Permissoes[k].RegraSeguranca));
                                sqlCommand.ExecuteNonQuery();
                            }
                            // The log call comes after Commit, so if LoggDAL.Incluir throws, the
                            // catch reports an inclusion failure even though the rows are already
                            // committed.
                            sqlTransaction.Commit();
                            LoggDAL.Incluir("Formato", formato.Codigo, "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            // Wraps failures from any insert or from the log call, keeping only
                            // the message text.
                            throw new Exception("FormatoDAL - Falha na inclusão de formato. \n" + ex.Message);
                        }
                        return "";
                    }
                }
            }
        }
        /// <summary>
        /// Updates an existing format's header and replaces every child set. Each child table is
        /// emptied for this code and refilled from the lists, all in one transaction, so a failure
        /// at any step rolls back the whole change.
        /// </summary>
        public static string Alterar(Formato formato)
        {
            string text = FormatoDAL.Consistir(formato);
            if (!text.Equals(""))
            {
                throw new Exception("FormatoDAL - Erros detectados.\n" + text);
            }
            // Alterar refuses to update a code that is not stored, so it never creates a row as a
            // side effect.
            if (!FormatoDAL.VerSeExiste(formato.Codigo))
            {
                throw new Exception("FormatoDAL - Não existe o formato.");
            }
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                using (SqlTransaction sqlTransaction = sqlConnection.BeginTransaction())
                {
                    using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        sqlCommand.Transaction = sqlTransaction;
                        try
                        {
                            // Codigo is the key and stays unchanged, while Nome and Origem are
                            // replaced.
                            string q = " update Formatos  set \r\n   Nome = @Nome, \r\n   Origem = @Origem \r\nwhere Codigo = @Codigo ";
                            sqlCommand.CommandText = q;
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                            sqlCommand.Parameters.Add(new SqlParameter("@Nome", formato.Nome));
                            sqlCommand.Parameters.Add(new SqlParameter("@Origem", formato.Origem));
                            sqlCommand.ExecuteNonQuery();
                            sqlCommand.Parameters.Clear();
                            // Every stored column for this code is removed first, so the list on
                            // formato becomes the complete new set rather than being merged into
                            // the old one.
                            sqlCommand.CommandText = " delete from FormatosColunas  where FormatosColunas.Formato = @Codex ";
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Codex", formato.Codigo));
                            sqlCommand.ExecuteNonQuery();
                            sqlCommand.Parameters.Clear();
                            // Entries whose Coluna is exactly "Limpar Coluna" are not stored, yet
                            // Ordem still uses the list index. For example, [A, "Limpar Coluna",
                            // B] stores A with Ordem 0 and B with Ordem 2, and Ler later returns
                            // them as [A, B].
                            for (int i = 0; i < formato.Colunas.Count; i++)
                            {
                                if (formato.Colunas[i].Coluna.Equals("Limpar Coluna"))
                                {
                                    continue;
                                }
                                q = "";
                                q += " insert into FormatosColunas ( ";
                                q += " Formato,  ";
                                q += " Ordem, ";
                                q += " Coluna ";
                                q += " ) values ( ";
                                q += " @Formato, ";
                                q += " @Ordem, ";
                                q += " @Coluna ";
                                q += " ) ";
                                sqlCommand.CommandText = q;
                                sqlCommand.Parameters.Clear();
                                sqlCommand.Parameters.Add(new SqlParameter("@Formato", formato.Codigo));
                                sqlCommand.Parameters.Add(new SqlParameter("@Ordem", i));
                                sqlCommand.Parameters.Add(new SqlParameter("@Coluna", formato.Colunas[i].Coluna));
                                sqlCommand.ExecuteNonQuery();
                                sqlCommand.Parameters.Clear();
                            }
                            // Subfunctions are replaced the same way, but no entry is skipped and
                            // Ordem equals the list index j.
                            sqlCommand.CommandText = " delete from FormatosSubFuncoes  where FormatosSubFuncoes.Formato = @Codex ";
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Codex", formato.Codigo));
                            sqlCommand.ExecuteNonQuery();
                            sqlCommand.Parameters.Clear();
                            for (int j = 0; j < formato.SubFuncoes.Count; j++)
                            {
                                q = "insert into FormatosSubFuncoes ( \r\n   Formato, \r\n   Ordem, \r\n   SubFuncao \r\n" +
                                    ") values ( \r\n   @Formato, \r\n   @Ordem, \r\n   @SubFuncao \r\n)";
                                sqlCommand.CommandText = q;
                                sqlCommand.Parameters.Clear();
                                sqlCommand.Parameters.Add(new SqlParameter("@Formato", formato.Codigo));
                                sqlCommand.Parameters.Add(new SqlParameter("@Ordem", j));
                                sqlCommand.Parameters.Add(new SqlParameter("@SubFuncao", formato.SubFuncoes[j].SubFuncao));
                                sqlCommand.ExecuteNonQuery();
                            }
                            sqlCommand.Parameters.Clear();
                            // Parameters were cleared just before this, so @Codex is the only
                            // parameter bound for this delete.
                            sqlCommand.CommandText = " delete from FormatosPermissoes  where FormatosPermissoes.Formato = @Codex ";
                            sqlCommand.Parameters.Add(new SqlParameter("@Codex", formato.Codigo));
                            sqlCommand.ExecuteNonQuery();
                            for (int k = 0; k < formato.Permissoes.Count; k++)
                            {
                                // An entry whose RegraSeguranca is exactly "Nenhum" is dropped. A
                                // list holding only that entry leaves the format with no
                                // permission rows after the update.
                                if (formato.Permissoes[k].RegraSeguranca.Equals("Nenhum"))
                                {
                                    continue;
                                }
                                q = "";
                                q += " insert into FormatosPermissoes ( ";
                                q += " Formato,  ";
                                q += " RegraSeguranca ";
                                q += " ) values ( ";
                                q += " @Formato, ";
                                q += " @RegraSeguranca ";
                                q += " ) ";
                                sqlCommand.CommandText = q;
                                sqlCommand.Parameters.Clear();
                                sqlCommand.Parameters.Add(new SqlParameter("@Formato", formato.Codigo));
                                sqlCommand.Parameters.Add(new SqlParameter("@RegraSeguranca", formato.Permissoes[k].RegraSeguranca));
                                sqlCommand.ExecuteNonQuery();
                                sqlCommand.Parameters.Clear();
                            }
                            // As in Incluir, the log call follows Commit, so a failure inside it
                            // is reported as a failed update although the change is already
                            // committed.
                            sqlTransaction.Commit();
                            LoggDAL.Incluir("Formato", formato.Codigo, "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("FormatoDAL - Falha na alteração de formato. \n" + ex.Message);
                        }
                        // Always "" at this point, because a nonempty validation result threw
                        // before any database work.
                        return text;
                    }
                }
            }
        }
        /// <summary>
        /// Deletes a format and all its child rows in one transaction after confirming the code
        /// exists. Field validation is not run, and the method returns "" on success.
        /// </summary>
        public static string Excluir(Formato formato)
        {
            string result = "";
            if (!FormatoDAL.VerSeExiste(formato.Codigo))
            {
                throw new Exception("FormatoDAL - Não existe o formato.");
            }
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                using (SqlTransaction sqlTransaction = sqlConnection.BeginTransaction())
                {
                    using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        sqlCommand.Transaction = sqlTransaction;
                        try
                        {
                            // The three child tables are emptied before the header row is deleted,
                            // so once the transaction commits, no child row still references the
                            // removed code.
                            sqlCommand.CommandText = " delete from FormatosPermissoes where Formato = @Codigo ";
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                            sqlCommand.ExecuteNonQuery();
                            sqlCommand.CommandText = " delete from FormatosColunas where Formato = @Codigo ";
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                            sqlCommand.ExecuteNonQuery();
                            sqlCommand.CommandText = " delete from FormatosSubFuncoes where Formato = @Codigo ";
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                            sqlCommand.ExecuteNonQuery();
                            sqlCommand.CommandText = " delete from Formatos where Codigo = @Codigo ";
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Codigo", formato.Codigo));
                            sqlCommand.ExecuteNonQuery();
                            // Here the log call runs before Commit. If it throws, the catch
                            // rethrows and the disposed transaction rolls back all four deletes.
                            LoggDAL.Incluir("Formato", formato.Codigo, "EXCL", formato.Codigo);
                            sqlTransaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Wraps failures from any delete or from the log call, keeping only
                            // the message text.
                            throw new Exception("FormatoDAL - Falha na exclusão de formato. \n" + ex.Message);
                        }
                        return result;
                    }
                }
            }
        }
        /// <summary>
        /// Runs every field check and joins their messages in one string, each ending with
        /// Environment.NewLine, so an empty result means the format is valid. For example, Codigo
        /// "ab" with every other field valid yields "Código inválido. ab" followed by a newline.
        /// Each permission check queries the database, and a null field or list throws and is
        /// wrapped here.
        /// </summary>
        public static string Consistir(Formato formato)
        {
            string text = "";
            try
            {
                text = FormatoDAL.ConsistirCodigo(formato.Codigo);
                text += FormatoDAL.ConsistirNome(formato.Nome);
                text += FormatoDAL.ConsistirOrigem(formato.Origem);
                for (int i = 0; i < formato.Colunas.Count; i++)
                {
                    text += FormatoDAL.ConsistirColunas(formato.Colunas[i]);
                }
                for (int j = 0; j < formato.SubFuncoes.Count; j++)
                {
                    text += FormatoDAL.ConsistirSubFuncoes(formato.SubFuncoes[j]);
                }
                for (int k = 0; k < formato.Permissoes.Count; k++)
                {
                    text += FormatoDAL.ConsistirPermissoes(formato.Permissoes[k]);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("FormatoDAL - Falha na consistência de formato. \n" + ex.Message);
            }
            return text;
        }
        /// <summary>
        /// Checks one column entry by passing its Coluna to ConsistirColuna, and adds this method's
        /// own prefix if that call throws.
        /// </summary>
        public static string ConsistirColunas(FormatoColuna coluna)
        {
            string text = "";
            try
            {
                text += FormatoDAL.ConsistirColuna(coluna.Coluna);
            }
            catch (Exception ex)
            {
                throw new Exception("FormatoDAL - Falha na consistência de coluna. \n" + ex.Message);
            }
            return text;
        }
        /// <summary>
        /// Checks one subfunction entry by passing its SubFuncao to ConsistirSubFuncao, with its
        /// own prefix on failure.
        /// </summary>
        public static string ConsistirSubFuncoes(FormatoSubFuncao subFuncao)
        {
            string text = "";
            try
            {
                text += FormatoDAL.ConsistirSubFuncao(subFuncao.SubFuncao);
            }
            catch (Exception ex)
            {
                throw new Exception("FormatoDAL - Falha na consistência de subfunção. \n" + ex.Message);
            }
            return text;
        }
        /// <summary>
        /// Checks one permission entry by passing its RegraSeguranca to ConsistirRegraSeguranca,
        /// which reads the database, and adds its own prefix on failure.
        /// </summary>
        public static string ConsistirPermissoes(FormatoPermissao permissao)
        {
            string text = "";
            try
            {
                text += FormatoDAL.ConsistirRegraSeguranca(permissao.RegraSeguranca);
            }
            catch (Exception ex)
            {
                throw new Exception("FormatoDAL - Falha na consistência de permissao. \n" + ex.Message);
            }
            return text;
        }
        /// <summary>
        /// After trimming, the code must be 1 to 25 characters drawn only from 0-9 and uppercase
        /// A-Z. "FMT01" passes, while "fmt01", "FMT-01" and "" fail. The message shows the
        /// untrimmed value, and a null code throws at Trim.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string result = "";
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,25}$)"))
            {
                result = "Código inválido. " + codigo + Environment.NewLine;
            }
            return result;
        }
        /// <summary>
        /// Any nonempty answer from Util.ConsistirAlfa with argument 40 is replaced by a single
        /// fixed message that names the value, so Util's own wording never reaches the caller.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string text = Util.ConsistirAlfa(x, 40);
            if (!text.Equals(""))
            {
                text = "Nome inválido. " + x + Environment.NewLine;
            }
            return text;
        }
        /// <summary>
        /// Util.ConsistirFaixa checks the value against Formato.OrigensValidas. This message alone
        /// starts with a space.
        /// </summary>
        public static string ConsistirOrigem(string x)
        {
            string text = Util.ConsistirFaixa(x, Formato.OrigensValidas);
            if (!text.Equals(""))
            {
                text = " Origem inválida " + x + Environment.NewLine;
            }
            return text;
        }
        /// <summary>
        /// Uses Util.ConsistirAlfa with argument 25, replacing any nonempty answer with the column
        /// message.
        /// </summary>
        public static string ConsistirColuna(string x)
        {
            string text = Util.ConsistirAlfa(x, 25);
            if (!text.Equals(""))
            {
                text = "Nome de coluna inválido. " + x + Environment.NewLine;
            }
            return text;
        }
        /// <summary>
        /// Uses the same ConsistirAlfa check with argument 25 as columns do, but with a subfunction
        /// message.
        /// </summary>
        public static string ConsistirSubFuncao(string x)
        {
            string text = Util.ConsistirAlfa(x, 25);
            if (!text.Equals(""))
            {
                text = "Nome de subfunção inválido. " + x + Environment.NewLine;
            }
            return text;
        }
        /// <summary>
        /// Valid only when RegraSegurancaDAL.VerSeExiste reports the rule as stored, so each call
        /// costs a database round trip.
        /// </summary>
        public static string ConsistirRegraSeguranca(string x)
        {
            string result = "";
            if (!RegraSegurancaDAL.VerSeExiste(x))
            {
                result = "Regra de segurança inválida. " + x + Environment.NewLine;
            }
            return result;
        }
        /// <summary>
        /// Lists every format with right-trimmed Nome and Codigo, sorted by Codigo.
        /// PesquisaDAL.Pesquisar runs the text and fills the new DataSet, with null as its third
        /// argument.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dataSet = new DataSet();
            string comando = " select    rtrim(Nome) as Nome,    rtrim(Codigo) as Codigo  from Formatos " +
                                " order by Codigo ";
            PesquisaDAL.Pesquisar(comando, dataSet, null);
            return dataSet;
        }
        /// <summary>
        /// Same list, limited to one origin. The argument is upper-cased and trimmed, so "notas "
        /// compares as "NOTAS". Its single quotes are doubled before the value is placed inside the
        /// quoted literal, because the text is passed as a whole command rather than with a bound
        /// parameter.
        /// </summary>
        public static DataSet GetCombo(string origem)
        {
            DataSet dataSet = new DataSet();
            string comando = " select    rtrim(Nome) as Nome,    rtrim(Codigo) as Codigo  from Formatos " +
                                " where Origem = '" + origem.ToUpper().Trim().Replace("'", "''") + "' " +
                                " order by Codigo ";
            PesquisaDAL.Pesquisar(comando, dataSet, null);
            return dataSet;
        }
        /// <summary>
        /// Maps an origin key to one of the static column arrays on Formato. The tests are exact
        /// and case-sensitive, so "nota" or " NOTA" fall through and return the empty array created
        /// on the first line. The keys are distinct, so at most one branch assigns a result.
        /// </summary>
        public static string[] GetColunas(string formato)
        {
            string[] result = new string[0];
            if (formato == "NOTA")
            {
                result = Formato.ColunasNotas;
            }
            if (formato == "PEDIDO")
            {
                result = Formato.ColunasPedidos;
            }
            if (formato == "CRECEBER")
            {
                result = Formato.ColunasCReceber;
            }
            if (formato == "CPAGAR")
            {
                result = Formato.ColunasCPagar;
            }
            if (formato == "CLIFOR")
            {
                result = Formato.ColunasClifor;
            }
            if (formato == "PRODUTO")
            {
                result = Formato.ColunasProduto;
            }
            if (formato == "CHATCONTATO")
            {
                result = Formato.ColunasChatContatos;
            }
            if (formato == "ORDEM")
            {
                result = Formato.ColunasOrdens;
            }
            if (formato == "COMPRA")
            {
                result = Formato.ColunasCompras;
            }
            return result;
        }
        /// <summary>
        /// Returns the stored column names of one format in their saved Ordem sequence. The code is
        /// trimmed before binding, and an unknown code gives an empty list rather than an error.
        /// </summary>
        public static List<string> GetColunasExibidas(string formato)
        {
            List<string> list = new List<string>();
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;
                try
                {
                    string q = "";
                    q += " select ";
                    q += " RTRIM(Coluna) as Coluna ";
                    q += " from FormatosColunas ";
                    q += " where Formato = @Formato ";
                    q += " order by Ordem ";
                    sqlCommand.CommandText = q;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Formato", formato.Trim()));
                    using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        int num = 0;
                        while (sqlDataReader.Read())
                        {
                            list.Add(sqlDataReader["Coluna"].ToString().Trim());
                            num++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("FormatoDAL - Falha na leitura de colunas de formatos. \n" + ex.Message);
                }
                return list;
            }
        }
        /// <summary>
        /// Builds the subfunction menu of one format. For each stored subfunction name, it looks up
        /// the format's origin in GetListaSubFuncoes and keeps the entry only when the name matches
        /// a label that has a nonempty form. For example, stored "financeiro" under origin CLIFOR
        /// matches "Financeiro", gets C2 "FmCReceber" and is returned with C1 still "financeiro".
        /// </summary>
        public static Tupla[] GetSubFuncoes(string formato)
        {
            List<Tupla> list = new List<Tupla>();
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;
                Tupla[] result;
                try
                {
                    // Joining Formatos supplies each row's origin, and order by Ordem keeps the
                    // result in the stored subfunction order.
                    string q = " select \r\n       RTRIM(FormatosSubFuncoes.SubFuncao) as SubFuncao, \r\n       " +
                               "RTRIM(Formatos.Origem) as Origem \r\n  from FormatosSubFuncoes, Formatos \r\n " +
                               "where FormatosSubFuncoes.Formato = @Formato \r\n   and Formatos.Codigo = " +
                               "FormatosSubFuncoes.Formato \r\n order by Ordem ";
                    sqlCommand.CommandText = q;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Formato", formato.Trim()));
                    using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        while (sqlDataReader.Read())
                        {
                            Tupla tupla = new Tupla();
                            tupla.C1 = sqlDataReader["SubFuncao"].ToString().Trim();
                            tupla.C2 = "";
                            string origem = sqlDataReader["Origem"].ToString().Trim();
                            // The lookup table is rebuilt for every row, and a value not covered
                            // there leaves every slot null, so no row is kept for it.
                            Tupla[] listaSubFuncoes = FormatoDAL.GetListaSubFuncoes(origem);
                            for (int i = 0; i < listaSubFuncoes.Length; i++)
                            {
                                // Slots past the last filled entry are null and must be skipped
                                // before their C1 is read.
                                if (listaSubFuncoes[i] != null)
                                {
                                    // Both sides are trimmed and upper-cased, so case and
                                    // surrounding spaces do not affect the match. A stored name
                                    // with no matching label is left out of the result.
                                    if (tupla.C1.ToUpper().Trim().Equals(listaSubFuncoes[i].C1.ToUpper().Trim()))
                                    {
                                        tupla.C2 = listaSubFuncoes[i].C2;
                                        // A matching label whose form is empty, such as "Cópia"
                                        // under ORDEM, is dropped.
                                        if (!tupla.C2.Equals(""))
                                        {
                                            list.Add(tupla);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("FormatoDAL - Falha na leitura de subfunções de formato. \n" + ex.Message);
                }
                // A format with no stored subfunctions, or with none that match, gives an empty
                // array.
                result = list.ToArray();
                return result;
            }
        }
        /// <summary>
        /// Returns a fixed 20-slot table for one origin. Each slot pairs a label in C1 with a form
        /// name in C2, filled from index 0, and every slot after the last entry stays null. The
        /// origin is trimmed and upper-cased before it is compared, so " produto" matches the
        /// PRODUTO branch, and any other value returns 20 nulls.
        /// </summary>
        public static Tupla[] GetListaSubFuncoes(string origem)
        {
            Tupla[] result = new Tupla[20];
            try
            {
                // PRODUTO fills slots 0 to 12, thirteen entries. Editar, Preços, Pedidos and
                // Terceiros all point to FmProdutos.
                if (origem.Trim().ToUpper().Equals("PRODUTO"))
                {
                    result[0] = new Tupla
                    {
                        C1 = "Editar",
                        C2 = "FmProdutos"
                    };
                    result[1] = new Tupla
                    {
                        C1 = "Preços",
                        C2 = "FmProdutos"
                    };
                    result[2] = new Tupla
                    {
                        C1 = "Lote",
                        C2 = "FmProdutosLotesAdministracao"
                    };
                    result[3] = new Tupla
                    {
                        C1 = "Posição",
                        C2 = "FmPosicaoEstoque"
                    };
                    result[4] = new Tupla
                    {
                        C1 = "Kardex",
                        C2 = "FmKardex"
                    };
                    result[5] = new Tupla
                    {
                        C1 = "Balanço",
                        C2 = "FmBalancosExpressos"
                    };
                    result[6] = new Tupla
                    {
                        C1 = "Pedidos",
                        C2 = "FmProdutos"
                    };
                    result[7] = new Tupla
                    {
                        C1 = "Similares",
                        C2 = "FmProdutosSimilares"
                    };
                    result[8] = new Tupla
                    {
                        C1 = "Composições",
                        C2 = "FmPcpComposicoes"
                    };
                    result[9] = new Tupla
                    {
                        C1 = "Engenharias",
                        C2 = "FmPcpOSEngenharia"
                    };
                    result[10] = new Tupla
                    {
                        C1 = "Terceiros",
                        C2 = "FmProdutos"
                    };
                    result[11] = new Tupla
                    {
                        C1 = "WMS",
                        C2 = "FmWMSDeslocamentos"
                    };
                    result[12] = new Tupla
                    {
                        C1 = "Reserva",
                        C2 = "FmProdutosReservas"
                    };
                }
                // CLIFOR fills slots 0 to 5. Only Financeiro points somewhere other than FmClifor.
                if (origem.Trim().ToUpper().Equals("CLIFOR"))
                {
                    result[0] = new Tupla
                    {
                        C1 = "Editar",
                        C2 = "FmClifor"
                    };
                    result[1] = new Tupla
                    {
                        C1 = "Variantes",
                        C2 = "FmClifor"
                    };
                    result[2] = new Tupla
                    {
                        C1 = "Extrato",
                        C2 = "FmClifor"
                    };
                    result[3] = new Tupla
                    {
                        C1 = "Pedidos",
                        C2 = "FmClifor"
                    };
                    result[4] = new Tupla
                    {
                        C1 = "Financeiro",
                        C2 = "FmCReceber"
                    };
                    result[5] = new Tupla
                    {
                        C1 = "Consulta",
                        C2 = "FmClifor"
                    };
                }
                // CRECEBER fills slots 0 to 8, nine entries.
                if (origem.Trim().ToUpper().Equals("CRECEBER"))
                {
                    result[0] = new Tupla
                    {
                        C1 = "Edição",
                        C2 = "FmCReceber"
                    };
                    result[1] = new Tupla
                    {
                        C1 = "Boleto",
                        C2 = "FmCarregandoBoleto"
                    };
                    result[2] = new Tupla
                    {
                        C1 = "Recebimento",
                        C2 = "FmRecebimentos"
                    };
                    result[3] = new Tupla
                    {
                        C1 = "Caixa",
                        C2 = "FmCaixasLancamentos"
                    };
                    result[4] = new Tupla
                    {
                        C1 = "Negociação",
                        C2 = "FmNegociacao"
                    };
                    result[5] = new Tupla
                    {
                        C1 = "Remessas",
                        C2 = "FmCNABRemessa"
                    };
                    result[6] = new Tupla
                    {
                        C1 = "Retornos",
                        C2 = "FmCNABRetorno"
                    };
                    result[7] = new Tupla
                    {
                        C1 = "Conta Corrente",
                        C2 = "FmContasCorrentesPesq"
                    };
                    result[8] = new Tupla
                    {
                        C1 = "C a Pagar",
                        C2 = "FmCPagarPesq"
                    };
                }
                // CPAGAR fills slots 0 to 6, seven entries.
                if (origem.Trim().ToUpper().Equals("CPAGAR"))
                {
                    result[0] = new Tupla
                    {
                        C1 = "Edição",
                        C2 = "FmCPagar"
                    };
                    result[1] = new Tupla
                    {
                        C1 = "Liberação",
                        C2 = "FmPagamentosLiberacao"
                    };
                    result[2] = new Tupla
                    {
                        C1 = "Pagamento",
                        C2 = "FmPagamentos"
                    };
                    result[3] = new Tupla
                    {
                        C1 = "Caixa",
                        C2 = "FmCaixasLancamentos"
                    };
                    result[4] = new Tupla
                    {
                        C1 = "Negociação",
                        C2 = "FmNegociacao"
                    };
                    result[5] = new Tupla
                    {
                        C1 = "Conta Corrente",
                        C2 = "FmContasCorrentes"
                    };
                    result[6] = new Tupla
                    {
                        C1 = "C a Receber",
                        C2 = "FmCReceberPesq"
                    };
                }
                // NOTA fills slots 0 to 9, ten entries, the most of any origin after PRODUTO.
                if (origem.Trim().ToUpper().Equals("NOTA"))
                {
                    result[0] = new Tupla
                    {
                        C1 = "Editar",
                        C2 = "FmMVSaida"
                    };
                    result[1] = new Tupla
                    {
                        C1 = "XML",
                        C2 = "FmMonitorXML2"
                    };
                    result[2] = new Tupla
                    {
                        C1 = "Acerto",
                        C2 = "FmMVAcertos"
                    };
                    result[3] = new Tupla
                    {
                        C1 = "Cancelamento",
                        C2 = "FmMVCancelamento"
                    };
                    result[4] = new Tupla
                    {
                        C1 = "Visualização",
                        C2 = "FmMVVisualizacao"
                    };
                    result[5] = new Tupla
                    {
                        C1 = "Listagem",
                        C2 = "FmMVListagem"
                    };
                    result[6] = new Tupla
                    {
                        C1 = "Inutilização",
                        C2 = "FmMVInutilizacao"
                    };
                    result[7] = new Tupla
                    {
                        C1 = "Carta Correção",
                        C2 = "FmMVCartaCorrecao"
                    };
                    result[8] = new Tupla
                    {
                        C1 = "Protocolo",
                        C2 = "FmMVProtocolo"
                    };
                    result[9] = new Tupla
                    {
                        C1 = "Envio Email",
                        C2 = "FmEmailNFe"
                    };
                }
                // PEDIDO fills slots 0 to 5. Its Atendimento entry points to the same form as
                // NOTA's Editar.
                if (origem.Trim().ToUpper().Equals("PEDIDO"))
                {
                    result[0] = new Tupla
                    {
                        C1 = "Editar",
                        C2 = "FmPedidosSaida"
                    };
                    result[1] = new Tupla
                    {
                        C1 = "Atendimento",
                        C2 = "FmMVSaida"
                    };
                    result[2] = new Tupla
                    {
                        C1 = "Apontamento",
                        C2 = "FmPedidosApontamentos"
                    };
                    result[3] = new Tupla
                    {
                        C1 = "Administração",
                        C2 = "FmPedidosAdministracao"
                    };
                    result[4] = new Tupla
                    {
                        C1 = "Emissão",
                        C2 = "FmPedidosEmissao"
                    };
                    result[5] = new Tupla
                    {
                        C1 = "Romaneio",
                        C2 = "FmPedidosRomaneios"
                    };
                }
                // ORDEM fills slots 0 to 4.
                if (origem.Trim().ToUpper().Equals("ORDEM"))
                {
                    result[0] = new Tupla
                    {
                        C1 = "Edição",
                        C2 = "FmPcpOS"
                    };
                    result[1] = new Tupla
                    {
                        C1 = "Execução",
                        C2 = "FmPcpOSExecucao"
                    };
                    result[2] = new Tupla
                    {
                        C1 = "Emissão",
                        C2 = "FmPcpOSEmissao"
                    };
                    // Cópia has an empty form, so GetSubFuncoes never returns it even when a
                    // format stores that name.
                    result[3] = new Tupla
                    {
                        C1 = "Cópia",
                        C2 = ""
                    };
                    result[4] = new Tupla
                    {
                        C1 = "Laudo",
                        C2 = "FmPcpCQLaudos"
                    };
                }
                // COMPRA fills slots 0 to 4. Its Posição entry shares a form with PRODUTO's
                // Posição.
                if (origem.Trim().ToUpper().Equals("COMPRA"))
                {
                    result[0] = new Tupla
                    {
                        C1 = "Solicitação",
                        C2 = "FmComprasSolicitacoes"
                    };
                    result[1] = new Tupla
                    {
                        C1 = "Cotação",
                        C2 = "FmComprasCotacoes"
                    };
                    result[2] = new Tupla
                    {
                        C1 = "Negociação",
                        C2 = "FmComprasNegociacao"
                    };
                    result[3] = new Tupla
                    {
                        C1 = "Mapa de Compras",
                        C2 = "FmMapaCompras"
                    };
                    result[4] = new Tupla
                    {
                        C1 = "Posição",
                        C2 = "FmPosicaoEstoque"
                    };
                }
            }
            catch (Exception ex)
            {
                // A null origin makes Trim throw, and that is reported here with this method's
                // prefix.
                throw new Exception("FormatoDAL - Falha no preenchimento de funções e programas. \n" + ex.Message);
            }
            // The array always has length 20, and callers must skip its null slots.
            return result;
        }
    }
}
