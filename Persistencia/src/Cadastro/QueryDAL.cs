/*
 * Reads, checks, inserts, updates and deletes rows of the Queries table through Query objects, and
 * returns DataSets for combos, lists and arbitrary SQL text. The write methods first run the
 * per-field checks through Consistir(Query), then check whether the row exists with
 * Consistir(int), and only then open their own connection from RegraNegocio.Conexao. An empty
 * string return means success, and any other string is a message for the user. Database errors are
 * rethrown as a plain Exception whose text is a prefix plus the original message. Successful
 * writes are recorded through LoggDAL.Incluir, and the DataSet methods pass their SQL to
 * PesquisaDAL.Pesquisar.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;


namespace Persistencia.Cadastro
{
    public class QueryDAL
    {
        // ============================ Le Query ================================= //
        public static string Ler(Query local)
        {
            // Fills the passed Query in place from the row whose Seq equals local.Seq, and returns
            // "" when a row is found or a message when none is.
            string msg = "";

            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                dbcon.Open();
                SqlCommand cmd = dbcon.CreateCommand();
                cmd.Connection = dbcon;
                try
                {
                    string cmdtxt = " select top 1 \r\n" +
                                    "  Seq, \r\n" +
                                    "  Nome, \r\n" +
                                    "  Corpo, \r\n" +
                                    "  FuncionalidadeVirtual,\r\n" +
                                    "  Titulo\r\n" +
                                    " from Queries \r\n" +
                                    "where Seq = @Seq ";

                    cmd.CommandText = cmdtxt;
                    cmd.Parameters.Add(new SqlParameter("@Seq", local.Seq));
                    bool existe = false;
                    using (SqlDataReader rd = cmd.ExecuteReader())
                    {
                        // The select uses top 1, so this loop runs at most once, and existe
                        // records whether it ran.
                        while (rd.Read())
                        {
                            existe = true;
                            local.Seq = int.Parse(rd["Seq"].ToString());
                            local.Nome = rd["Nome"].ToString();
                            local.Corpo = rd["Corpo"].ToString();
                            // The FuncionalidadeVirtual column is carried in the Senha property,
                            // and Incluir and Alterar write Senha back to that same column, so a
                            // change to this mapping must be made in all three places.
                            local.Senha = rd["FuncionalidadeVirtual"].ToString();
                            local.Titulo = rd["Titulo"].ToString();
                        }
                    }
                    if (!existe)
                    {
                        // When no row matches, the other fields keep the values the caller set,
                        // but Senha is overwritten with this fixed value and the message is
                        // returned.
                        local.Senha = "1268";
                        msg = "Não existe a query. ";
                    }
                }
                catch (Exception ex)
                {
                    // Only the message text of the original exception is carried forward; the
                    // original is not attached as the inner exception.
                    throw new Exception("QueryDAL - Falha na leitura de Query. \n" + ex.Message);
                }
                return msg;
            }
        }
        // ============================ Consiste Query ================================= //
        public static string Consistir(int codigo)
        {
            // Returns "" when at least one row has this Seq and "Não existe a query." when the
            // count is zero, so callers read "" as "exists".
            string msg = "";
            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                dbcon.Open();
                SqlCommand cmd = dbcon.CreateCommand();
                cmd.Connection = dbcon;
                try
                {
                    string cmdtxt = "select count(*) from Queries where Seq = @Seq ";

                    cmd.CommandText = cmdtxt;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Seq", codigo));
                    // count(*) comes back from SQL Server as an int, which is why the direct cast
                    // works.
                    int cnt = (int)cmd.ExecuteScalar();
                    if (cnt == 0)
                    {
                        msg = "Não existe a query.";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("QueryDAL - Falha na leitura rápida de Query. \n" + ex.Message);
                }
                return msg;
            }
        }
        // ============================ Inclui Query ================================= //
        public static string Incluir(Query local)
        {
            // Field validation runs before any database access, and its messages are returned as
            // they are.
            string msg = Consistir(local);
            if (!msg.Equals(""))
            {
                return msg;
            }
            // Here "" means a row with this Seq already exists; for example, if Seq 5 is stored
            // and local.Seq is 5, the insert is refused.
            if (Consistir(local.Seq).Equals(""))
            {
                return "Já existe a query a ser incluída.";
            }

            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = dbcon.CreateCommand())
                {
                    dbcon.Open();
                    try
                    {
                        // Seq is not in the column list, so the value in local.Seq is not written,
                        // although the log entry below still records it.
                        string cmdtxt = "insert into Queries ( \r\n" +
                                        "   Nome,  \r\n" +
                                        "   Corpo, \r\n" +
                                        "   FuncionalidadeVirtual,\r\n" +
                                        "   Titulo\r\n" +
                                        ") Values ( \r\n" +
                                        "   @Nome, \r\n" +
                                        "   @Corpo, \r\n" +
                                        "   @FuncionalidadeVirtual ,\r\n" +
                                        "   @Titulo\r\n" +
                                        ") ";

                        cmd.CommandText = cmdtxt;
                        cmd.Parameters.Clear();
                        // On insert Nome is trimmed and upper-cased, while Alterar only trims it,
                        // so the same name can be stored in different case depending on the path.
                        // Calling Trim on a null field would throw here, inside the try, and the
                        // exception is wrapped.
                        cmd.Parameters.Add(new SqlParameter("@Nome", local.Nome.Trim().ToUpper()));
                        cmd.Parameters.Add(new SqlParameter("@Corpo", local.Corpo.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@FuncionalidadeVirtual", local.Senha.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Titulo", local.Titulo.Trim()));
                        cmd.ExecuteNonQuery();
                        // The log entry uses the trimmed name as the key, the action code "INCL"
                        // and local.Seq as the extra value.
                        LoggDAL.Incluir("Query", local.Nome.Trim(), "INCL", local.Seq.ToString());
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("QueryDAL - Falha na inclusão de Query. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }
        // ============================ Altera Query ================================= //
        public static string Alterar(Query qy)
        {
            // Validation happens first, as in Incluir; the existence test below is the reverse of
            // the one in Incluir, so the update goes ahead only when the row exists.
            string msg = Consistir(qy);
            if (!msg.Equals(""))
            {
                return msg;
            }
            // A non-empty result means the count was zero, so the update is refused before a
            // connection is opened.
            if (!Consistir(qy.Seq).Equals(""))
            {
                return "Não existe a query.";
            }
            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = dbcon.CreateCommand())
                {
                    dbcon.Open();
                    try
                    {
                        string cmdtxt = " update Queries set \r\n" +
                                        "   Corpo = @Corpo, \r\n" +
                                        "   Nome = @Nome, \r\n" +
                                        "   FuncionalidadeVirtual = @Senha,\r\n" +
                                        "   Titulo = @Titulo\r\n" +
                                        " where Seq = @Seq ";
                        cmd.CommandText = cmdtxt;
                        cmd.Connection = dbcon;
                        cmd.Parameters.Add(new SqlParameter("@Seq", qy.Seq));
                        cmd.Parameters.Add(new SqlParameter("@Nome", qy.Nome.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Corpo", qy.Corpo.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Senha", qy.Senha.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Titulo", qy.Titulo.Trim()));
                        cmd.ExecuteNonQuery();
                        // Updates are logged by Seq with action "ALTE", unlike inserts, which are
                        // logged by name.
                        LoggDAL.Incluir("Query", qy.Seq.ToString(), "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("QueryDAL - Falha na alteração de Query. \n" + ex.Message);
                    }

                    // msg is always "" at this point, because any non-empty validation result
                    // returned earlier.
                    return msg;
                }
            }
        }

        // ============================ Excluir Query ================================= //
        public static string Excluir(Query qy)
        {
            string msg = "";

            // Deletion only checks that the row exists; the field checks are not applied, so a
            // Query holding just a Seq is enough.
            if (!Consistir(qy.Seq).Equals(""))
            {
                return "Não existe a query.";
            }

            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = dbcon.CreateCommand())
                {
                    dbcon.Open();
                    try
                    {
                        string cmdtxt = " delete from Queries where Seq = @Seq ";
                        cmd.CommandText = cmdtxt;
                        cmd.Parameters.Add(new SqlParameter("@Seq", qy.Seq));
                        cmd.ExecuteNonQuery();
                        // Logged by Seq with action "EXCL".
                        LoggDAL.Incluir("Query", qy.Seq.ToString(), "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("QueryDAL - Falha na exclusão de Query com código " + qy.Seq.ToString().Trim() + "\n" + ex.Message);
                    }
                    return msg;
                }
            }
        }

        // ============================ Consistir Query ================================= //
        public static string Consistir(Query query)
        {
            // Every check runs, and their messages are concatenated, each ending with a newline.
            // For example, an invalid Nome together with an invalid Titulo gives two lines, so the
            // caller sees all failing fields at once.
            string msg = "";
            msg += ConsistirId(query.Seq.ToString());
            msg += ConsistirNome(query.Nome);
            msg += ConsistirCorpo(query.Corpo);
            msg += ConsistirSenha(query.Senha);
            msg += ConsistirTitulo(query.Titulo);
            return msg;
        }
        // ============================ Consistir ID ================================= //
        public static string ConsistirId(string codigo)
        {
            string msg = "";
            // Seq is turned into text and checked with Util.ConsistirNum; any non-empty result
            // marks it invalid, and the offending value is added to the message.
            if (!Util.ConsistirNum(codigo, 0).Equals(""))
                msg = "Id da query inválido inválido. " + codigo + System.Environment.NewLine;
            return msg;
        }
        // ============================ Consistir Nome ================================= //
        public static string ConsistirNome(string x)
        {
            string msg = "";
            // Nome goes through Util.ConsistirAlfa with 80, and any non-empty result is reported
            // with the rejected value.
            if (!Util.ConsistirAlfa(x, 80).Equals(""))
                msg = "Nome da query inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        // ============================ Consistir Corpo ================================= //
        public static string ConsistirCorpo(string x)
        {
            string msg = "";
            // Corpo uses the same ConsistirAlfa check as Nome, but with 8000.
            if (!Util.ConsistirAlfa(x, 8000).Equals(""))
                msg = "Corpo da query inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        // ============================ Consistir Senha ================================= //
        public static string ConsistirSenha(string x)
        {
            string msg = "";
            // Senha, which is stored in FuncionalidadeVirtual, uses ConsistirAlfaBranco with 30
            // rather than the ConsistirAlfa used for Nome and Corpo.
            if (!Util.ConsistirAlfaBranco(x, 30).Equals(""))
                msg = "Senha inválida. " + x + System.Environment.NewLine;
            return msg;
        }
        // ============================ Consistir Titulo ================================= //
        public static string ConsistirTitulo(string x)
        {
            string msg = "";
            // Titulo also uses ConsistirAlfaBranco, with 60.
            if (!Util.ConsistirAlfaBranco(x, 60).Equals(""))
                msg = "Título inválido. " + x + System.Environment.NewLine;
            return msg;
        }

        // ============================ Combo Dataset ================================= //
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            // Returns trimmed names under the column Nome and Seq under the alias Codigo, ordered
            // by Seq, as the pair a combo list needs.
            string cmdtxt = "select \r\n" +
                            "  RTRIM(Nome) as Nome, \r\n" +
                            "  Seq as Codigo \r\n" +
                            "from Queries \r\n" +
                            "order by Seq ";

            PesquisaDAL.Pesquisar(cmdtxt, ds, null);
            return ds;
        }
        // ============================ Query Dataset ================================= //
        public static DataSet GetReader(string query)
        {
            DataSet ds = new DataSet();
            // Runs the given SQL text unchanged, with null as the third argument, and returns
            // whatever tables Pesquisar puts into the DataSet.
            PesquisaDAL.Pesquisar(query, ds, null);
            return ds;
        }
        // ============================ Lista Dataset ================================= //
        public static DataSet GetLista()
        {
            DataSet ds = new DataSet();
            // The list returns Seq with trailing-trimmed Nome and Corpo, ordered by Seq; the
            // Titulo and FuncionalidadeVirtual columns are left out.
            string cmdtxt = "select \r\n" +
                "    Seq, \r\n" +
                "    rtrim(Nome) as Nome, \r\n" +
                "    rtrim(Corpo) as Corpo\r\n" +
                " from Queries\r\n" +
                "order by Seq";

            PesquisaDAL.Pesquisar(cmdtxt, ds, null);
            return ds;
        }
    } // Fim DAL de Query
} // Fim Namespace
