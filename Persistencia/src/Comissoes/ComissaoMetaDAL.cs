/*
 * Reads, checks, inserts, updates, deletes, lists and copies commission goal rows in the
 * ComissoesMetas table, each keyed by a seller code plus a category id. Every write first runs
 * Consistir, which joins the texts of the per-field Consistir* checks into one message where empty
 * means valid. It then calls Existe to require that the key is absent (Incluir) or present
 * (Alterar, Excluir) before running its SQL on a connection of its own. After a successful insert,
 * update or delete it records an INCL, ALTE or EXCL entry through LoggDAL under the key "seller
 * category". Copiar duplicates one seller's goals onto another inside a single transaction.
 * Database failures are rethrown as a plain Exception that keeps only the inner message text.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;

namespace Persistencia.Comissoes
{
    public class ComissaoMetaDAL
    {

        /// <summary>
        /// Opens a connection from the configured connection string and delegates to the overload
        /// that takes a command; the connection is disposed when the using block ends, after the
        /// reader in that overload has been closed.
        /// </summary>
        public static string Ler(Modelo.Comissoes.Meta meta)
        {
            string msg = "";
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {

                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                msg = Ler(meta, command);

                return msg;
            }
        }

        /// <summary>
        /// Fills the given meta in place from the row matching its Vendedor.Codigo and Categoria.Id
        /// on the command it is handed, so a caller can run it on a connection it already has open.
        /// It returns "" when the row exists and a "Não existe" message when it does not, rather
        /// than throwing.
        /// </summary>
        public static string Ler(Modelo.Comissoes.Meta meta, SqlCommand command)
        {
            string msg = "";
            try
            {

                // Prepara a consulta e parametros
                string sql = "";
                sql += " select top 1 ";
                sql += " Vendedor, ";
                sql += " Categoria, ";
                sql += " Percentual, ";
                sql += " Meta, ";
                sql += " PercentualMeta, ";
                sql += " MetaDesafio, ";
                sql += " PercentualDesafio, ";
                sql += " PercentualFrete, ";
                sql += " PercentualBonus, ";
                sql += " DiasUteisMeta ";
                sql += " from ComissoesMetas ";
                sql += " where Vendedor = @Vendedor ";
                sql += "   and Categoria = @Categoria ";

                command.CommandText = sql;

                // The command may come from a caller and already hold parameters, so they are
                // cleared before this query's two are added.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Vendedor", meta.Vendedor.Codigo));
                command.Parameters.Add(new SqlParameter("@Categoria", meta.Categoria.Id));

                // Executa a consulta
                meta.Existe = false;
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    // "top 1" caps the result at one row, so this loop body runs zero times or
                    // once.
                    while (dr.Read())
                    {
                        meta.Existe = true;
                        // Values go through ToString and back, so a column that fails to parse
                        // throws; the catch below turns that into a "Falha na leitura" exception.
                        meta.Percentual = decimal.Parse(dr["Percentual"].ToString());
                        meta.Valor = decimal.Parse(dr["Meta"].ToString());
                        meta.PercentualMeta = decimal.Parse(dr["PercentualMeta"].ToString());
                        meta.MetaDesafio = decimal.Parse(dr["MetaDesafio"].ToString());
                        meta.PercentualDesafio = decimal.Parse(dr["PercentualDesafio"].ToString());
                        meta.PercentualFrete = decimal.Parse(dr["PercentualFrete"].ToString());
                        meta.PercentualBonus = decimal.Parse(dr["PercentualBonus"].ToString());
                        meta.DiasUteisMeta = int.Parse(dr["DiasUteisMeta"].ToString());
                        // Only the key columns are stored on the nested category and seller
                        // objects; these calls load the rest of those objects from their own
                        // tables.
                        Persistencia.Cadastro.ProdutoCategoriaDAL.ReadCategory(meta.Categoria);
                        Persistencia.Cadastro.VendedorDAL.Ler(meta.Vendedor);
                    }
                }
                if (!meta.Existe)
                {
                    // Example: seller "V01 " and category "3" give "Não existe V01 3"; only the
                    // seller code is trimmed.
                    msg = "Não existe " + meta.Vendedor.Codigo.Trim() + " " + meta.Categoria.Id;
                }

            }
            catch (Exception erro)
            {
                throw new Exception("ComissaoMetaDAL - Falha na leitura. \n" + erro.Message);
            }
            return msg;
        }

        /// <summary>
        /// Counts the rows that match the seller and category pair and returns false only when the
        /// count is 0. Codes are passed as given, without trimming.
        /// </summary>
        public static bool Existe(string codVendedor, string codCategoria)
        {
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {

                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    command.CommandText = "select count(*) from ComissoesMetas where Vendedor = @CodVendedor and Categoria = @CodCategoria";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodVendedor", codVendedor));
                    command.Parameters.Add(new SqlParameter("@CodCategoria", codCategoria));

                    // count(*) comes back as an int from SQL Server, so this cast holds even when
                    // no row matches (the count is 0).
                    int linhas = (int)command.ExecuteScalar();
                    if (linhas == 0)
                    {
                        existe = false;
                    }


                }
                catch (Exception erro)
                {
                    throw new Exception("ComissaoMetaDAL - Falha na existência. \n" + erro.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Validates, refuses a key that already exists, then inserts the row and logs it. Every
        /// failure is raised as an exception, so a normal return is always "".
        /// </summary>
        public static string Incluir(Modelo.Comissoes.Meta meta)
        {
            // Consistir concatenates one message per bad field, so a meta with two invalid fields
            // throws once, listing both.
            string msg = Consistir(meta);
            if (msg != "")
            {
                throw new Exception("ComissaoMetaDAL - Erros detectados.\n" + msg);
            }

            // This check runs on its own connection before the insert, outside any transaction
            // with it.
            if (Existe(meta.Vendedor.Codigo, meta.Categoria.Id))
            {
                throw new Exception("ComissaoMetaDAL - Já existe. ");
            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();

                        string sql = "";
                        sql += " insert into ComissoesMetas ( ";
                        sql += "   Vendedor, ";
                        sql += "   Categoria, ";
                        sql += "   Percentual, ";
                        sql += "   Meta, ";
                        sql += "   PercentualMeta, ";
                        sql += "   MetaDesafio, ";
                        sql += "   PercentualDesafio, ";
                        sql += "   PercentualFrete, ";
                        sql += "   PercentualBonus, ";
                        sql += "   DiasUteisMeta ";
                        sql += " ) values ( ";
                        sql += "   @Vendedor, ";
                        sql += "   @Categoria, ";
                        sql += "   @Percentual, ";
                        sql += "   @Meta, ";
                        sql += "   @PercentualMeta, ";
                        sql += "   @MetaDesafio, ";
                        sql += "   @PercentualDesafio, ";
                        sql += "   @PercentualFrete, ";
                        sql += "   @PercentualBonus, ";
                        sql += "   @DiasUteisMeta ";
                        sql += " ) ";

                        command.CommandText = sql;

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Vendedor", meta.Vendedor.Codigo));
                        command.Parameters.Add(new SqlParameter("@Categoria", meta.Categoria.Id));
                        command.Parameters.Add(new SqlParameter("@Percentual", meta.Percentual));
                        command.Parameters.Add(new SqlParameter("@Meta", meta.Valor));
                        command.Parameters.Add(new SqlParameter("@PercentualMeta", meta.PercentualMeta));
                        command.Parameters.Add(new SqlParameter("@MetaDesafio", meta.MetaDesafio));
                        command.Parameters.Add(new SqlParameter("@PercentualDesafio", meta.PercentualDesafio));
                        command.Parameters.Add(new SqlParameter("@PercentualFrete", meta.PercentualFrete));
                        command.Parameters.Add(new SqlParameter("@PercentualBonus", meta.PercentualBonus));
                        command.Parameters.Add(new SqlParameter("@DiasUteisMeta", meta.DiasUteisMeta));

                        command.ExecuteNonQuery();

                        // Runs only after ExecuteNonQuery succeeds; a logging failure is still
                        // caught below and reported as "Falha na inclusão" even though the row was
                        // already written.
                        Persistencia.Cadastro.LoggDAL.Incluir("ComissaoMeta", meta.Vendedor.Codigo.Trim() + " " + meta.Categoria.Id.Trim(), "INCL", "");

                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ComissaoMetaDAL - Falha na inclusão. \n" + erro.Message);
                    }
                }
            }

            return "";

        }

        /// <summary>
        /// Rewrites every value column of the row whose key matches the meta, after the same
        /// validation as Incluir and a check that the row exists. The key columns themselves are
        /// never changed; msg is still "" when the method returns.
        /// </summary>
        public static string Alterar(Modelo.Comissoes.Meta meta)
        {
            string msg = Consistir(meta);
            if (msg != "")
            {
                throw new Exception("ComissaoMetaDAL - Erros detectados. \n" + msg);
            }

            if (!Existe(meta.Vendedor.Codigo, meta.Categoria.Id))
            {
                throw new Exception("ComissaoMeta - Não existe. ");
            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();

                        string sql = "";
                        sql += " update ComissoesMetas set ";
                        sql += "   Percentual = @Percentual, ";
                        sql += "   Meta = @Meta, ";
                        sql += "   PercentualMeta = @PercentualMeta, ";
                        sql += "   MetaDesafio = @MetaDesafio, ";
                        sql += "   PercentualDesafio = @PercentualDesafio, ";
                        sql += "   PercentualFrete = @PercentualFrete, ";
                        sql += "   PercentualBonus = @PercentualBonus, ";
                        sql += "   DiasUteisMeta = @DiasUteisMeta ";
                        sql += " where Vendedor = @CodVendedor ";
                        sql += "   and Categoria = @CodCategoria ";

                        command.CommandText = sql;
                        command.Connection = conn;

                        command.Parameters.Clear();
                        // Parameters are matched by name, not position, so adding the where-clause
                        // keys first does not matter.
                        command.Parameters.Add(new SqlParameter("@CodVendedor", meta.Vendedor.Codigo));
                        command.Parameters.Add(new SqlParameter("@CodCategoria", meta.Categoria.Id));
                        command.Parameters.Add(new SqlParameter("@Percentual", meta.Percentual));
                        command.Parameters.Add(new SqlParameter("@Meta", meta.Valor));
                        command.Parameters.Add(new SqlParameter("@PercentualMeta", meta.PercentualMeta));
                        command.Parameters.Add(new SqlParameter("@MetaDesafio", meta.MetaDesafio));
                        command.Parameters.Add(new SqlParameter("@PercentualDesafio", meta.PercentualDesafio));
                        command.Parameters.Add(new SqlParameter("@PercentualFrete", meta.PercentualFrete));
                        command.Parameters.Add(new SqlParameter("@PercentualBonus", meta.PercentualBonus));
                        command.Parameters.Add(new SqlParameter("@DiasUteisMeta", meta.DiasUteisMeta));

                        command.ExecuteNonQuery();

                        Persistencia.Cadastro.LoggDAL.Incluir("ComissaoMeta", meta.Vendedor.Codigo.Trim() + " " + meta.Categoria.Id.Trim(), "ALTE", "");

                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ComissaoMetaDAL - Falha na alteração. \n" + erro.Message);
                    }
                }
            }

            return msg;
        }

        /// <summary>
        /// Deletes the row for the meta's seller and category once Existe confirms it is there.
        /// Only the two key fields are read, and no Consistir validation runs here.
        /// </summary>
        public static string Excluir(Modelo.Comissoes.Meta meta)
        {
            string msg = "";


            if (!Existe(meta.Vendedor.Codigo, meta.Categoria.Id))
            {
                throw new Exception("ComissaoMetaDAL - Não existe. ");
            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();

                        command.CommandText = " delete from ComissoesMetas where Vendedor = @CodVendedor and Categoria = @CodCategoria  ";

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@CodVendedor", meta.Vendedor.Codigo));
                        command.Parameters.Add(new SqlParameter("@CodCategoria", meta.Categoria.Id));

                        command.ExecuteNonQuery();

                        // The log key trims both codes, while the delete itself used them
                        // untrimmed.
                        Persistencia.Cadastro.LoggDAL.Incluir("ComissaoMeta", meta.Vendedor.Codigo.Trim() + " " + meta.Categoria.Id.Trim(), "EXCL", "");

                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ComissaoMeta - Falha na exclusão. \n" + erro.Message);
                    }
                }
            }
            return msg;
        }

        #region Consistências
        /// <summary>
        /// Runs every field check in a fixed order and concatenates the results; "" means all
        /// fields passed. Numeric fields are converted with ToString before checking, so they are
        /// checked in the current culture's text form.
        /// </summary>
        public static string Consistir(Modelo.Comissoes.Meta meta)
        {
            string msg = "";

            try
            {

                // Both reference checks query the database through VendedorDAL.Existe and
                // ProdutoCategoriaDAL.Existe; the other checks only inspect the value's text.
                msg += ConsistirVendedor(meta.Vendedor.Codigo);
                msg += ConsistirCategoria(meta.Categoria.Id);
                msg += ConsistirPercentual(meta.Percentual.ToString());
                msg += ConsistirMeta(meta.Valor.ToString());
                msg += ConsistirPercentualMeta(meta.PercentualMeta.ToString());
                msg += ConsistirMetaDesafio(meta.MetaDesafio.ToString());
                msg += ConsistirPercentualDesafio(meta.PercentualDesafio.ToString());
                msg += ConsistirPercentualFrete(meta.PercentualFrete.ToString());
                msg += ConsistirPercentualBonus(meta.PercentualBonus.ToString());
                msg += ConsistirDiasUteisMeta(meta.DiasUteisMeta.ToString());

            }
            catch (Exception erro)
            {
                throw new Exception("ComissaoMetaDAL - Falha na consistência. \n" + erro.Message);
            }

            return msg;
        }

        /// <summary>
        /// Returns "" when the seller code exists, otherwise a message that ends in a newline so
        /// messages from several fields stay on separate lines when Consistir joins them.
        /// </summary>
        public static string ConsistirVendedor(string x)
        {
            string en = "";
            en = "";
            if (!Persistencia.Cadastro.VendedorDAL.Existe(x)) en = "Vendedor inválido. " + x + Environment.NewLine;
            return en;
        }

        public static string ConsistirCategoria(string x)
        {
            string en = "";
            en = "";
            if (!Persistencia.Cadastro.ProdutoCategoriaDAL.Existe(x)) en = "Categoria inválida. " + x + Environment.NewLine;
            return en;
        }

        /// <summary>
        /// Whatever text ConsistirNum returns is discarded; any non-empty result is replaced by
        /// this field's own message.
        /// </summary>
        public static string ConsistirPercentual(string x)
        {
            // The four percentage checks call ConsistirNum with the same arguments (4, 0, 900),
            // while the two amount checks use (2, 0, 999999999).
            string en = Modelo._Util.Util.ConsistirNum(x, 4, 0, 900);
            if (!en.Equals("")) en = "Percentual inválido. " + x + Environment.NewLine;
            return en;
        }

        public static string ConsistirMeta(string x)
        {
            string en = Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999);
            if (!en.Equals("")) en = "Meta inválid. " + x + Environment.NewLine;
            return en;
        }

        public static string ConsistirPercentualMeta(string x)
        {
            string en = Modelo._Util.Util.ConsistirNum(x, 4, 0, 900);
            if (!en.Equals("")) en = "Percentual da meta inválido. " + x + Environment.NewLine;
            return en;
        }

        public static string ConsistirMetaDesafio(string x)
        {
            string en = Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999);
            if (!en.Equals("")) en = "Meta desafio inválida. " + x + Environment.NewLine;
            return en;
        }

        public static string ConsistirPercentualDesafio(string x)
        {
            string en = Modelo._Util.Util.ConsistirNum(x, 4, 0, 900);
            if (!en.Equals("")) en = "Percentual desafio inválido. " + x + Environment.NewLine;
            return en;
        }

        public static string ConsistirPercentualFrete(string x)
        {
            string en = Modelo._Util.Util.ConsistirNum(x, 4, 0, 900);
            if (!en.Equals("")) en = "Percentual frete inválido. " + x + Environment.NewLine;
            return en;
        }

        public static string ConsistirPercentualBonus(string x)
        {
            string en = Modelo._Util.Util.ConsistirNum(x, 4, 0, 900);
            if (!en.Equals("")) en = "Percentual de bônus inválido. " + x + Environment.NewLine;
            return en;
        }

        public static string ConsistirDiasUteisMeta(string x)
        {
            // Checked with its own arguments (0, 1, 31), unlike the percentage and amount fields.
            string en = Modelo._Util.Util.ConsistirNum(x, 0, 1, 31);
            if (!en.Equals("")) en = "Dias úteis da meta inválido. " + x + Environment.NewLine;
            return en;
        }

        /// <summary>
        /// Same pattern as the numeric checks, but delegates to ConsistirData instead of
        /// ConsistirNum.
        /// </summary>
        public static string ConsistirDataInicial(string x)
        {
            string en = Modelo._Util.Util.ConsistirData(x);
            if (!en.Equals("")) en = "Data inicial inválida. " + x + Environment.NewLine;
            return en;
        }

        public static string ConsistirDataFinal(string x)
        {
            string en = Modelo._Util.Util.ConsistirData(x);
            if (!en.Equals("")) en = "Data final inválida. " + x + Environment.NewLine;
            return en;
        }
        #endregion

        #region Coleções
        /// <summary>
        /// Returns every goal of one seller, with the seller and category names taken from the
        /// join, so no separate lookup is needed. When no row matches, the result is an empty list
        /// rather than null.
        /// </summary>
        public static IList<Modelo.Comissoes.Meta> GetTable(string codVendedor)
        {
            string sql = "";

            IList<Modelo.Comissoes.Meta> lista = new List<Modelo.Comissoes.Meta>();

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // The comma-separated from clause works as an inner join, so a goal whose
                    // seller or category code has no matching row in Vendedores or
                    // ProdutosCategorias is left out of the list.
                    sql += " select\r\n       Vendedor,  \r\n       Vendedores.Nome as VendedorNome,\r\n       Categoria, \r\n       ProdutosCategorias.Nome as CategoriaNome,\r\n       Percentual,\r\n       Meta,\r\n       PercentualMeta,\r\n       MetaDesafio,\r\n       PercentualDesafio,\r\n       PercentualFrete,\r\n       PercentualBonus,\r\n       DiasUteisMeta\r\n  from ComissoesMetas, Vendedores, ProdutosCategorias\r\n where ComissoesMetas.Vendedor = @CodVendedor\r\n   and Vendedores.Codigo = ComissoesMetas.Vendedor\r\n   and ProdutosCategorias.Codigo = ComissoesMetas.Categoria";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodVendedor", codVendedor));

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Comissoes.Meta de = new Modelo.Comissoes.Meta();
                            // Codes and names are trimmed here, unlike the fields Ler fills, so
                            // keys built from these objects carry no padding.
                            de.Vendedor.Codigo = dr["Vendedor"].ToString().Trim();
                            de.Vendedor.Nome = dr["VendedorNome"].ToString().Trim();
                            de.Categoria.Id = dr["Categoria"].ToString().Trim();
                            de.Categoria.Nome = dr["CategoriaNome"].ToString().Trim();
                            de.Percentual = decimal.Parse(dr["Percentual"].ToString());
                            de.Valor = decimal.Parse(dr["Meta"].ToString());
                            de.PercentualMeta = decimal.Parse(dr["PercentualMeta"].ToString());
                            de.MetaDesafio = decimal.Parse(dr["MetaDesafio"].ToString());
                            de.PercentualDesafio = decimal.Parse(dr["PercentualDesafio"].ToString());
                            de.PercentualFrete = decimal.Parse(dr["PercentualFrete"].ToString());
                            de.PercentualBonus = decimal.Parse(dr["PercentualBonus"].ToString());
                            de.DiasUteisMeta = int.Parse(dr["DiasUteisMeta"].ToString());
                            lista.Add(de);

                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("ComissaoMetaDAL - Falha na leitura de coleção de metas. \n" + erro.Message);
                }
                return lista;
            }

        }

        /// <summary>
        /// Replaces the goals of seller destino with copies of seller origem's goals, category by
        /// category, inside one transaction. Both codes are trimmed before use. If either statement
        /// throws, the transaction is disposed without Commit and rolls back, so destino keeps its
        /// old rows.
        /// </summary>
        public static void Copiar(string origem, string destino)
        {

            try
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                    conn.Open();

                    using (SqlTransaction tran = conn.BeginTransaction())
                    {

                        using (SqlCommand command = conn.CreateCommand())
                        {
                            command.Transaction = tran;

                            // The extra Vendedor <> @Origem test makes the call do nothing when
                            // the two codes are equal: with origem = destino = "V01", the delete
                            // matches no row and neither does the insert below.
                            string sql = " delete from ComissoesMetas where Vendedor = @Destino and Vendedor <> @Origem ";
                            command.CommandText = sql;

                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Origem", origem.Trim()));
                            command.Parameters.Add(new SqlParameter("@Destino", destino.Trim()));

                            command.ExecuteNonQuery();

                            // The insert has no column list, so it depends on the select list
                            // below matching the column order of ComissoesMetas exactly.
                            sql = " insert into ComissoesMetas ";
                            sql += " select  ";
                            sql += " @Destino, ";
                            sql += " Categoria, ";
                            sql += " Percentual, ";
                            sql += " Meta, ";
                            sql += " PercentualMeta, ";
                            sql += " MetaDesafio, ";
                            sql += " PercentualDesafio, ";
                            sql += " PercentualFrete, ";
                            sql += " PercentualBonus, ";
                            sql += " DiasUteisMeta ";
                            sql += " from ComissoesMetas ";
                            sql += " where Vendedor = @Origem and Vendedor <> @Destino ";

                            command.CommandText = sql;

                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Origem", origem.Trim()));
                            command.Parameters.Add(new SqlParameter("@Destino", destino.Trim()));

                            command.ExecuteNonQuery();

                            tran.Commit();

                        }
                    }
                }
            }
            catch (Exception erro)
            {
                throw new Exception("MetasDAL - Falha no cópia. \n" + erro.Message);
            }

        }

        #endregion


    }

}
