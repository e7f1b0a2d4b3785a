/*
 * Reads, validates, inserts, updates and deletes rows of the CSTRT table, and builds list data for
 * selection controls and grids. Writes run Consistir and Existe before the SQL, then log the
 * table, the Id and an action code through LoggDAL.Incluir. CCTDAL depends on this class: it calls
 * Ler both to validate a CCT's three-character prefix and to load the linked row. Excluir in turn
 * refuses to remove a row that CCT Ids still start with. The class has no fields, and each
 * database method opens and disposes its own connection.
 */
using System;
using System.Linq;
using System.Data;
using Microsoft.Data.SqlClient;


namespace Persistencia.Cadastro
{
    public class CSTRTDAL
    {

        /// <summary>
        /// Copies Descricao and Finalidade of the row matching cst.Id into the object. It returns
        /// an empty string when the row was found and "Não existe &lt;Id&gt;" otherwise. CCTDAL
        /// treats any non-empty reply as "CSTRT not found".
        /// </summary>
        public static string Ler(Modelo.Cadastro.CSTRT cst)
        {
            string r = "";
            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cnn.Open();

                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;

                try
                {
                    string stringSQL = "";

                    stringSQL += "select top 1 ";
                    stringSQL += "    Id, ";
                    stringSQL += "    Descricao, ";
                    stringSQL += "    Finalidade";
                    stringSQL += " from CSTRT";
                    stringSQL += " where Id = @Id ";

                    cmd.CommandText = stringSQL;
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@Id", cst.Id));

                    bool existe = false;

                    using (SqlDataReader rs_cst = cmd.ExecuteReader())
                    {
                        // With "top 1" the loop body runs at most once; a row that is not found
                        // leaves the object's fields untouched.
                        while (rs_cst.Read())
                        {
                            existe = true;
                            cst.Descricao = rs_cst["Descricao"].ToString().Trim();
                            cst.Finalidade = rs_cst["Finalidade"].ToString().Trim();
                        }
                    }

                    if (existe == false)
                    {
                        r = "Não existe " + cst.Id;
                    }
                }
                catch (Exception ex)
                {
                    // Only the inner message text is kept, under a CSTRTDAL prefix, so callers see
                    // one flat exception.
                    throw new Exception("CSTRTDAL - Falha na leitura de cstrt. \n" + ex.Message);
                }
                return r;
            }

        }

        /// <summary>
        /// Returns true unless count(*) for the Id is exactly zero. The query result is converted
        /// through its text form to an int.
        /// </summary>
        public static bool Existe(string id)
        {
            bool existe = true;
            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cnn.Open();

                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;

                try
                {

                    cmd.CommandText = "select count(*) from CSTRT where Id = @Id ";

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Id", id));

                    int x = int.Parse(cmd.ExecuteScalar().ToString());

                    if (x == 0)
                    {
                        existe = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("CSTDAL - Falha em ver se existe de cstrt. \n" + ex.Message);
                }
                return existe;
            }

        }

