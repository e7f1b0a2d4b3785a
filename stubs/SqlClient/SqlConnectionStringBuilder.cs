// Stand-in for Microsoft.Data.SqlClient.SqlConnectionStringBuilder: reads SQL Server's connection-string
// keys (and their synonyms); unknown keys are kept and ignored. Own code.
using System;
using System.Data.Common;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
    {
        public SqlConnectionStringBuilder() { }
        public SqlConnectionStringBuilder(string connectionString) { ConnectionString = connectionString ?? ""; }

        string Ler(params string[] chaves)
        {
            foreach (var c in chaves)
                if (TryGetValue(c, out object v) && v != null) return v.ToString();
            return null;
        }

        void Gravar(string chave, string[] sinonimos, object valor)
        {
            foreach (var s in sinonimos) Remove(s);
            this[chave] = valor;
        }

        static readonly string[] ChavesFonte = { "Data Source", "Server", "Address", "Addr", "Network Address" };
        static readonly string[] ChavesBanco = { "Initial Catalog", "Database" };

        public string DataSource { get => Ler(ChavesFonte) ?? ""; set => Gravar("Data Source", ChavesFonte, value); }
        public string InitialCatalog { get => Ler(ChavesBanco) ?? ""; set => Gravar("Initial Catalog", ChavesBanco, value); }
        /// <summary>
        /// UserID and Password are read-only here, unlike SqlClient's builder, where both have
        /// setters.
        /// </summary>
        public string UserID => Ler("User ID", "UID", "User") ?? "";
        public string Password => Ler("Password", "PWD") ?? "";
        public int ConnectTimeout => int.TryParse(Ler("Connect Timeout", "Connection Timeout", "Timeout"), out int t) ? t : 15;
        public bool Pooling => !bool.TryParse(Ler("Pooling"), out bool p) || p;
    }
}
