// Stand-in for Microsoft.Data.SqlClient.SqlDataAdapter and SqlCommandBuilder: System.Data.Common's
// adapter and builder over the stand-in's commands. Own code.
using System;
using System.Data;
using System.Data.Common;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter() { }
        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection) { SelectCommand = new SqlCommand(selectCommandText, selectConnection); }
        public SqlDataAdapter(string selectCommandText, string selectConnectionString) { SelectCommand = new SqlCommand(selectCommandText, new SqlConnection(selectConnectionString)); }

        public new SqlCommand SelectCommand { get => (SqlCommand)base.SelectCommand; set => base.SelectCommand = value; }
    }

    public sealed class SqlCommandBuilder : DbCommandBuilder
    {
        public SqlCommandBuilder() { QuotePrefix = "["; QuoteSuffix = "]"; }
        public SqlCommandBuilder(SqlDataAdapter adapter) : this() { DataAdapter = adapter; }

        /// <summary>
        /// Empty here, so generated parameters get no type, size, precision or scale from the
        /// schema, which SqlClient's builder copies onto them.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) => "@p" + parameterOrdinal;
        protected override string GetParameterName(string parameterName) => "@" + parameterName;
        protected override string GetParameterPlaceholder(int parameterOrdinal) => "@p" + parameterOrdinal;

        // Update() is not called with a builder in the project; commands come from GetInsertCommand & co.
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
    }
}
