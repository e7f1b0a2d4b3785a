// Stand-in for Microsoft.Data.SqlClient.SqlCommand: translates the T-SQL text (TSql.cs), sends each
// statement of the batch to PostgreSQL with its parameters as untyped text, and reads every result in
// full before returning, so several readers and commands may be active on one connection as with
// MultipleActiveResultSets. Inside a transaction each command runs under a savepoint, so a failing
// statement leaves the transaction usable, as on SQL Server. Own code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlCommand : DbCommand
    {
        static readonly ConcurrentDictionary<string, List<Instrucao>> Traducoes = new ConcurrentDictionary<string, List<Instrucao>>();
        static readonly ConcurrentDictionary<string, Dictionary<string, string>> NomesDoTexto = new ConcurrentDictionary<string, Dictionary<string, string>>();

        readonly SqlParameterCollection _parametros = new SqlParameterCollection();
        string _texto = "";

        public SqlCommand() { }
        public SqlCommand(string cmdText) { CommandText = cmdText; }
        public SqlCommand(string cmdText, SqlConnection connection) { CommandText = cmdText; Connection = connection; }
        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection) { Transaction = transaction; }

        public override string CommandText { get => _texto; set => _texto = value ?? ""; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.None;
        public new SqlConnection Connection { get; set; }
        public new SqlTransaction Transaction { get; set; }
        public new SqlParameterCollection Parameters => _parametros;

        protected override DbConnection DbConnection { get => Connection; set => Connection = (SqlConnection)value; }
        protected override DbParameterCollection DbParameterCollection => _parametros;
        protected override DbTransaction DbTransaction { get => Transaction; set => Transaction = (SqlTransaction)value; }

        /// <summary>
        /// Cancel does nothing in this stub, while SqlClient's Cancel tries to stop the command
        /// that is running.
        /// </summary>
        public override void Cancel() { }
        /// <summary>
        /// Prepare does nothing here, unlike SqlClient, which prepares the statement on the server
        /// before it runs.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new SqlParameter();

        public override int ExecuteNonQuery()
        {
            Executar(CommandBehavior.Default, out int afetados);
            return afetados;
        }

        public override object ExecuteScalar()
        {
            var r = Executar(CommandBehavior.Default, out _);
            if (r.Count == 0 || r[0].Linhas.Count == 0 || r[0].Nomes.Length == 0) return null;
            return r[0].Linhas[0][0];
        }

        public new SqlDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);
        public new SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            var r = Executar(behavior, out int afetados);
            return new SqlDataReader(r, afetados, (behavior & CommandBehavior.CloseConnection) != 0 ? Connection : null);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

        // ------------------------------------------------------------------------------------------

        List<Resultado> Executar(CommandBehavior behavior, out int afetados)
        {
            if (Connection == null) throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            if (Connection.State != ConnectionState.Open) throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is closed.");
            var txConexao = Connection.TransacaoAtual;
            if (txConexao != null && txConexao.Encerrada) txConexao = Connection.TransacaoAtual = null;
            if (txConexao != null && Transaction != txConexao)
                throw new InvalidOperationException("ExecuteReader requires the command to have a transaction when the connection assigned to the command is in a pending local transaction.  The Transaction property of the command has not been initialized.");
            if (Transaction != null && Transaction != txConexao)
                throw new InvalidOperationException("The transaction is either not associated with the current connection or has been completed.");
            // A stored procedure is sent as the text EXEC plus CommandText and goes through the
            // same T-SQL translation as any batch, where SqlClient calls the procedure by RPC.
            string texto = CommandType == CommandType.StoredProcedure ? "EXEC " + _texto : _texto;
            List<Instrucao> instrucoes;
            try { instrucoes = Traducoes.GetOrAdd(texto, TSql.Traduzir); }
            catch (Exception ex) { throw new SqlException("Incorrect syntax: " + ex.Message, 102, ex); }
            var nomes = NomesDoTexto.GetOrAdd(texto, t => { var d = new Dictionary<string, string>(); TSql.ColetarNomes(t, d); return d; });

            var pg = Connection.Pg;
            bool ponto = txConexao != null;
            if (ponto) txConexao.Pg.Save("sqlclient_cmd");
            try
            {
                List<Resultado> r = null;
                afetados = -1;
                bool tipado = false;
                var trocas = new Dictionary<(int, int), string>();
                for (int tentativa = 0; r == null; tentativa++)
                {
                    try { r = Rodar(pg, instrucoes, behavior, nomes, tipado, trocas, out afetados); }
                    catch (PostgresException ex) when (tentativa < 20 && (((ex.SqlState == "42P18" || ex.SqlState == "42P08") && !tipado) || Vazio(ex, instrucoes, trocas)))
                    {
                        // 42P18: a parameter whose type the query does not tell: send them typed from
                        // their values. Vazio: '' into a number or date, which SQL Server reads as 0
                        // or 1900-01-01.
                        if (ex.SqlState == "42P18" || ex.SqlState == "42P08") tipado = true;
                        if (ponto) txConexao.Pg.Rollback("sqlclient_cmd");
                    }
                }
                if (ponto) txConexao.Pg.Release("sqlclient_cmd");
                return r;
            }
            catch (Exception ex) when (ex is NpgsqlException || ex is InvalidCastException || ex is OverflowException)
            {
                if (ponto)
                    try { txConexao.Pg.Rollback("sqlclient_cmd"); } catch (Exception) { }
                throw SqlException.De(ex);
            }
        }

        static readonly System.Text.RegularExpressions.Regex ParametroVazio = new System.Text.RegularExpressions.Regex(@"parameter \$(\d+) = ''");

        /// <summary>An error from an empty text parameter going into a number, date or bit: records
        /// the value SQL Server would have made of it, so the command runs again.</summary>
        static bool Vazio(PostgresException ex, List<Instrucao> instrucoes, Dictionary<(int, int), string> trocas)
        {
            if (ex.SqlState != "22P02" && ex.SqlState != "22007" && ex.SqlState != "22008") return false;
            var m = ParametroVazio.Match(ex.Where ?? "");
            if (!m.Success) return false;
            string msg = ex.MessageText;
            string valor = msg.Contains("type timestamp") || msg.Contains("type date") ? "1900-01-01"
                : msg.Contains("type boolean") ? "0"
                : (msg.Contains("type integer") || msg.Contains("type bigint") || msg.Contains("type smallint") || msg.Contains("type numeric")
                   || msg.Contains("type double") || msg.Contains("type real")) ? "0" : null;
            if (valor == null) return false;
            int indice = instrucoes.FindIndex(i => ex.BatchCommand != null && i.Sql == ex.BatchCommand.CommandText);
            var chave = (indice, int.Parse(m.Groups[1].Value) - 1);
            if (indice < 0 || trocas.ContainsKey(chave)) return false;
            trocas[chave] = valor;
            return true;
        }

        List<Resultado> Rodar(NpgsqlConnection pg, List<Instrucao> instrucoes, CommandBehavior behavior, Dictionary<string, string> nomes, bool tipado,
            Dictionary<(int, int), string> trocas, out int afetados)
        {
            using (var batch = new NpgsqlBatch(pg))
            {
                batch.Timeout = CommandTimeout;
                for (int n = 0; n < instrucoes.Count; n++)
                {
                    var inst = instrucoes[n];
                    var bc = new NpgsqlBatchCommand(inst.Sql);
                    for (int k = 0; k < inst.Parametros.Count; k++)
                    {
                        string nome = inst.Parametros[k];
                        var p = _parametros.Achar(nome);
                        if (p == null) throw new SqlException("Must declare the scalar variable \"" + nome + "\".", 137);
                        object v = p.ValorPg(out bool bytes);
                        if (trocas.TryGetValue((n, k), out string troca)) v = troca;
                        var np = new NpgsqlParameter { Value = v };
                        if (bytes) np.NpgsqlDbType = NpgsqlDbType.Bytea;
                        else if (tipado) np.NpgsqlDbType = Tipado(p);
                        else np.NpgsqlDbType = NpgsqlDbType.Unknown;
                        if (tipado && !(v is DBNull) && !bytes && np.NpgsqlDbType != NpgsqlDbType.Text && troca == null) np.Value = ValorTipado(p.Value, np.NpgsqlDbType);
                        bc.Parameters.Add(np);
                    }
                    batch.BatchCommands.Add(bc);
                }
                if (batch.BatchCommands.Count == 0) { afetados = -1; return new List<Resultado>(); }
                var lista = new List<Resultado>();
                // Of the CommandBehavior flags, only KeyInfo and SchemaOnly reach PostgreSQL, and
                // every row of every result is still read. So SequentialAccess does not bind the
                // caller to reading columns in order, as it does in SqlClient.
                bool esquema = (behavior & (CommandBehavior.KeyInfo | CommandBehavior.SchemaOnly)) != 0;
                using (var rd = batch.ExecuteReader(esquema ? behavior & (CommandBehavior.KeyInfo | CommandBehavior.SchemaOnly) : CommandBehavior.Default))
                {
                    do
                    {
                        if (rd.FieldCount == 0) continue;
                        var res = new Resultado(rd.FieldCount);
                        for (int i = 0; i < rd.FieldCount; i++)
                        {
                            string n = rd.GetName(i);
                            res.Nomes[i] = n == "?column?" ? "" : Nomes.Grafia(n, nomes, pg.Database);
                            res.Tipos[i] = rd.GetFieldType(i);
                            res.TiposPg[i] = rd.GetDataTypeName(i);
                        }
                        if (esquema)
                        {
                            res.Esquema = rd.GetSchemaTable();
                            foreach (DataRow row in res.Esquema.Rows)
                            {
                                row["ColumnName"] = res.Nomes[Convert.ToInt32(row["ColumnOrdinal"])];
                                if (row["BaseColumnName"] is string b) row["BaseColumnName"] = Nomes.Grafia(b, nomes, pg.Database);
                                if (row["BaseTableName"] is string t) row["BaseTableName"] = Nomes.Grafia(t, nomes, pg.Database);
                            }
                        }
                        while ((behavior & CommandBehavior.SchemaOnly) == 0 && rd.Read())
                        {
                            var linha = new object[rd.FieldCount];
                            for (int i = 0; i < linha.Length; i++)
                                linha[i] = rd.IsDBNull(i) ? DBNull.Value : Valor(rd, i, res.TiposPg[i]);
                            res.Linhas.Add(linha);
                        }
                        lista.Add(res);
                    } while (rd.NextResult());
                }
                int soma = -1;
                for (int i = 0; i < batch.BatchCommands.Count; i++)
                {
                    var bc = batch.BatchCommands[i];
                    var st = bc.StatementType;
                    if (st == Npgsql.StatementType.Insert || st == Npgsql.StatementType.Update || st == Npgsql.StatementType.Delete
                        || st == Npgsql.StatementType.Merge || st == Npgsql.StatementType.Copy)
                        soma = (soma < 0 ? 0 : soma) + (int)bc.RecordsAffected;
                }
                afetados = soma;
                return lista;
            }
        }

        static object Valor(NpgsqlDataReader rd, int i, string tipoPg)
        {
            if (tipoPg == "date") return rd.GetDateTime(i);
            if (tipoPg == "time without time zone") return rd.GetTimeSpan(i);
            return rd.GetValue(i);
        }

        /// <summary>
        /// The type comes from the .NET type of the value, and SqlDbType is consulted only to tell
        /// a Date from a timestamp, where SqlClient would use any SqlDbType set on the parameter. A
        /// value of any other type, string included, goes as text.
        /// </summary>
        static NpgsqlDbType Tipado(SqlParameter p)
        {
            switch (p.Value)
            {
                case long _: return NpgsqlDbType.Bigint;
                case int _: case ushort _: return NpgsqlDbType.Integer;
                case short _: case byte _: case sbyte _: return NpgsqlDbType.Smallint;
                case bool _: return NpgsqlDbType.Boolean;
                case decimal _: return NpgsqlDbType.Numeric;
                case double _: return NpgsqlDbType.Double;
                case float _: return NpgsqlDbType.Real;
                case DateTime _: return p.SqlDbType == SqlDbType.Date ? NpgsqlDbType.Date : NpgsqlDbType.Timestamp;
                case Guid _: return NpgsqlDbType.Uuid;
                case TimeSpan _: return NpgsqlDbType.Time;
                default: return NpgsqlDbType.Text;
            }
        }

        static object ValorTipado(object v, NpgsqlDbType t)
        {
            if (v is DateTime d) return DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
            return v;
        }
    }

    /// <summary>A result set read in full.</summary>
    internal sealed class Resultado
    {
        public readonly string[] Nomes;
        public readonly Type[] Tipos;
        public readonly string[] TiposPg;
        public readonly List<object[]> Linhas = new List<object[]>();
        public DataTable Esquema;

        public Resultado(int colunas)
        {
            Nomes = new string[colunas];
            Tipos = new Type[colunas];
            TiposPg = new string[colunas];
        }
    }

    /// <summary>
    /// PostgreSQL folds unquoted names to lower case; the names come back spelled as the SQL text, or
    /// else the DDL that made the table (table sqlclient_nomes), spells them.
    /// </summary>
    internal static class Nomes
    {
        static readonly ConcurrentDictionary<string, Dictionary<string, string>> DoBanco = new ConcurrentDictionary<string, Dictionary<string, string>>();

        public static string Grafia(string nome, Dictionary<string, string> doTexto, string banco)
        {
            if (nome != nome.ToLowerInvariant()) return nome;
            if (doTexto.TryGetValue(nome, out string g)) return g;
            // A lower-case name known neither to the command text nor to sqlclient_nomes comes
            // back lower-case, as PostgreSQL folded it, whereas SQL Server returns the spelling
            // the table was made with. A name that already has capitals is returned unchanged.
            return DoBanco.TryGetValue(banco, out var d) && d.TryGetValue(nome, out g) ? g : nome;
        }

        /// <summary>Read once per process and database, when the first connection opens.</summary>
        public static void Carregar(NpgsqlConnection pg)
        {
            if (DoBanco.ContainsKey(pg.Database)) return;
            var d = new Dictionary<string, string>();
            try
            {
                using (var cmd = new NpgsqlCommand("select nome from sqlclient_nomes", pg))
                using (var rd = cmd.ExecuteReader())
                    while (rd.Read())
                    {
                        string n = rd.GetString(0);
                        // a spelling with capitals wins over an all-lower one
                        if (!d.TryGetValue(n.ToLowerInvariant(), out string j) || j == j.ToLowerInvariant()) d[n.ToLowerInvariant()] = n;
                    }
            }
            catch (PostgresException) { }
            DoBanco[pg.Database] = d;
        }
    }
}
