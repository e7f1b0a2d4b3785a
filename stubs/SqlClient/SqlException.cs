// Stand-in for Microsoft.Data.SqlClient.SqlException: the error PostgreSQL reports, with SQL Server's
// error number for the cases that have one (duplicate key, foreign key, ...). Own code.
using System;
using System.Data.Common;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlException : DbException
    {
        readonly int _numero;

        internal SqlException(string message, int number, Exception inner = null) : base(message, inner) { _numero = number; }

        public int Number => _numero;

        internal static SqlException De(Exception ex)
        {
            if (ex is SqlException s) return s;
            int numero = 50000;
            if (ex is PostgresException pg)
            {
                switch (pg.SqlState)
                {
                    case "23505": numero = 2627; break;   // duplicate key
                    case "23503": numero = 547; break;    // foreign key / constraint
                    case "23502": numero = 515; break;    // null into NOT NULL column
                    case "22001": numero = 8152; break;   // string would be truncated
                    case "42P01": numero = 208; break;    // invalid object name
                    case "42703": numero = 207; break;    // invalid column name
                    case "42601": numero = 102; break;    // syntax
                    case "22012": numero = 8134; break;   // divide by zero
                    case "40P01": numero = 1205; break;   // deadlock
                    case "57014": numero = -2; break;     // timeout / cancel
                }
                return new SqlException(pg.MessageText + (pg.Detail != null ? " " + pg.Detail : "") + (pg.BatchCommand != null ? " [" + pg.BatchCommand.CommandText + "]" : ""), numero, ex);
            }
            if (ex is NpgsqlException ne && ne.InnerException is TimeoutException) numero = -2;
            return new SqlException(ex.Message, numero, ex);
        }
    }
}
