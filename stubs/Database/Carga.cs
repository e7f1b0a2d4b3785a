// Loader for the database stand-in: runs each T-SQL file given (batches split at GO lines) through the
// SqlClient stand-in, so the schema and seed take the same translation as the program's SQL.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;

namespace Carga
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Carga.exe <connection string> <file.sql>...");
                return 2;
            }
            using (var conn = new SqlConnection(args[0]))
            {
                conn.Open();
                for (int i = 1; i < args.Length; i++)
                {
                    string texto = File.ReadAllText(args[i]);
                    foreach (string lote in Regex.Split(texto, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        if (lote.Trim().Length == 0) continue;
                        try
                        {
                            using (var cmd = new SqlCommand(lote, conn)) cmd.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            Console.Error.WriteLine(Path.GetFileName(args[i]) + ": " + ex.Message);
                            return 1;
                        }
                    }
                    Console.WriteLine("loaded " + Path.GetFileName(args[i]));
                }
            }
            return 0;
        }
    }
}
