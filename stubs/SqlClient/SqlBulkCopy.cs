// Stand-in for Microsoft.Data.SqlClient.SqlBulkCopy: writes a DataTable's rows into the destination
// table with INSERTs through the stand-in's commands, BatchSize rows a statement. Own code.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlBulkCopy : IDisposable
    {
        readonly string _conexao;

        public SqlBulkCopy(string connectionString) { _conexao = connectionString; }

        public string DestinationTableName { get; set; }
        public int BatchSize { get; set; }
        public int BulkCopyTimeout { get; set; } = 30;
        /// <summary>
        /// NotifyAfter is only stored. This stub has no SqlRowsCopied event and raises nothing,
        /// while SqlClient raises that event each time this many rows have been sent.
        /// </summary>
        public int NotifyAfter { get; set; }
        public SqlBulkCopyColumnMappingCollection ColumnMappings { get; } = new SqlBulkCopyColumnMappingCollection();

        public void WriteToServer(DataTable table)
        {
            // With no mappings, each source column goes to the destination column of the same
            // name, whereas SqlClient maps columns by ordinal position when ColumnMappings is
            // empty.
            var mapas = ColumnMappings.Count > 0
                ? ColumnMappings.Itens.ToList()
                : table.Columns.Cast<DataColumn>().Select(c => new SqlBulkCopyColumnMapping(c.ColumnName, c.ColumnName)).ToList();
            var linhas = table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList();
            int lote = BatchSize > 0 ? BatchSize : Math.Max(1, linhas.Count);
            using (var conn = new SqlConnection(_conexao))
            {
                conn.Open();
                for (int ini = 0; ini < linhas.Count; ini += lote)
                {
                    var sb = new StringBuilder("INSERT INTO " + DestinationTableName + " (" + string.Join(", ", mapas.Select(m => "[" + m.DestinationColumn + "]")) + ") VALUES ");
                    using (var cmd = new SqlCommand { Connection = conn, CommandTimeout = BulkCopyTimeout })
                    {
                        int n = 0;
                        foreach (var row in linhas.Skip(ini).Take(lote))
                        {
                            if (n > 0) sb.Append(", ");
                            sb.Append('(');
                            for (int c = 0; c < mapas.Count; c++)
                            {
                                string p = "@b" + n + "_" + c;
                                sb.Append(c > 0 ? ", " : "").Append(p);
                                cmd.Parameters.AddWithValue(p, row[mapas[c].SourceColumn]);
                            }
                            sb.Append(')');
                            n++;
                        }
                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        public void Close() { }
        void IDisposable.Dispose() { }
    }

    public sealed class SqlBulkCopyColumnMapping
    {
        public SqlBulkCopyColumnMapping(string sourceColumn, string destinationColumn) { SourceColumn = sourceColumn; DestinationColumn = destinationColumn; }
        public string SourceColumn { get; }
        public string DestinationColumn { get; }
    }

    public sealed class SqlBulkCopyColumnMappingCollection
    {
        readonly List<SqlBulkCopyColumnMapping> _itens = new List<SqlBulkCopyColumnMapping>();
        internal IEnumerable<SqlBulkCopyColumnMapping> Itens => _itens;
        public int Count => _itens.Count;
        public void Clear() => _itens.Clear();
        public SqlBulkCopyColumnMapping Add(string sourceColumn, string destinationColumn)
        {
            var m = new SqlBulkCopyColumnMapping(sourceColumn, destinationColumn);
            _itens.Add(m);
            return m;
        }
    }
}
