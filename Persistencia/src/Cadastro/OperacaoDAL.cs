/*
 * Reads, validates, inserts, updates and deletes rows of the Operacoes table. It also builds the
 * DataSets used to fill selection lists and moves references from one operation code to another in
 * the MV and Pedidos tables. Incluir and Alterar first run Consistir, whose per-field checks join
 * their messages into one string, and then Existe, before writing inside a transaction and logging
 * through LoggDAL. Each public method that needs the database opens its own connection from
 * RegraNegocio.Conexao, except the Ler overload that takes an existing command. The list of
 * transactions comes from the in-memory Operacao.Transacoes table rather than from the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using _Util = Modelo._Util;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// All members are static and no state is held between calls, so every method works only from
    /// its arguments, the connection string and Operacao's static tables.
    /// </summary>
    public class OperacaoDAL
    {
        /// <summary>
        /// Opens a connection and hands a fresh command to the two-argument Ler, returning that
        /// overload's message unchanged.
        /// </summary>
        public static string Ler(Operacao operacao)
        {
            string x = "";
            using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                oConexao.Open();
                SqlCommand command = oConexao.CreateCommand();
                command.Connection = oConexao;
                x = Ler(operacao, command);
                return x;
            }
        }
        /// <summary>
        /// Fills the given Operacao in place from the row whose Codigo equals operacao.Id. It
        /// returns an empty string on success and a "not found" message when no row matches, and
        /// wraps any exception with this class's prefix. Taking a command lets a caller reuse an
        /// open connection or transaction.
        /// </summary>
        public static string Ler(Operacao operacao, SqlCommand command)
        {
            string mensagem = "";
            try
            {
                // FatoNome is worked out in SQL from the three-letter Fato code. Any code not
                // listed, including NULL, falls to the else branch and reads as 'Saída'.
                string sql = " select top 1 \r\n" +
                    "   Codigo, \r\n" +
                    "   Nome, \r\n" +
                    "   Fato, \r\n" +
                    "   case \r\n" +
                    "       when Fato = 'ENT' then 'Entrada' \r\n" +
                    "       when Fato = 'SAI' then 'Saída' \r\n" +
                    "       when Fato = 'SIN' then 'Saída Interna' \r\n" +
                    "       when Fato = 'EIN' then 'Entrada Interna' \r\n" +
                    "       when Fato = 'STF' then 'Saída Transf' \r\n" +
                    "       when Fato = 'ETF' then 'Entrada Transf' \r\n" +
                    "     else 'Saída' \r\n" +
                    "   end as FatoNome, \r\n" +
                    "   Transacao, \r\n" +
                    "   XComissao, \r\n" +
                    "   NaturezaOperacao,\r\n" +
                    "   NaturezaFinanceira\r\n" +
                    " from Operacoes \r\n" +
                    "where Codigo = @Codigo ";
                command.CommandText = sql;
                // Clears the parameters first so that a command reused by the caller does not keep
                // an earlier @Codigo or other parameters.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", operacao.Id));
                // With top 1 the loop body runs at most once; bLeu records whether that row was
                // found.
                bool bLeu = false;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        bLeu = true;
                        operacao.Id = reader["Codigo"].ToString().Trim();
                        operacao.Nome = reader["Nome"].ToString().Trim();
                        operacao.Fato = reader["Fato"].ToString().Trim();
                        operacao.FatoNome = reader["FatoNome"].ToString().Trim();
                        // XComissao goes through ToString and back through decimal.Parse. A NULL
                        // column gives an empty string, which Parse rejects, and that surfaces as
                        // the wrapped read failure.
                        operacao.XComissao = decimal.Parse(reader["XComissao"].ToString());
                        operacao.Transacao = reader["Transacao"].ToString().Trim();
                        operacao.NaturezaOperacao = reader["NaturezaOperacao"].ToString().Trim();
                        operacao.NaturezaFinanceira = reader["NaturezaFinanceira"].ToString().Trim();
                    }
                }
                // The Id is not reset when nothing is read, so the message shows the code that was
                // looked up.
                if (!bLeu)
                {
                    mensagem = "Não existe operação " + operacao.Id;
                }
            }
            catch (Exception erro)
            {
                throw new Exception("OperacaoDAL - Falha na leitura de operação. \n" + erro.Message);
            }
            return mensagem;
        }
        /// <summary>
        /// Returns false only when count(*) is exactly zero. The code is trimmed before the
        /// comparison, and a null code throws inside the try, so it comes back as the wrapped
        /// exception.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool bExiste = true;
            using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                oConexao.Open();
                SqlCommand command = oConexao.CreateCommand();
                command.Connection = oConexao;
                try
                {
                    command.CommandText = "select count(*) from Operacoes where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo.Trim()));
                    // count(*) comes back from ExecuteScalar as a boxed int, so the direct cast
                    // holds.
                    int resultado = (int)command.ExecuteScalar();
                    if (resultado == 0)
                    {
                        bExiste = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("OperacaoDAL - Falha em ver se existe de operação. \n" + erro.Message);
                }
                return (bExiste);
            }
        }
        /// <summary>
        /// Validation and the duplicate check both happen before the connection for the insert is
        /// opened. Each of them may open connections of its own, through Existe and
        /// NaturezaDAL.Existe.
        /// </summary>
        public static string Incluir(Operacao operacao)
        {
            // Consistir returns all field errors at once, so the exception lists every invalid
            // field rather than only the first.
            string mens = Consistir(operacao);
            if (!mens.Equals(""))
            {
                throw new Exception("OperacaoDAL - Erros detectados \n" + mens);
            }
            if (Existe(operacao.Id))
            {
                throw new Exception("OperacaoDAL - Já existe a operação.");
            }
            using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                oConexao.Open();
                using (SqlTransaction transacao = oConexao.BeginTransaction())
                using (SqlCommand command = oConexao.CreateCommand())
                {
                    // The command is bound to the transaction, because SQL Server rejects a
                    // command on a connection with a pending local transaction unless its
                    // Transaction is set.
                    command.Transaction = transacao;
                    try
                    {
                        string comando = "";
                        comando += " insert into Operacoes ( ";
                        comando += "  Codigo, ";
                        comando += "  Nome, ";
                        comando += "  Fato, ";
                        comando += "  XComissao, ";
                        comando += "  Transacao, ";
                        comando += "  NaturezaOperacao, ";
                        comando += "  NaturezaFinanceira ";
                        comando += "  ) Values ( ";
                        comando += "  @Codigo, ";
                        comando += "  @Nome, ";
                        comando += "  @Fato, ";
                        comando += "  @XComissao, ";
                        comando += "  @Transacao, ";
                        comando += "  @NaturezaOperacao, ";
                        comando += "  @NaturezaFinanceira ";
                        comando += ")";
                        command.CommandText = comando;
                        command.Parameters.Add(new SqlParameter("@Codigo", operacao.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", operacao.Nome));
                        command.Parameters.Add(new SqlParameter("@Fato", operacao.Fato));
                        command.Parameters.Add(new SqlParameter("@XComissao", operacao.XComissao));
                        // Transacao is stored in upper case, which matches the case-insensitive
                        // lookup in ConsistirTransacao and the upper() used by GetTable.
                        command.Parameters.Add(new SqlParameter("@Transacao", operacao.Transacao.ToUpper()));
                        command.Parameters.Add(new SqlParameter("@NaturezaOperacao", operacao.NaturezaOperacao));
                        command.Parameters.Add(new SqlParameter("@NaturezaFinanceira", operacao.NaturezaFinanceira));
                        command.ExecuteNonQuery();
                        // Commit comes before the log call, so the inserted row stays even if
                        // LoggDAL.Incluir then throws, and that error is reported as an inclusion
                        // failure.
                        transacao.Commit();
                        LoggDAL.Incluir("Operacao", operacao.Id, "INCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("OperacaoDAL - Falha na inclusão de operação. \n" + erro.Message);
                    }
                    return ("");
                }
            }
        }
        /// <summary>
        /// Updates every column except the code, including the commission factor XComissao.
        /// </summary>
        public static string Alterar(Operacao operacao)
        {
            // The same validation as Incluir, but here the row must already exist. Codigo is only
            // used in the where clause, so this cannot rename an operation; the three-argument
            // Alterar handles code changes.
            string mens = Consistir(operacao);
            if (!mens.Equals(""))
            {
                throw new Exception("OperacaoDAL - Erros detectados \n" + mens);
            }
            if (!Existe(operacao.Id))
            {
                throw new Exception("OperacaoDAL - Não existe a operação.");
            }
            using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                oConexao.Open();
                using (SqlTransaction transacao = oConexao.BeginTransaction())
                using (SqlCommand command = oConexao.CreateCommand())
                {
                    command.Transaction = transacao;
                    try
                    {
                        string comando = "";
                        comando += " update Operacoes set ";
                        comando += " Nome = @Nome, ";
                        comando += " Fato = @Fato, ";
                        comando += " XComissao = @XComissao, ";
                        comando += " Transacao = @Transacao, ";
                        comando += " NaturezaOperacao = @NaturezaOperacao, ";
                        comando += " NaturezaFinanceira = @NaturezaFinanceira ";
                        comando += " where Codigo = @Codigo ";
                        command.CommandText = comando;
                        // Parameters are added in a different order from their use in the SQL
                        // text, which is fine because SqlClient binds them by name.
                        command.Parameters.Add(new SqlParameter("@Codigo", operacao.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", operacao.Nome));
                        command.Parameters.Add(new SqlParameter("@Fato", operacao.Fato));
                        command.Parameters.Add(new SqlParameter("@XComissao", operacao.XComissao));
                        command.Parameters.Add(new SqlParameter("@Transacao", operacao.Transacao.ToUpper()));
                        command.Parameters.Add(new SqlParameter("@NaturezaOperacao", operacao.NaturezaOperacao));
                        command.Parameters.Add(new SqlParameter("@NaturezaFinanceira", operacao.NaturezaFinanceira));
                        command.ExecuteNonQuery();
                        transacao.Commit();
                        LoggDAL.Incluir("Operacao", operacao.Id, "ALTE", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("OperacaoDAL - Falha na alteração de operação. \n" + erro.Message);
                    }
                    return (mens);
                }
            }
        }
        /// <summary>
        /// Deletion checks only existence and skips Consistir, so a row holding invalid data can
        /// still be removed. It returns an empty string on success and throws on any failure.
        /// </summary>
        public static string Excluir(Operacao operacao)
        {
            string mens = "";
            if (!Existe(operacao.Id))
            {
                throw new Exception("OperacaoDAL - Não existe a operação.");
            }
            using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                oConexao.Open();
                using (SqlTransaction transacao = oConexao.BeginTransaction())
                using (SqlCommand command = oConexao.CreateCommand())
                {
                    command.Transaction = transacao;
                    try
                    {
                        command.CommandText = " delete from Operacoes where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", operacao.Id));
                        command.ExecuteNonQuery();
                        // The "EXCL" log entry is written only after a successful commit, the same
                        // pattern as Incluir ("INCL") and Alterar ("ALTE").
                        transacao.Commit();
                        LoggDAL.Incluir("Operacao", operacao.Id, "EXCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("OperacaoDAL - Falha na exclusão de operação. \n" + erro.Message);
                    }
                    return (mens);
                }
            }
        }
        /// <summary>
        /// Runs every field check in turn and joins their messages. Each message ends with
        /// Environment.NewLine, so an empty result means valid, and several failures show as one
        /// message per line.
        /// </summary>
        public static string Consistir(Operacao operacao)
        {
            string mens = "";
            mens += ConsistirCodigo(operacao.Id);
            mens += ConsistirNome(operacao.Nome);
            mens += ConsistirFato(operacao.Fato);
            // The decimal is turned into text so that it can go through the same string-based
            // ConsistirNum helper, with the arguments 8, 0 and 9999.
            mens += ConsistirXComissao(operacao.XComissao.ToString());
            mens += ConsistirTransacao(operacao.Transacao);
            // After the plain existence check on the transaction, this overload checks that the
            // transaction fits the operation's Fato.
            mens += ConsistirTransacao(operacao.Transacao, operacao.Fato);
            mens += ConsistirNaturezaOperacao(operacao.NaturezaOperacao);
            mens += ConsistirNaturezaFinanceira(operacao.NaturezaFinanceira);
            return mens;
        }
        /// <summary>
        /// Any non-empty result from Util.ConsistirAlfa with limit argument 25 counts as failure.
        /// The helper's own text is dropped and replaced by this message plus the bad value.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string x = "";
            if (Modelo._Util.Util.ConsistirAlfa(codigo, 25) != "")
                x = "Id inválido. " + codigo + Environment.NewLine;
            return (x);
        }
        public static string ConsistirNome(string x)
        {
            string mensagem = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 60) != "")
                mensagem = "Nome inválido. " + x + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirFato(string x)
        {
            string mensagem = "";
            // Fato must pass Util.ConsistirFaixa against the allowed codes in Operacao.Fatos.
            if (Modelo._Util.Util.ConsistirFaixa(x, Operacao.Fatos) != "")
                mensagem = "Fato inválido " + x + Environment.NewLine;
            return (mensagem);
        }
        public static string ConsistirXComissao(string x)
        {
            string mensagem = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 9999) != "")
                mensagem = "Fator de correção de comissão inválido. " + x + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Linear search of Operacao.Transacoes by C1, ignoring case and outer spaces. For example,
        /// " ven" matches an entry whose C1 is "VEN". A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static string ConsistirTransacao(string x)
        {
            string oks = "";
            bool achou = false;
            for (int i = 0; i < Operacao.Transacoes.Length; i++)
            {
                if (Operacao.Transacoes[i].C1.Trim().ToUpper() == x.Trim().ToUpper())
                {
                    achou = true;
                    break;
                }
            }
            if (!achou)
            {
                oks = "Transação inválida " + x + Environment.NewLine;
            }
            return oks;
        }
        /// <summary>
        /// Accepts the pair when some Transacoes entry has C1 equal to the transaction and C3 equal
        /// to the fato, both trimmed and compared case-insensitively.
        /// </summary>
        public static string ConsistirTransacao(string transacao, string fato)
        {
            string oks = "";
            bool achou = false;
            for (int i = 0; i < Operacao.Transacoes.Length; i++)
            {
                if (Operacao.Transacoes[i].C1.Trim().ToUpper() == transacao.Trim().ToUpper())
                {
                    if (Operacao.Transacoes[i].C3.Trim().ToUpper() == fato.Trim().ToUpper())
                    {
                        achou = true;
                        break;
                    }
                }
            }
            // A second way to pass: the transaction text equal to the fato text itself, for
            // example transacao "ent" with fato "ENT".
            for (int i = 0; i < Operacao.Transacoes.Length; i++)
            {
                if (transacao.Trim().ToUpper() == fato.Trim().ToUpper())
                {
                    achou = true;
                    break;
                }
            }
            if (!achou)
            {
                oks = "Fato da transação inválido em relação ao fato da operação." + Environment.NewLine;
            }
            return oks;
        }
        public static string ConsistirNaturezaOperacao(string x)
        {
            string mensagem = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 10) != "")
                mensagem = "Natureza da operação inválida. " + x + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Unlike the other checks, this one queries the database through NaturezaDAL.Existe, so
        /// validation needs a working connection.
        /// </summary>
        public static string ConsistirNaturezaFinanceira(string x)
        {
            string mensagem = "";
            if (!NaturezaDAL.Existe(x))
                mensagem = "Natureza financeira inválida " + x + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Loads every operation ordered by Codigo into new Operacao objects. XComissao and
        /// FatoNome are not selected, so they keep whatever a new Operacao holds.
        /// </summary>
        public static IList<Operacao> GetTable()
        {
            IList<Operacao> lista = new List<Operacao>();
            DataSet oDataSet = new DataSet();
            string SQL = " select "
                + " rtrim(Codigo) as Codigo, "
                + "  rtrim(Nome) as Nome, "
                + " Fato, "
                + " upper(rtrim(Transacao)) as 'Transacao', "
                + " rtrim(NaturezaOperacao) as 'NaturezaOperacao', "
                + " upper(rtrim(NaturezaFinanceira)) as 'NaturezaFinanceira' "
                + " from Operacoes "
                + " order by Operacoes.Codigo ";
            // PesquisaDAL.Pesquisar fills the DataSet, and only its first table is read.
            PesquisaDAL.Pesquisar(SQL, oDataSet, null);
            DataTable oTabela = oDataSet.Tables[0];
            for (int i = 0; i < oTabela.Rows.Count; i++)
            {
                DataRow orow = oTabela.Rows[i];
                Operacao ut = new Operacao();
                // The SQL already applies rtrim and upper; the C# Trim and ToUpper repeat them and
                // also remove leading spaces.
                ut.Id = orow["Codigo"].ToString().Trim();
                ut.Nome = orow["Nome"].ToString().Trim();
                ut.Fato = orow["Fato"].ToString().Trim();
                ut.Transacao = orow["Transacao"].ToString().Trim().ToUpper();
                ut.NaturezaOperacao = orow["NaturezaOperacao"].ToString().Trim();
                ut.NaturezaFinanceira = orow["NaturezaFinanceira"].ToString().Trim().ToUpper();
                lista.Add(ut);
            }
            return lista;
        }
        /// <summary>
        /// Each list row shows the name with the code in angle brackets, for example Nome "Venda"
        /// and Codigo "V1" give "Venda &lt;V1&gt;". Rows are sorted by name.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dataSet = new DataSet();
            string SQL = " select " +
                " (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome,  " +
                " rtrim(Codigo) as Codigo " +
                " from Operacoes " +
                " order by Operacoes.Nome ";
            PesquisaDAL.Pesquisar(SQL, dataSet, null);
            return dataSet;
        }
        /// <summary>
        /// Same list restricted to one Fato. The value is upper-cased, trimmed and has single
        /// quotes doubled before it is placed inside the SQL literal, so "ent" becomes where Fato =
        /// 'ENT'.
        /// </summary>
        public static DataSet GetCombo(string fato)
        {
            DataSet dataSet = new DataSet();
            string SQL = " select " +
                " (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome,  " +
                " rtrim(Codigo) as Codigo " +
                " from Operacoes " +
                " where Fato = '" + fato.ToUpper().Trim().Replace("'", "''") + "' " +
                " order by Operacoes.Nome ";
            PesquisaDAL.Pesquisar(SQL, dataSet, null);
            return dataSet;
        }
        /// <summary>
        /// The union adds a 'Todas' row with an empty code. Ordering by column 2 sorts on Codigo,
        /// so that row comes before every non-empty code. Union also drops exact duplicate rows.
        /// </summary>
        public static DataSet GetComboTodas()
        {
            DataSet dataSet = new DataSet();
            string SQL = " select " +
                " (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome,  " +
                " rtrim(Codigo) as Codigo " +
                " from Operacoes " +
                " union  " +
                " select " +
                " 'Todas' as Nome, " +
                " '' as Codigo " +
                " order by 2 ";
            PesquisaDAL.Pesquisar(SQL, dataSet, null);
            return dataSet;
        }
        /// <summary>
        /// Builds the transaction list in memory from Operacao.Transacoes, without touching the
        /// database.
        /// </summary>
        public static DataSet GetComboTransacoes()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("codigo", typeof(string));
            dataTable.Columns.Add("nome", typeof(string));
            for (int i = 0; i < Operacao.Transacoes.Length; i++)
            {
                Tupla tupla = Operacao.Transacoes[i];
                // codigo keeps C1 untrimmed, while the shown name is C2 followed by C1 in quotes,
                // for example C2 "Venda" and C1 "VEN" give "Venda 'VEN'".
                dataTable.Rows.Add(tupla.C1, tupla.C2.Trim() + " '" + tupla.C1.Trim() + "'");
            }
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(dataTable);
            return dataSet;
        }
        /// <summary>
        /// Same as the parameterless overload, but keeps only entries whose C3 equals the given
        /// fato, ignoring case and outer spaces, as in ConsistirTransacao(transacao, fato).
        /// </summary>
        public static DataSet GetComboTransacoes(string fato)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("codigo", typeof(string));
            dataTable.Columns.Add("nome", typeof(string));
            for (int i = 0; i < Operacao.Transacoes.Length; i++)
            {
                Tupla tupla = Operacao.Transacoes[i];
                if (tupla.C3.Trim().ToUpper().Equals(fato.Trim().ToUpper()))
                {
                    dataTable.Rows.Add(tupla.C1, tupla.C2.Trim() + " '" + tupla.C1.Trim() + "'");
                }
            }
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(dataTable);
            return dataSet;
        }
        /// <summary>
        /// Moves every MV and Pedidos reference from code antiga to code nova, and with excluir
        /// true also deletes the antiga row from Operacoes.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            // The code check on nova is only passed back through the return value. The existence
            // of nova in Operacoes is what gates the updates.
            string mensagem = ConsistirCodigo(nova);
            if (!Existe(nova))
            {
                throw new Exception("OperacaoDAL - Nova operação inválida");
            }
            using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = oConexao.CreateCommand())
                {
                    // No transaction is opened here, so each statement commits as it runs. If the
                    // Pedidos update fails, the MV update is already in place.
                    oConexao.Open();
                    command.Connection = oConexao;
                    string item = "";
                    try
                    {
                        // item names the table being worked on, so the error message says which
                        // step failed.
                        item = "MV";
                        command.CommandText = "update MV set Operacao = @Nova where Operacao = @Antiga ";
                        command.Parameters.Clear();
                        // nova is upper-cased and trimmed while antiga is only trimmed, so
                        // matching on Operacao uses antiga as given, apart from outer spaces.
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();
                        item = "Pedidos";
                        command.CommandText = "update Pedidos set Operacao = @Nova where Operacao = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();
                        if (excluir)
                        {
                            item = "Operacoes";
                            command.CommandText = "delete from Operacoes where Codigo = @Antiga ";
                            command.Parameters.Clear();
                            // Parameters are cleared and both are added again, but the delete text
                            // uses only @Antiga. The unused @Nova is ignored.
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception erro)
                    {
                        // The message shows the failing step's table name on its own line between
                        // the prefix and the underlying error text.
                        throw new Exception("OperacaoDAL - Falha na alteração global de operação. \n" + item + "\n" + erro.Message);
                    }
                    return mensagem;
                }
            }
        }
    }
}
