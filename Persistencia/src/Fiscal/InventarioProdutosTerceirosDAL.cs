/*
 * Stores and reads snapshot rows of third-party product inventory per date and branch in
 * InventarioProdutosTerceiros. Ler loads the rows for a date and branch, VerSeExiste reports
 * whether any exist, and Incluir replaces one product's row by deleting and inserting inside a
 * transaction. Each method opens its own connection from RegraNegocio.Conexao and rethrows
 * failures with a class-prefixed message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo.Fiscal;

namespace Persistencia.Fiscal
{
    public class InventarioProdutosTerceirosDAL
    {
        /// <summary>
        /// Returns all rows whose Data and Filial match the argument; the full DateTime is
        /// compared, time part included, so an argument at 14:30 does not match a row stored at
        /// midnight.
        /// </summary>
        public static List<InventarioProdutosTerceiros> Ler(InventarioProdutosTerceiros inventarioProdutosTerceiros)
        {
            List<InventarioProdutosTerceiros> lista = [];
            using (SqlConnection conn = new(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {

                    string sql = "";
                    sql += " select    ";
                    sql += "   Produto, ";
                    sql += "   Filial, ";
                    sql += "   Data, ";
                    sql += "   Saldo, ";
                    sql += "   Custo, ";
                    sql += "   CustoMedio ";
                    sql += "   from InventarioProdutosTerceiros ";
                    sql += "  where Data  = @Data ";
                    sql += "  and Filial  = @Filial ";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@Data", inventarioProdutosTerceiros.Data));
                    cmd.Parameters.Add(new SqlParameter("@Filial", inventarioProdutosTerceiros.Filial));

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // A NULL in Data or any numeric column becomes an empty string and
                            // makes the parse throw, which the catch below turns into a read
                            // failure for the whole call.
                            InventarioProdutosTerceiros m = new()
                            {
                                CodProduto = dr["Produto"]?.ToString().Trim() ?? "",
                                Filial = dr["Filial"]?.ToString().Trim() ?? "",
                                Data = DateTime.Parse(dr["Data"]?.ToString().Trim() ?? ""),
                                Saldo = decimal.Parse(dr["Saldo"]?.ToString().Trim() ?? ""),
                                Custo = decimal.Parse(dr["Custo"]?.ToString().Trim() ?? ""),
                                CustoMedio = decimal.Parse(dr["CustoMedio"]?.ToString().Trim() ?? "")
                            };
                            lista.Add(m);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("InventarioProdutosTerceirosDAL - Falha na leitura.\n" + ex.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// True if any row exists for the date and branch, whatever the product; the rows are
        /// loaded in full just to be counted.
        /// </summary>
        public static bool VerSeExiste(InventarioProdutosTerceiros inventarioProdutosTerceiros)
        {
            List<InventarioProdutosTerceiros> lista = Ler(inventarioProdutosTerceiros);
            return lista.Count > 0;
        }

        /// <summary>
        /// Replaces the row keyed by Data, Filial and Produto; the delete and insert share one
        /// transaction, so an error in either leaves the table as it was. Returns an empty string
        /// on success.
        /// </summary>
        public static string Incluir(InventarioProdutosTerceiros inventarioProdutosTerceiros)
        {
            using (SqlConnection conn = new(RegraNegocio.Conexao))
            using (SqlCommand cmd = conn.CreateCommand())
            {
                conn.Open();
                using SqlTransaction tran = conn.BeginTransaction();
                // The command must be enlisted in the transaction, or it cannot run on a
                // connection with a pending transaction.
                cmd.Transaction = tran;
                try
                {
                    string sql = "";
                    sql += " delete from InventarioProdutosTerceiros where Data = @Data and Filial = @Filial and Produto = @Produto";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@Data", inventarioProdutosTerceiros.Data));
                    cmd.Parameters.Add(new SqlParameter("@Filial", inventarioProdutosTerceiros.Filial));
                    cmd.Parameters.Add(new SqlParameter("@Produto", inventarioProdutosTerceiros.CodProduto));

                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();

                    // Parameters are cleared and rebuilt because the insert needs Saldo, Custo and
                    // CustoMedio as well as trimmed key values.
                    sql = "";
                    sql += " insert into InventarioProdutosTerceiros ( ";
                    sql += " Produto, ";
                    sql += " Filial, ";
                    sql += " Data, ";
                    sql += " Saldo, ";
                    sql += " Custo, ";
                    sql += " CustoMedio ";
                    sql += " ) Values ( ";
                    sql += " @Produto, ";
                    sql += " @Filial, ";
                    sql += " @Data, ";
                    sql += " @Saldo, ";
                    sql += " @Custo, ";
                    sql += " @CustoMedio ";
                    sql += ")";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@Produto", inventarioProdutosTerceiros.CodProduto.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Filial", inventarioProdutosTerceiros.Filial.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Data", inventarioProdutosTerceiros.Data));
                    cmd.Parameters.Add(new SqlParameter("@Saldo", inventarioProdutosTerceiros.Saldo));
                    cmd.Parameters.Add(new SqlParameter("@Custo", inventarioProdutosTerceiros.Custo));
                    cmd.Parameters.Add(new SqlParameter("@CustoMedio", inventarioProdutosTerceiros.CustoMedio));

                    cmd.ExecuteNonQuery();
                    // Without this commit the transaction is rolled back when its using
                    // declaration disposes it.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Errors are rethrown, so an empty return value is the only result a caller
                    // ever sees.
                    throw new Exception("InventarioProdutosTerceirosDAL -  Falha na inclusão. \n" + ex.Message);
                }
                return "";
            }
        }
    }
}
