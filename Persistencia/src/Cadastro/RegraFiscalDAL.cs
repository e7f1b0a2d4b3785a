/*
 * Reads, validates and writes fiscal rules, each stored as a header row in RegrasFiscais plus item
 * rows in RegrasFiscaisItens keyed by the rule code. Incluir and Alterar first run Consistir and
 * the Existe check, then write the header and call EditarItens on the same command and
 * transaction, so header and items commit together. Excluir uses that item step with an emptied
 * list before deleting the header. Every database method opens its own connection from
 * RegraNegocio.Conexao and wraps any failure in a new Exception that carries only the inner
 * message.
 */
using Modelo.Cadastro;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System.Data;
using System;
using System.Text.RegularExpressions;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// All members are static and share no fields, so each call stands alone.
    /// </summary>
    public class RegraFiscalDAL
    {
        /// <summary>
        /// Fills the passed rule in place, using regra.Codigo as the key. Returns an empty string
        /// when the rule is found and a not-found message when it isn't; it throws only when the
        /// database call fails.
        /// </summary>
        public static string Ler(RegraFiscal regra)
        {
            string erro = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand comd = conn.CreateCommand();
                comd.Connection = conn;

                try
                {
                    string expl = "";
                    expl += " select ";
                    expl += " RegrasFiscais.Codigo, ";
                    expl += " RegrasFiscais.Nome, ";
                    expl += " RegrasFiscaisItens.Imposto, ";
                    expl += " RegrasFiscaisItens.Coluna, ";
                    expl += " RegrasFiscaisItens.TipoValor, ";
                    expl += " RegrasFiscaisItens.FlagSoma ";
                    // Left join: a rule that exists but has no items returns one row with null
                    // item columns, so it is still read.
                    expl += "   from RegrasFiscais left join RegrasFiscaisItens ";
                    expl += "     on RegrasFiscaisItens.RegraFiscal = RegrasFiscais.Codigo ";
                    expl += "  where RegrasFiscais.Codigo = @Codigo ";
                    comd.CommandText = expl;
                    comd.Parameters.Clear();
                    comd.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                    // Stays false only when the where clause matched nothing, which becomes the
                    // not-found message below.
                    bool lido = false;

                    using (SqlDataReader rdr = comd.ExecuteReader())
                        while (rdr.Read())
                        {
                            lido = true;
                            // The header columns repeat on every joined row, so Codigo and Nome
                            // are reassigned on each pass with the same values.
                            regra.Codigo = rdr["Codigo"].ToString();
                            regra.Nome = rdr["Nome"].ToString();
                            // A null Imposto marks the single row of a rule without items, so no
                            // item is built from it.
                            if (rdr["Imposto"] == DBNull.Value) continue;
                            RegraFiscaItem item = new RegraFiscaItem();
                            item.Codigo = regra.Codigo;
                            item.TipoImposto = rdr["Imposto"].ToString().Trim();
                            item.Coluna = rdr["Coluna"].ToString().Trim();
                            item.TipoValor = rdr["TipoValor"].ToString().Trim();
                            item.FlagSoma = rdr["FlagSoma"].ToString().Trim();
                            // Items are appended to whatever regra.Itens already holds, because
                            // the list is not emptied first; two item rows add two items.
                            regra.Itens.Add(item);
                        }
                    if (!lido)
                    {
                        erro = "Não existe regra fiscal " + regra.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RegraFiscalDAL - Falha na leitura de regra fiscal. \n" + ex.Message);
                }
                return (erro);
            }
        }

        /// <summary>
        /// Counts the rows with the given code and returns true unless the count is zero. It runs
        /// on its own connection, outside any transaction of the caller.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand comd = conn.CreateCommand();
                comd.Connection = conn;

                try
                {
                    comd.CommandText = "select count(*) from RegrasFiscais where Codigo = @Codigo ";
                    comd.Parameters.Clear();
                    comd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an int, which makes the direct cast valid.
                    int a = (int)comd.ExecuteScalar();
                    if (a == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RegraFiscalDAL - Falha em ver se existe de regra fiscal. \n" + ex.Message);
                }
                return (existe);
            }
        }

        /// <summary>
        /// Validation errors and duplicate codes are rejected by exceptions before the write
        /// connection opens. On success the method returns an empty string.
        /// </summary>
        public static string Incluir(RegraFiscal regra)
        {
            string erro = Consistir(regra);
            if (!erro.Equals(""))
            {
                throw new Exception("RegraFiscalDAL - Erros detectados. \n" + erro);
            }
            if (Existe(regra.Codigo))
            {
                throw new Exception("RegraFiscalDAL - Já existe a regra.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // Disposing an uncommitted SqlTransaction rolls it back, so an exception before
                // Commit undoes both the header and the item writes.
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand comd = conn.CreateCommand())
                    {
                        // EditarItens reuses this command, so the transaction set here also covers
                        // the item statements.
                        comd.Transaction = trans;
                        try
                        {
                            string expl = "";
                            expl += " insert into RegrasFiscais ( ";
                            expl += " Codigo, ";
                            expl += " Nome ";
                            expl += " ) values ( ";
                            expl += " @Codigo, ";
                            expl += " @Nome ";
                            expl += " ) ";
                            comd.CommandText = expl;
                            comd.Parameters.Clear();
                            comd.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                            comd.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
                            comd.ExecuteNonQuery();
                            // Must come after the header insert, and it overwrites comd's text and
                            // parameters.
                            EditarItens(regra, comd);
                            trans.Commit();
                            // Runs after Commit, so a log entry is written only for a rule that
                            // was stored.
                            LoggDAL.Incluir("RegraFiscal", regra.Codigo, "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("RegraFiscalDAL - Falha na inclusão de regra fiscal. \n" + ex.Message);
                        }
                        return ("");
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same flow as Incluir but requires the rule to exist. It updates the header
        /// name and replaces the whole item set with regra.Itens, then returns Consistir's result,
        /// which is empty at this point.
        /// </summary>
        public static string Alterar(RegraFiscal regra)
        {
            string erro = Consistir(regra);
            if (!erro.Equals(""))
            {
                throw new Exception("RegraFiscalDAL - Erros detectados. \n" + erro);
            }
            if (!Existe(regra.Codigo))
            {
                throw new Exception("RegraFiscalDAL - Não existe a regra.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand comd = conn.CreateCommand())
                    {
                        comd.Transaction = trans;
                        try
                        {
                            string expl = "";
                            expl += " update RegrasFiscais set ";
                            expl += " Nome = @Nome ";
                            expl += " where Codigo = @Codigo ";
                            comd.CommandText = expl;
                            comd.Connection = conn;
                            comd.Parameters.Clear();
                            comd.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                            comd.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
                            comd.ExecuteNonQuery();
                            // Any stored item that is not in regra.Itens disappears, because
                            // EditarItens deletes every item row of the code before inserting.
                            EditarItens(regra, comd);
                            trans.Commit();
                            LoggDAL.Incluir("RegraFiscal", regra.Codigo, "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("RegraFiscalDAL - Falha na alteração de regra fiscal. \n" + ex.Message);
                        }
                        return (erro);
                    }
                }
            }
        }

        /// <summary>
        /// Needs only regra.Codigo; no validation runs here.
        /// </summary>
        public static string Excluir(RegraFiscal regra)
        {
            string erro = "";
            if (!Existe(regra.Codigo))
            {
                throw new Exception("RegraFiscalDAL - Não existe a regra.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand comd = conn.CreateCommand())
                    {
                        comd.Transaction = trans;
                        try
                        {
                            // Empties the caller's item list in memory, so the passed object has
                            // no items afterwards even if the delete fails.
                            regra.Itens.Clear();
                            // With an empty list, EditarItens only deletes the item rows, and it
                            // does so before the header delete within the same transaction.
                            EditarItens(regra, comd);
                            comd.CommandText = " delete from RegrasFiscais where Codigo = @Codigo; ";
                            comd.Parameters.Clear();
                            comd.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                            comd.ExecuteNonQuery();
                            trans.Commit();
                            LoggDAL.Incluir("RegraFiscal", regra.Codigo, "EXCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("RegraFiscalDAL - Falha na exclusão de regra fiscal. \n" + ex.Message);
                        }
                        return (erro);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the stored items of regra.Codigo with regra.Itens: one delete of all existing
        /// rows, then one insert per item in list order. The caller supplies a command already
        /// bound to an open connection and transaction, and must not rely on its text or parameters
        /// afterwards. Returns an empty string or throws.
        /// </summary>
        public static string EditarItens(RegraFiscal regra, SqlCommand command)
        {
            string erro = "";
            try
            {
                command.CommandText = " delete from RegrasFiscaisItens where RegraFiscal = @Codigo; ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                command.ExecuteNonQuery();

                // An empty list leaves the rule with no item rows, and no duplicate check is done
                // here.
                foreach (RegraFiscaItem item in regra.Itens)
                {
                    string expl = "";
                    expl += " insert into RegrasFiscaisItens ( ";
                    expl += " RegraFiscal, ";
                    expl += " Imposto, ";
                    expl += " Coluna, ";
                    expl += " TipoValor, ";
                    expl += " FlagSoma ";
                    expl += " ) values ( ";
                    expl += " @Codigo, ";
                    expl += " @Imposto, ";
                    expl += " @Coluna, ";
                    expl += " @TipoValor, ";
                    expl += " @FlagSoma ";
                    expl += " ) ";
                    command.CommandText = expl;
                    // Cleared on each pass because the command still holds the values of the
                    // previous statement.
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                    command.Parameters.Add(new SqlParameter("@Imposto", item.TipoImposto));
                    command.Parameters.Add(new SqlParameter("@Coluna", item.Coluna));
                    command.Parameters.Add(new SqlParameter("@TipoValor", item.TipoValor));
                    command.Parameters.Add(new SqlParameter("@FlagSoma", item.FlagSoma));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RegraFiscalDAL - Falha na edição de item de regra fiscal. \n" + ex.Message);
            }
            return (erro);
        }

        /// <summary>
        /// Runs every check and concatenates the messages, so all problems are reported at once; an
        /// empty result means valid. For example, a bad code plus one bad item column gives two
        /// lines.
        /// </summary>
        public static string Consistir(RegraFiscal regra)
        {
            string erro = "";
            erro += ConsistirCodigo(regra.Codigo);
            erro += ConsistirNome(regra.Nome);
            foreach (RegraFiscaItem item in regra.Itens)
            {
                erro += ConsistirTipoImposto(item.TipoImposto);
                erro += ConsistirTipoValor(item.TipoValor);
                erro += ConsistirColuna(item.Coluna);
                erro += ConsistirFlagSoma(item.FlagSoma);
            }
            return (erro);
        }

        public static string ConsistirCodigo(string x)
        {
            string erro = "";
            // The trimmed value must be 1 to 16 characters, using only digits and uppercase A–Z.
            // For example, "RF01" passes, while "rf01" and any 17-character code fail. A null code
            // throws here.
            if (!Regex.IsMatch((x.Trim()), @"(^[0-9A-Z]{1,16}$)"))
            {
                erro = "Código inválido. " + x + Environment.NewLine;
            }
            return (erro);
        }

        public static string ConsistirNome(string x)
        {
            string erro = "";
            // The cleaning changes only this local copy, which is used for the check and the
            // message; regra.Nome itself is left as it was.
            x = Util.LimparCaracteres(x);
            if (!Util.ConsistirAlfa(x, 40).Equals("")) erro = "Nome inválido. " + x + Environment.NewLine;
            return (erro);
        }

        public static string ConsistirTipoImposto(string x)
        {
            string erro = "";
            // Any non-empty result from Util.ConsistirFaixa against RegraFiscaItem.ImpostosValidos
            // counts as invalid. The next three checks follow the same pattern with their own
            // lists.
            if (!Util.ConsistirFaixa(x, RegraFiscaItem.ImpostosValidos).Equals("")) erro = "Tipo imposto inválido. " + x + Environment.NewLine;
            return (erro);
        }

        public static string ConsistirColuna(string x)
        {
            string erro = "";
            if (!Util.ConsistirFaixa(x, RegraFiscaItem.ColunasValidas).Equals("")) erro = "Coluna inválida. " + x + Environment.NewLine;
            return (erro);
        }

        public static string ConsistirTipoValor(string x)
        {
            string erro = "";
            if (!Util.ConsistirFaixa(x, RegraFiscaItem.ValoresValidos).Equals("")) erro = "Tipo valor inválido. " + x + Environment.NewLine;
            return (erro);
        }

        public static string ConsistirFlagSoma(string x)
        {
            string erro = "";
            if (!Util.ConsistirFaixa(x, RegraFiscaItem.OperacoesValidas).Equals("")) erro = "Operação inválida. " + x + Environment.NewLine;
            return (erro);
        }


        /// <summary>
        /// Recupera tabela para ComboBox
        /// </summary>
        public static DataSet GetCombo()
        {
            // Builds rows for a combo box. The display text is "name [code]" with both parts
            // trimmed, the value is the code without trailing blanks, and rows are ordered by
            // code. For example, Nome "Padrao " and code "R1 " give "Padrao [R1]" and "R1".
            DataSet result = new DataSet();
            string expl = "";
            expl += " select ";
            expl += " (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, ";
            expl += " rtrim(Codigo) as Codigo ";
            expl += " from RegrasFiscais ";
            expl += " order by RegrasFiscais.Codigo ";
            PesquisaDAL.Pesquisar(expl, result, null);
            return (result);
        }


    }
}
