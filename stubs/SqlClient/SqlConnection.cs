// Stand-in for Microsoft.Data.SqlClient.SqlConnection: keeps SQL Server's connection-string keys and
// opens an Npgsql connection to the local PostgreSQL that stands in for SQL Server. Own code.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        string _connectionString = "";
        internal NpgsqlConnection Pg;
        internal SqlTransaction TransacaoAtual;

        public SqlConnection() { }
        public SqlConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString
        {
            get => _connectionString;
            set
            {
                if (Pg != null && Pg.State != ConnectionState.Closed) throw new InvalidOperationException("The connection is open.");
                _connectionString = value ?? "";
                Pg = null;
            }
        }

        static string ParaNpgsql(string cs)
        {
            var sb = new SqlConnectionStringBuilder(cs);
            var pg = new NpgsqlConnectionStringBuilder();
            string fonte = sb.DataSource ?? "";
            if (fonte.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase)) fonte = fonte.Substring(4);
            int virgula = fonte.IndexOf(',');
            string host = virgula >= 0 ? fonte.Substring(0, virgula) : fonte;
            int barra = host.IndexOf('\\');
            if (barra >= 0) host = host.Substring(0, barra);
            if (host == "" || host == "." || host.Equals("(local)", StringComparison.OrdinalIgnoreCase)) host = "localhost";
            pg.Host = host;
            pg.Port = virgula >= 0 && int.TryParse(fonte.Substring(virgula + 1).Trim(), out int porta) ? porta : 55432;
            // An empty Initial Catalog gives a fixed database name and any other name is
            // lowercased; SqlClient connects to the login's default database and keeps the name's
            // case.
            pg.Database = string.IsNullOrEmpty(sb.InitialCatalog) ? "tortavio" : sb.InitialCatalog.ToLowerInvariant();
            pg.Username = sb.UserID;
            pg.Password = sb.Password;
            if (sb.ConnectTimeout > 0) pg.Timeout = Math.Min(sb.ConnectTimeout, 1024);
            pg.Pooling = sb.Pooling;
            // Never enlists in an ambient System.Transactions transaction, whereas SqlClient's
            // Enlist defaults to true.
            pg.Enlist = false;
            pg.SslMode = SslMode.Disable;
            pg.IncludeErrorDetail = true;
            return pg.ConnectionString;
        }

        NpgsqlConnection Conexao()
        {
            if (Pg == null) Pg = new NpgsqlConnection(ParaNpgsql(_connectionString));
            return Pg;
        }

        public override string Database => new SqlConnectionStringBuilder(_connectionString).InitialCatalog;
        public override string DataSource => new SqlConnectionStringBuilder(_connectionString).DataSource;
        /// <summary>
        /// Gives an empty string when the connection is not open, whereas SqlClient throws
        /// InvalidOperationException.
        /// </summary>
        public override string ServerVersion => Pg != null && Pg.State == ConnectionState.Open ? Pg.ServerVersion : "";
        public override ConnectionState State => Pg == null ? ConnectionState.Closed : Pg.State;

        public override void Open()
        {
            try
            {
                var c = Conexao();
                c.Open();
                Preparo.Garantir(c);
            }
            catch (Exception ex) when (!(ex is SqlException) && !(ex is InvalidOperationException))
            {
                throw SqlException.De(ex);
            }
        }

        public override void Close()
        {
            TransacaoAtual = null;
            Pg?.Close();
        }

        /// <summary>
        /// Works on a closed connection too, whereas SqlClient throws. An open connection is closed
        /// and reopened, which drops its transaction and session state.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
            var sb = new SqlConnectionStringBuilder(_connectionString) { InitialCatalog = databaseName };
            bool aberta = State == ConnectionState.Open;
            Close();
            ConnectionString = sb.ConnectionString;
            if (aberta) Open();
        }

        public new SqlTransaction BeginTransaction() => (SqlTransaction)BeginDbTransaction(IsolationLevel.ReadCommitted);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open) throw new InvalidOperationException("BeginTransaction requires an open connection.");
            if (isolationLevel == IsolationLevel.Unspecified || isolationLevel == IsolationLevel.Chaos) isolationLevel = IsolationLevel.ReadCommitted;
            TransacaoAtual = new SqlTransaction(this, Pg.BeginTransaction(isolationLevel), isolationLevel);
            return TransacaoAtual;
        }

        public new SqlCommand CreateCommand() => new SqlCommand { Connection = this };
        protected override DbCommand CreateDbCommand() => CreateCommand();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
                Pg?.Dispose();
                Pg = null;
            }
            base.Dispose(disposing);
        }
    }
}
