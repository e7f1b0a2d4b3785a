/*
 * Reads, validates and writes CEST records kept in table Cest, together with their NCM links in
 * table CestNCM, on SQL Server through Microsoft.Data.SqlClient. Public entry points open their
 * own connection from RegraNegocio.Conexao, while Ler and EditarNCM also take a caller's
 * SqlCommand so they run on that command's connection and transaction. Incluir and Alterar first
 * run Consistir and Existe on separate connections, then write the header row and call EditarNCM
 * in one transaction, commit, and log through LoggDAL. Failures are rethrown as a new Exception
 * whose message is a "CestDAL - ..." prefix plus the inner message text.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using System;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state beyond the database itself.
    /// </summary>
    public class CestDAL
    {
        // COMANDOS DE LEITURA **************************************************
        public static string Ler(Cest cest)
        {
            // Opens a fresh connection just for the read and hands its command to the overload
            // below; an empty return means the CEST was found and loaded into the passed object.
            string Retorno = "";
            // The using block closes the connection when the method returns or throws.
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    Retorno = Ler(cest, command);
                }
                catch (System.Exception e)
                {
                    // Errors already wrapped by the overload get a second prefix, so a failed read
                    // reports "CestDAL - Falha na leitura conectada de Cest. \nCestDAL - Falha na
                    // leitura de Cest. \n" followed by the original message.
                    throw new System.Exception("CestDAL - Falha na leitura conectada de Cest. \n" + e.Message);
                }
                return Retorno;
            }
        }

        public static string Ler(Cest cest, SqlCommand command)
        {
            // Fills the passed cest in place: header fields are overwritten from the row, and NCMs
            // are appended to whatever cest.NCM already holds, since the list is not cleared.
            // Because it runs on the caller's command, it sees rows written earlier in that
            // command's transaction.
            string Retorno = "";
            try
            {
                //Le a Cest
                string SQL = "";
                SQL += " select top 1 ";
                SQL += " Cest.Codigo, ";
                SQL += " Cest.Descricao, ";
                SQL += " Cest.Validade ";
                SQL += "   from Cest ";
                SQL += "  where Cest.Codigo = @Codigo ";
                command.CommandText = SQL;
                // The command can arrive from a caller with parameters left from an earlier
                // statement, so they are cleared before adding @Codigo.
                command.Parameters.Clear();
                // The code is trimmed before the lookup; a null Codigo throws here and is reported
                // through the catch below.
                command.Parameters.Add(new SqlParameter("@Codigo", cest.Codigo.Trim()));
                bool LocalizouCest = false;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // With top 1 the loop body runs at most once, so LocalizouCest only records
                    // whether a row came back.
                    while (reader.Read())
                    {
                        LocalizouCest = true;
                        // The key is replaced by the stored value, trimmed and upper-cased, and
                        // later steps use that value rather than the caller's text.
                        cest.Codigo = reader["Codigo"].ToString().Trim().ToUpper();
                        cest.Descricao = reader["Descricao"].ToString().Trim();
                        // The date goes through a string and DateTime.Parse under the current
                        // culture; a NULL column gives an empty string, Parse throws, and the read
                        // fails.
                        cest.Validade = DateTime.Parse(reader["Validade"].ToString());
                    }
                }
                //Le as NCMs da CEST
                if (LocalizouCest)
                {
                    // The join with NCM returns only links whose NCM code also has a row in NCM; a
                    // CestNCM row pointing at a missing NCM is left out of the list.
                    SQL = " select CestNCM.NCM, NCM.Nome from CestNCM, NCM where CestNCM.Cest = @Codigo and NCM.Codigo = CestNCM.NCM ";
                    command.CommandText = SQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", cest.Codigo.Trim()));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {

                            NCM ncm = new NCM();
                            ncm.Codigo = reader["NCM"].ToString().Trim().ToUpper();
                            ncm.Nome = reader["Nome"].ToString().Trim().ToUpper();
                            cest.NCM.Add(ncm);
                        }
                    }
                }
                // Not finding the header is not an exception: the caller gets this message and the
                // object keeps its original fields.
                if (!LocalizouCest)
                {
                    Retorno = "Não existe a CEST " + cest.Codigo;
                }

            }
            catch (System.Exception e)
            {
                throw new System.Exception("CestDAL - Falha na leitura de Cest. \n" + e.Message);
            }
            return Retorno;
        }

        // COMANDOS DE CONSULTA RAPIDA ******************************************

        public static bool Existe(string codCest)
        {
            // Starts as true and becomes false only when the count is zero, so any number of
            // matching rows counts as existing.
            bool Retorno = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    command.CommandText = "select count(*) from Cest where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    // Unlike Ler, the code is passed untrimmed, so " 123" and "123" can give
                    // different answers here.
                    command.Parameters.Add(new SqlParameter("@Codigo", codCest));
                    // count(*) comes back as an int, which makes the direct cast valid.
                    int Num = (int)command.ExecuteScalar();
                    if (Num == 0)
                    {
                        Retorno = false;
                    }
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("CestDAL - Falha na leitura rápida de cest. \n" + e.Message);
                }
                return Retorno;
            }
        }

        public static bool Existe(string codCest, string codNCM)
        {
            // Checks a single CEST and NCM pair in CestNCM, using the same zero-count rule as the
            // one-argument Existe.
            bool Retorno = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    command.CommandText = "select count(*) from CestNCM where Cest = @Cest and NCM = @NCM";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Cest", codCest));
                    command.Parameters.Add(new SqlParameter("@NCM", codNCM));
                    int Num = (int)command.ExecuteScalar();
                    if (Num == 0)
                    {
                        Retorno = false;
                    }
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("CestDAL - Falha na leitura rápida de dupla cest com NCM. \n" + e.Message);
                }
                return Retorno;
            }
        }

        // COMANDOS DE ESCRITA **************************************************
        /// <summary>
        /// Inclui um cest, com suas NCMs
        /// </summary>
        /// <param name="cest">Cest carregado</param>
        /// <returns>String descritiva do resultado</returns>
        public static string Incluir(Cest cest)
        {
            // Consistir concatenates every validation message, so a non-empty result lists all
            // problems at once in the exception text.
            string Retorno = Consistir(cest);
            if (!Retorno.Equals(""))
            {
                throw new System.Exception("CestDAL - Erros detectados.\n" + Retorno);
            }
            // This check runs on its own connection before the transaction opens, so it is not
            // part of the atomic write below.
            if (Existe(cest.Codigo))
            {
                throw new System.Exception("CestDAL - Já existe a CEST.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                // The header insert and every link change from EditarNCM share this transaction;
                // if anything throws before Commit, disposing the transaction rolls back all of
                // them.
                using (SqlTransaction trn = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        // SqlClient refuses to run a command on a connection with a pending local
                        // transaction unless the command is enlisted in it, so this assignment
                        // must come before any ExecuteNonQuery.
                        command.Transaction = trn;
                        try
                        {
                            string SQL = "";
                            //inclui o cabeçalho
                            SQL += " insert into Cest ( ";
                            SQL += " Codigo, ";
                            SQL += " Descricao, ";
                            SQL += " Validade ";
                            SQL += " ) Values ( ";
                            SQL += " @Codigo, ";
                            SQL += " @Descricao, ";
                            SQL += " @Validade ";
                            SQL += " ) ";
                            command.CommandText = SQL;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", cest.Codigo));
                            command.Parameters.Add(new SqlParameter("@Descricao", cest.Descricao));
                            command.Parameters.Add(new SqlParameter("@Validade", cest.Validade));
                            command.ExecuteNonQuery();
                            // Inside the same transaction, EditarNCM reads back the header just
                            // inserted and finds no links, so each NCM in cest.NCM becomes an
                            // insert.
                            EditarNCM(cest, command);
                            trn.Commit();
                            // Logging happens after Commit; an error raised here is still caught
                            // and reported as an inclusion failure although the rows are already
                            // committed.
                            LoggDAL.Incluir("Cest", cest.Codigo, "INCL", "");
                        }
                        catch (System.Exception e)
                        {
                            throw new System.Exception("CestDAL - Falha na inclusão de cest. \n" + e.Message);
                        }
                    }
                }
            }
            // Only an empty Retorno gets this far, since any validation message has already
            // thrown.
            return Retorno;
        }

        /// <summary>
        /// Altera um cest, com suas NCMs
        /// </summary>
        /// <param name="cest">Cest carregada</param>
        /// <returns>String descritiva do resultado</returns>
        public static string Alterar(Cest cest)
        {
            // Same validation as Incluir, but the CEST must already exist instead of being new.
            string Retorno = Consistir(cest);
            if (!Retorno.Equals(""))
            {
                throw new System.Exception("CestDAL - Erros detectados.\n" + Retorno);
            }
            if (!Existe(cest.Codigo))
            {
                throw new System.Exception("CestDAL - Não existe a Cest.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction trn = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Transaction = trn;
                        try
                        {
                            string SQL = "";
                            //Altera o cabeçalho
                            SQL += " update Cest set ";
                            // Codigo is the row key and is only used in the where clause, so the
                            // code itself cannot be changed through this method.
                            SQL += " Descricao = @Descricao, ";
                            SQL += " Validade = @Validade ";
                            SQL += " where Codigo = @Codigo ";
                            command.CommandText = SQL;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", cest.Codigo));
                            command.Parameters.Add(new SqlParameter("@Descricao", cest.Descricao));
                            command.Parameters.Add(new SqlParameter("@Validade", cest.Validade));
                            command.ExecuteNonQuery();                            
                            // EditarNCM compares the links already stored with cest.NCM and
                            // applies only the differences, all within this transaction.
                            EditarNCM(cest, command);
                            trn.Commit();
                            // As in Incluir, the log entry is written after the commit and outside
                            // the transaction.
                            LoggDAL.Incluir("Cest", cest.Codigo, "ALTE", "");
                        }
                        catch (System.Exception e)
                        {
                            throw new System.Exception("CestDAL - Falha na alteração de cest. \n" + e.Message);
                        }
                        return Retorno;
                    }
                }
            }
        }

        /// <summary>
        /// Exclui um cest
        /// </summary>
        /// <param name="cest">Cest a ser excluida</param>
        /// <returns>Retorno em branco</returns>
        public static string Excluir(Cest cest)
        {
            // No Consistir run here: only the CEST code has to exist, and the other fields of the
            // object are not used.
            string Retorno = "";
            //Efetua as consistencias iniciais de Cest
            if (!Existe(cest.Codigo))
            {
                throw new System.Exception("CestDAL - Não existe a Cest.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction trn = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Transaction = trn;
                        try
                        {
                            //exclui as NCM
                            command.CommandText = " delete from CestNCM where Cest = @Codigo ";
                            // Link rows are deleted before the header in the same transaction, so
                            // committing leaves no CestNCM rows for this code.
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", cest.Codigo));
                            command.ExecuteNonQuery();
                            //exclui o cabeçalho
                            command.CommandText = " delete from Cest where Codigo = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", cest.Codigo));
                            command.ExecuteNonQuery();
                            trn.Commit();
                            // The log entry uses "EXCL" and, like the other writes, is written
                            // after the commit.
                            LoggDAL.Incluir("Cest", cest.Codigo, "EXCL", "");
                        }
                        catch (System.Exception e)
                        {
                            throw new System.Exception("CestDAL - Falha na exclusão de cest. \n" + e.Message);
                        }
                        return Retorno;
                    }
                }
            }
        }

        public static string EditarNCM(Cest cest, SqlCommand command)
        {
            // Makes stored links match the edited list by NCM code. Example: stored {A, B} and
            // edited {B, C} delete A (when no product uses it), insert C and leave B alone. It
            // needs a command already bound to an open connection and, when one is pending, to its
            // transaction.
            string retorno = "";
            string SQL = "";
            //Le as NCMs gravadas no banco de dados para a CEST
            Cest cestGravado = new Cest();
            cestGravado.Codigo = cest.Codigo;
            // The read goes into a separate Cest object so the caller's list is not touched; its
            // result ("" or the not-found message) is returned as is, and when nothing is found
            // the stored list is empty and every edited NCM is inserted.
            retorno = Ler(cestGravado, command);

            //Carregar as duplas no banco de dados
            try
            {
                //Exclui fisicamente duplas que estão no objeto gravado, mas que nao está na cest editada
                foreach (NCM ncmGravada in cestGravado.NCM)
                {
                    bool Achou = false;
                    foreach (NCM ncm in cest.NCM)
                    {
                        // The match is ordinal and case-sensitive, while Ler upper-cases stored
                        // codes, so an edited code has to be in the same case as the stored one to
                        // count as the same NCM.
                        if (ncm.Codigo.Equals(ncmGravada.Codigo))
                        {
                            Achou = true;
                            break;
                        }
                    }
                    if (!Achou)
                    {
                        SQL = "";
                        SQL += " delete from CestNCM ";
                        SQL += "  where  Cest = @Cest ";
                        SQL += "    and  NCM = @NCM ";
                        // The subquery blocks the delete while any row in Produtos uses this CEST
                        // with this NCM; the link then stays in place and no error is raised.
                        SQL += "    and  (select count(*) from Produtos where Produtos.Cest = @Cest and Produtos.NCM = CestNCM.NCM) = 0 ";
                        command.CommandText = SQL;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Cest", cest.Codigo));
                        command.Parameters.Add(new SqlParameter("@NCM", ncmGravada.Codigo));
                        command.ExecuteNonQuery();
                    }
                }
                //inclui fisicamente duplas que estão no objeto editado, mas que nao está no gravado
                foreach (NCM ncm in cest.NCM)
                {
                    bool Achou = false;
                    foreach (NCM ncmGravada in cestGravado.NCM)
                    {
                        if (ncm.Codigo.Equals(ncmGravada.Codigo))
                        {
                            Achou = true;
                            break;
                        }
                    }
                    if (!Achou)
                    {
                        SQL = "";
                        SQL += " insert into CestNCM ( ";
                        SQL += " Cest, ";
                        SQL += " NCM ";
                        SQL += " ) values ( ";
                        SQL += " @Cest, ";
                        SQL += " @NCM ";
                        SQL += " ) ";
                        command.CommandText = SQL;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Cest", cest.Codigo));
                        command.Parameters.Add(new SqlParameter("@NCM", ncm.Codigo));
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception("CestDAL - Falha na edição de dupla Cest e NCM. \n" + e.Message);
            }
            return retorno;
        }


        /// <summary>
        /// Inclui fisicamente uma dupla CEST x NCM
        /// </summary>
        /// <param name="cest">Cest carregado</param>
        /// <param name="ncm">NCM carregado</param>
        /// <returns>Retorno em branco</returns>
        public static string IncluirDupla(string cest, string ncm)
        {
            // Inserts one link on its own connection with no transaction and no log entry; both
            // codes must exist, but an existing identical pair is not looked for first.
            string Retorno = "";

            if (!Existe(cest))
            {
                throw new System.Exception("CestDAL - Não existe a CEST.");
            }
            // The NCM check uses NCMDAL.Existe, which opens its own connection.
            if (!NCMDAL.Existe(ncm))
            {
                throw new System.Exception("CestDAL - Não existe a NCM.");
            }
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlCommand command = conexao.CreateCommand())
                {
                    try
                    {
                        string SQL = "";
                        SQL += " insert into CestNCM ( ";
                        SQL += " Cest, ";
                        SQL += " NCM ";
                        SQL += " ) values ( ";
                        SQL += " @Cest, ";
                        SQL += " @NCM ";
                        SQL += " ) ";
                        command.CommandText = SQL;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Cest", cest));
                        command.Parameters.Add(new SqlParameter("@NCM", ncm));
                        command.ExecuteNonQuery();
                    }
                    catch (System.Exception e)
                    {
                        throw new System.Exception("CestDAL - Falha na inclusão de dupla cest e ncm. \n" + e.Message);
                    }
                }
            }
            return Retorno;
        }

        // CONSISTIR ************************************************************

        /// <summary>
        /// Consiste o Cest
        /// </summary>
        /// <param name="cest">Cest carregado</param>
        /// <returns>Os motivos das inconsistencias, em branco se o Cest é valido</returns>
        public static string Consistir(Cest cest)
        {
            // Empty result means valid; each check adds its own message ending in a newline, so
            // several failures appear one per line.
            string Retorno = "";
            //Consiste cest
            Retorno += ConsistirCodigo(cest.Codigo);
            Retorno += ConsistirDescricao(cest.Descricao);
            // The date is turned into text with the current culture before being checked by
            // Util.ConsistirData.
            Retorno += ConsistirValidade(cest.Validade.ToString());
            // Each NCM costs one database lookup through ConsistirNCM, so a CEST with many NCMs
            // makes many round trips.
            foreach (NCM ncm in cest.NCM)
            {
                Retorno += ConsistirNCM(ncm.Codigo);
            }

            return Retorno;
        }

        public static string ConsistirCodigo(string codigo)
        {
            string Retorno = "";
            // After trimming, the code must be 1 to 7 characters, each a digit or an uppercase
            // ASCII letter: "0100100" passes, while "01.001.00" (dots), "12345678" (eight
            // characters) and "01a" (lower case) fail; a null code throws.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,7}$)"))
            {
                // The message shows the code as received, untrimmed.
                Retorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return Retorno;
        }

        public static string ConsistirNCM(string codNCM)
        {
            string Retorno = "";
            if (!NCMDAL.Existe(codNCM))
            {
                // There is no space between the text and the code, so NCM "1234" gives "Não existe
                // NCM.1234".
                Retorno = "Não existe NCM." + codNCM + Environment.NewLine;
            }
            return Retorno;
        }

        public static string ConsistirDescricao(string descricao)
        {
            // Any non-empty result from Util.ConsistirAlfa is replaced by this generic message, so
            // its own wording never reaches the caller.
            string Retorno = Util.ConsistirAlfa(descricao, 512);
            if (!Retorno.Equals(""))
            {
                Retorno = "Descrição Inválida. " + descricao + Environment.NewLine;
            }
            return Retorno;
        }
        public static string ConsistirValidade(string dat)
        {
            // As with the description, only whether Util.ConsistirData returns an empty string
            // matters here.
            string Retorno = Util.ConsistirData(dat);
            if (!Retorno.Equals(""))
            {
                Retorno = "Data de validade inválida. " + dat + Environment.NewLine;
            }
            return Retorno;
        }

        public static string GetCombo()
        {
            string Retorno = "";
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("CestDAL - Falha na leitura iniciante de Cest. \n" + e.Message);
                }

                return Retorno;
            }

        }
    }
}