        /// <summary>
        /// Inserts a new CSTRT after validation and a duplicate check, both of which throw on
        /// failure. It returns an empty string on success, and the log entry uses the code INCL.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.CSTRT cst)
        {
            string xmotivo = Consistir(cst);
            if (xmotivo != "")
            {
                throw new Exception("CSTRTDAL - Erros detectados.\n" + xmotivo);
            }

            // Existe opens its own connection, separate from the one used for the insert below.
            if (Existe(cst.Id))
            {
                throw new Exception("CSTRTDAL - Já existe a CSTRT.");
            }

            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    try
                    {

                        cnn.Open();

                        string stringSQL = "";

                        stringSQL += "insert into CSTRT  ( ";
                        stringSQL += "     Id, ";
                        stringSQL += "     Descricao, ";
                        stringSQL += "     Finalidade";
                        stringSQL += ") values ( ";
                        stringSQL += "     @Id,  ";
                        stringSQL += "     @Descricao, ";
                        stringSQL += "     @Finalidade";
                        stringSQL += ")";

                        cmd.CommandText = stringSQL;


                        cmd.Parameters.Add(new SqlParameter("@Id", cst.Id));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", cst.Descricao));
                        cmd.Parameters.Add(new SqlParameter("@Finalidade", cst.Finalidade));

                        cmd.ExecuteNonQuery();
                        // The log call happens only after the insert statement has completed
                        // without an exception.
                        LoggDAL.Incluir("CSTRT", cst.Id, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CSTRTDAL - Falha na inclusão na cstrt. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Updates Descricao and Finalidade for an existing Id. The Id itself is only used to match
        /// the row, so it cannot be changed here.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.CSTRT cst)
        {
            string xmotivo = Consistir(cst);
            if (xmotivo != "")
            {
                throw new Exception("CSTDAL - Erros detectados.\n" + xmotivo);
            }

            if (!Existe(cst.Id))
            {
                throw new Exception("CSTRTDAL - Não existe a CSTRT.");
            }

            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {

                using (SqlCommand cmd = cnn.CreateCommand())
                {

                    try
                    {

                        cnn.Open();

                        string stringSQL = "";

                        stringSQL += "update CSTRT set ";
                        stringSQL += "   Descricao = @Descricao, ";
                        stringSQL += "   Finalidade = @Finalidade";
                        stringSQL += " where Id = @Id ";

                        cmd.CommandText = stringSQL;
                        cmd.Connection = cnn;

                        cmd.Parameters.Add(new SqlParameter("@Id", cst.Id));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", cst.Descricao));
                        cmd.Parameters.Add(new SqlParameter("@Finalidade", cst.Finalidade));

                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("CSTRT", cst.Id, "ALTE", "");


                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CSTRTDAL - Falha na alteração de cstrt. \n" + ex.Message);
                    }


                    // This is always an empty string, since a non-empty xmotivo already threw
                    // above.
                    return xmotivo;
                }
            }

        }


        /// <summary>
        /// Refuses to delete while CCT rows whose first three Id characters point to this Id exist.
        /// Those rows would otherwise fail validation in CCTDAL and read as found but with an empty CSTRT.
        /// </summary>
        public static string Excluir(Modelo.Cadastro.CSTRT cst)
        {
            string r = "";

            if (!Existe(cst.Id))
            {
                throw new Exception("CSTRTDAL - Não existe a CST.");
            }

            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cnn.Open();

                    try
                    {

                        // LEFT(Id, 3) matches the rule in CCTDAL.Consistir that a CCT Id starts
                        // with its CSTRT Id. For example, CCT "ABC123" blocks deleting CSTRT
                        // "ABC".
                        cmd.CommandText = "select count(*) from CCT where LEFT(Id, 3) = @Id ";
                        // The same command and the same @Id parameter serve both this count and
                        // the delete below; only CommandText is replaced in between.
                        cmd.Parameters.Add(new SqlParameter("@Id", cst.Id));

                        if (int.Parse(cmd.ExecuteScalar().ToString()) > 0)
                        {
                            // This throw is caught by the handler below, so callers receive it
                            // wrapped as "Falha na exclusão de cstrt" followed by this text.
                            throw new Exception("Existem CCT com a CSTRT " + cst.Id);
                        }

                        string stringSQL = "";

                        stringSQL += "delete from CSTRT ";
                        stringSQL += " where Id = @Id ";

                        // The parameter collection still holds @Id from the count query, which is
                        // why no parameter is added here.
                        cmd.CommandText = stringSQL;

                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("CSTRT", cst.Id, "EXCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CSTRTDAL - Falha na exclusão de cstrt. \n" + ex.Message);
                    }

                    return r;
                }
            }
        }

        /// <summary>
        /// Concatenates the messages of the three field checks, each ending in a newline. An empty
        /// result means the object is valid. Unlike CCTDAL, these checks do not query the database.
        /// </summary>
        public static string Consistir(Modelo.Cadastro.CSTRT cst)
        {
            string r = "";

            r += ConsistirId(cst.Id);
            r += ConsistirDescricao(cst.Descricao);
            r += ConsistirFinalidade(cst.Finalidade);

            return r;
        }

        public static string ConsistirId(string x)
        {
            string r = "";
            // The limits passed to ConsistirAlfa differ per field: 3 for Id, 60 for Descricao and
            // 512 for Finalidade.
            if (Modelo._Util.Util.ConsistirAlfa(x, 3) != "") r = "Id inválido. " + x + Environment.NewLine;

            return r;
        }

        public static string ConsistirDescricao(string x)
        {
            string r = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 60) != "") r = "Descrição inválida. " + x + Environment.NewLine;

            return r;
        }

        public static string ConsistirFinalidade(string x)
        {
            string r = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 512) != "")
            {
                r = "Finalidade inválida. " + x + Environment.NewLine;
            }

            return r;
        }

        /// <summary>
        /// The Nome column is the trimmed Id, a space and the trimmed Descricao. Id is returned
        /// untrimmed, rows come ordered by Id, and PesquisaDAL.Pesquisar fills d.
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet d = new System.Data.DataSet();

            string stringSQL = "";

            stringSQL += " select ";
            stringSQL += "   RTRIM(Id) + ' ' + RTRIM(Descricao) as Nome,";
            stringSQL += "   Id as Id ";
            stringSQL += " from CSTRT";
            stringSQL += " order by Id ";

            PesquisaDAL.Pesquisar(stringSQL, d, null);

            return d;
        }

        /// <summary>
        /// Returns the first table that PesquisaDAL.Pesquisar placed in the DataSet, with all three
        /// columns right-trimmed.
        /// </summary>
        public static System.Data.DataTable GetTable()
        {
            System.Data.DataSet d = new System.Data.DataSet();

            string stringSQL = "";

            stringSQL += " select ";
            stringSQL += "   RTRIM(Id) as Id,";
            stringSQL += "   RTRIM(Descricao) as Descricao,";
            stringSQL += "   RTRIM(Finalidade) as Finalidade";
            stringSQL += " from CSTRT";
            stringSQL += " order by Id ";

            PesquisaDAL.Pesquisar(stringSQL, d, null);

            return d.Tables[0];
        }

    }
}
