/*
 * Reads, validates, inserts, updates and deletes rows of the CCT table, and builds list data from
 * it for selection controls and grids. Every write goes through Consistir first, then through
 * Existe. Consistir calls into CSTRTDAL, because the first three characters of a CCT Id must name
 * an existing CSTRT row. After each successful write, LoggDAL.Incluir records the table, the Id
 * and an action code (INCL, ALTE or EXCL). The class has no fields. The only thing shared between
 * calls is the connection string in Modelo.Configuracao.RegraNegocio.Conexao, and each database
 * method opens and disposes its own connection.
 */
using System;
using System.Linq;
using System.Data;
using Microsoft.Data.SqlClient;


namespace Persistencia.Cadastro
{
    public class CCTDAL
    {

        /// <summary>
        /// Fills the CCT object passed in with the row whose Id matches cst.Id, then loads the
        /// linked CSTRT into cst.CSTRT. It returns an empty string when the row was found and "Não
        /// existe &lt;Id&gt;" when it was not; in that case the object keeps the values it had
        /// before. Database errors arrive as exceptions, not as the return value.
        /// </summary>
        public static string Ler(Modelo.Cadastro.CCT cst)
        {
            string r = "";
            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // Open runs outside the try, so a connection failure propagates as-is, without the
                // "CCTDAL - Falha na leitura" prefix that the catch below adds.
                cnn.Open();

                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;

                try
                {
                    string stringSQL = "";

                    stringSQL += "select top 1 ";
                    stringSQL += "    Id, ";
                    stringSQL += "    CSTRT,";
                    stringSQL += "    Descricao,";
                    stringSQL += "    Nome,";
                    stringSQL += "    Emenda,";
                    stringSQL += "    LCRedacao,";
                    stringSQL += "    LCTexto,";
                    stringSQL += "    VigenciaInicio,";
                    stringSQL += "    VigenciaFim";
                    stringSQL += " from CCT";
                    stringSQL += " where Id = @Id ";

                    cmd.CommandText = stringSQL;
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@Id", cst.Id));

                    bool existe = false;

                    using (SqlDataReader rs_cst = cmd.ExecuteReader())
                    {
                        // With "top 1" and a filter on Id this loop runs at most once; existe
                        // records whether it ran.
                        while (rs_cst.Read())
                        {
                            existe = true;
                            // cst.CSTRT must already be an instance, because only its Id is
                            // assigned here.
                            cst.CSTRT.Id = rs_cst["CSTRT"].ToString().Trim();
                            cst.Descricao = rs_cst["Descricao"].ToString().Trim();
                            cst.Nome = rs_cst["Nome"].ToString().Trim();
                            cst.Emenda = rs_cst["Emenda"].ToString().Trim();
                            cst.LCRedacao = rs_cst["LCRedacao"].ToString().Trim();
                            cst.LCTexto = rs_cst["LCTexto"].ToString().Trim();
                            // The date goes through text and DateTime.Parse under the current
                            // culture. A NULL column turns into an empty string, Parse throws, and
                            // the catch below rewraps the error.
                            cst.VigenciaInicio = DateTime.Parse(rs_cst["VigenciaInicio"].ToString().Trim());
                            cst.VigenciaFim = DateTime.Parse(rs_cst["VigenciaFim"].ToString().Trim());

                            // This opens a second connection while this reader is still open. Its
                            // return value is ignored, so a missing CSTRT leaves cst.CSTRT with
                            // only its Id set.
                            CSTRTDAL.Ler(cst.CSTRT);
                        }
                    }

                    if (existe == false)
                    {
                        r = "Não existe " + cst.Id;
                    }
                }
                catch (Exception ex)
                {
                    // The new exception carries only the original message text, prefixed with the
                    // class and operation names.
                    throw new Exception("CCTDAL - Falha na leitura de CCT. \n" + ex.Message);
                }
                return r;
            }

        }

        /// <summary>
        /// Returns true when at least one CCT row has this Id. The flag starts true and turns false
        /// only when the count is exactly zero.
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

                    cmd.CommandText = "select count(*) from CCT where Id = @Id ";

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Id", id));

                    // ExecuteScalar returns the count(*) value, which is converted to text and
                    // then parsed as an int.
                    int x = int.Parse(cmd.ExecuteScalar().ToString());

                    if (x == 0)
                    {
                        existe = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("CSTDAL - Falha em ver se existe de CCT. \n" + ex.Message);
                }
                return existe;
            }

        }

        /// <summary>
        /// Inserts a new CCT row and returns an empty string on success. Validation errors, a
        /// duplicate Id and database failures are all reported by throwing.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.CCT cst)
        {
            // Consistir returns every validation message joined together, one per line. Any
            // non-empty result aborts the insert before the database is touched.
            string xmotivo = Consistir(cst);
            if (xmotivo != "")
            {
                throw new Exception("CCTDAL - Erros detectados.\n" + xmotivo);
            }

            // The duplicate check uses a separate connection from the one the insert opens below.
            if (Existe(cst.Id))
            {
                throw new Exception("CCTDAL - Já existe a CCT.");
            }

            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    try
                    {

                        cnn.Open();

                        string stringSQL = "";

                        stringSQL += "insert into CCT  ( ";
                        stringSQL += "     Id,";
                        stringSQL += "     CSTRT,";
                        stringSQL += "     Descricao, ";
                        stringSQL += "     Nome,";
                        stringSQL += "     Emenda,";
                        stringSQL += "     LCRedacao,";
                        stringSQL += "     LCTexto,";
                        stringSQL += "     VigenciaInicio,";
                        stringSQL += "     VigenciaFim";
                        stringSQL += ") values ( ";
                        stringSQL += "     @Id,  ";
                        stringSQL += "     @CSTRT,";
                        stringSQL += "     @Descricao, ";
                        stringSQL += "     @Nome,";
                        stringSQL += "     @Emenda,";
                        stringSQL += "     @LCRedacao,";
                        stringSQL += "     @LCTexto,";
                        stringSQL += "     @VigenciaInicio,";
                        stringSQL += "     @VigenciaFim";
                        stringSQL += ")";

                        cmd.CommandText = stringSQL;


                        cmd.Parameters.Add(new SqlParameter("@Id", cst.Id));
                        // Only the Id of the nested CSTRT is stored; its other properties are not
                        // written to the CCT table.
                        cmd.Parameters.Add(new SqlParameter("@CSTRT", cst.CSTRT.Id));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", cst.Descricao));
                        cmd.Parameters.Add(new SqlParameter("@Nome", cst.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Emenda", cst.Emenda));
                        cmd.Parameters.Add(new SqlParameter("@LCRedacao", cst.LCRedacao));
                        cmd.Parameters.Add(new SqlParameter("@LCTexto", cst.LCTexto));
                        cmd.Parameters.Add(new SqlParameter("@VigenciaInicio", cst.VigenciaInicio));
                        cmd.Parameters.Add(new SqlParameter("@VigenciaFim", cst.VigenciaFim));

                        cmd.ExecuteNonQuery();
                        // The log entry is written only after ExecuteNonQuery returns, using the
                        // action code INCL.
                        LoggDAL.Incluir("CCT", cst.Id, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CCTDAL - Falha na inclusão na CCT. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Rewrites every column of an existing CCT row, matched by Id. It uses the same validation
        /// and the same exception-based error reporting as Incluir, but the target row must already
        /// exist.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.CCT cst)
        {
            string xmotivo = Consistir(cst);
            if (xmotivo != "")
            {
                throw new Exception("CSTDAL - Erros detectados.\n" + xmotivo);
            }

            if (!Existe(cst.Id))
            {
                throw new Exception("CCTDAL - Não existe a CCT.");
            }

            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    try
                    {

                        cnn.Open();

                        string stringSQL = "";

                        // Id appears only in the where clause, so this method cannot change the Id
                        // of a row.
                        stringSQL += "update CCT set ";
                        stringSQL += "     CSTRT = @CSTRT,";
                        stringSQL += "     Descricao = @Descricao, ";
                        stringSQL += "     Nome = @Nome,";
                        stringSQL += "     Emenda = @Emenda,";
                        stringSQL += "     LCRedacao = @LCRedacao,";
                        stringSQL += "     LCTexto = @LCTexto,";
                        stringSQL += "     VigenciaInicio = @VigenciaInicio,";
                        stringSQL += "     VigenciaFim = @VigenciaFim";
                        stringSQL += " where Id = @Id ";

                        cmd.CommandText = stringSQL;
                        cmd.Connection = cnn;

                        cmd.Parameters.Add(new SqlParameter("@Id", cst.Id));
                        cmd.Parameters.Add(new SqlParameter("@CSTRT", cst.CSTRT.Id));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", cst.Descricao));
                        cmd.Parameters.Add(new SqlParameter("@Nome", cst.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Emenda", cst.Emenda));
                        cmd.Parameters.Add(new SqlParameter("@LCRedacao", cst.LCRedacao));
                        cmd.Parameters.Add(new SqlParameter("@LCTexto", cst.LCTexto));
                        cmd.Parameters.Add(new SqlParameter("@VigenciaInicio", cst.VigenciaInicio));
                        cmd.Parameters.Add(new SqlParameter("@VigenciaFim", cst.VigenciaFim));

                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("CCT", cst.Id, "ALTE", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CCTDAL - Falha na alteração de CCT. \n" + ex.Message);
                    }


                    // xmotivo is always empty at this point, because a non-empty value threw
                    // above.
                    return xmotivo;
                }
            }

        }


        /// <summary>
        /// Deletes the CCT row with cst.Id after confirming it exists. None of the other properties
        /// are validated or used.
        /// </summary>
        public static string Excluir(Modelo.Cadastro.CCT cst)
        {
            string r = "";

            if (!Existe(cst.Id))
            {
                throw new Exception("CCTDAL - Não existe a CST.");
            }

            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    // The connection is opened outside the try, so an open failure is not prefixed
                    // with "Falha na exclusão".
                    cnn.Open();

                    try
                    {

                        string stringSQL = "";

                        stringSQL += "delete from CCT ";
                        stringSQL += " where Id = @Id ";

                        cmd.CommandText = stringSQL;

                        cmd.Parameters.Add(new SqlParameter("@Id", cst.Id));

                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("CCT", cst.Id, "EXCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CCTDAL - Falha na exclusão de CCT. \n" + ex.Message);
                    }

                    return r;
                }
            }
        }

        /// <summary>
        /// Runs every field check and concatenates their messages, each ending in a newline. An
        /// empty result means the object is valid. Several checks query CSTRT, so validation needs
        /// the database too.
        /// </summary>
        public static string Consistir(Modelo.Cadastro.CCT cst)
        {
            string r = "";

            r += ConsistirId(cst.Id);
            r += ConsistirCSTRT(cst.CSTRT.Id);
            // The linked CSTRT must equal the first three characters of Id. For example, Id
            // "ABC123" requires CSTRT.Id "ABC"; a CSTRT.Id of "ABD" adds this message. When that
            // prefix names no CSTRT, "CST RT inválida" can appear more than once, once from
            // ConsistirId and again from the lines around this one.
            if (cst.Id != null && cst.Id.Length >= 3 && cst.CSTRT.Id != cst.Id.Substring(0, 3)) r += "CST RT inválida. " + cst.CSTRT.Id + Environment.NewLine;
            r += ConsistirDescricao(cst.Descricao);
            r += ConsistirNome(cst.Nome);
            r += ConsistirEmenda(cst.Emenda);
            r += ConsistirLCRedacao(cst.LCRedacao);
            r += ConsistirLCTexto(cst.LCTexto);
            // The dates are turned into text with DateTime.ToString under the current culture
            // before ConsistirData checks them.
            r += ConsistirVigenciaInicio(cst.VigenciaInicio.ToString());
            r += ConsistirVigenciaFim(cst.VigenciaFim.ToString());

            return r;
        }

        /// <summary>
        /// An Id must pass ConsistirAlfa with limit 6, must be at least six characters long, and
        /// its first three characters must be an existing CSTRT Id. Each failure returns a single
        /// message; later checks are skipped.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string r = "";

            if (Modelo._Util.Util.ConsistirAlfa(x, 6) != "") return "Id inválido. " + x + Environment.NewLine;
            // This runs only after ConsistirAlfa has passed. It rejects Ids shorter than six
            // characters even when ConsistirAlfa accepted them, and it also guarantees that
            // Substring(0, 3) below is in range.
            if (x.Length < 6) return "Id inválido. " + x + Environment.NewLine;
            r = ConsistirCSTRT(x.Substring(0,3));

            return r;
        }

        /// <summary>
        /// Builds a temporary CSTRT holding only the Id and asks CSTRTDAL.Ler for it. Any non-empty
        /// reply ("Não existe ...") becomes an invalid-CSTRT message, while a database failure
        /// escapes as an exception.
        /// </summary>
        public static string ConsistirCSTRT(string x)
        {
            string r = "";

            Modelo.Cadastro.CSTRT y = new Modelo.Cadastro.CSTRT();
            y.Id = x;

            r = CSTRTDAL.Ler(y);
            if (r != "") r = "CST RT inválida. " + x + Environment.NewLine;

            return r;
        }


        public static string ConsistirDescricao(string x)
        {
            string r = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 1024) != "") r = "Descrição inválida. " + x + Environment.NewLine;

            return r;
        }

        public static string ConsistirNome(string x)
        {
            string r = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 1024) != "")
            {
                r = "Nome inválido. " + x + Environment.NewLine;
            }

            return r;
        }

        /// <summary>
        /// Emenda, LCRedacao and LCTexto use ConsistirAlfaBranco, while Descricao and Nome use
        /// ConsistirAlfa. All five use the limit 1024.
        /// </summary>
        public static string ConsistirEmenda(string x)
        {
            string r = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 1024) != "")
            {
                r = "Emenda inválida. " + x + Environment.NewLine;
            }

            return r;
        }

        public static string ConsistirLCRedacao(string x)
        {
            string r = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 1024) != "")
            {
                r = "Redação LC inválida. " + x + Environment.NewLine;
            }

            return r;
        }

        public static string ConsistirLCTexto(string x)
        {
            string r = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 1024) != "")
            {
                r = "Texto LC inválido. " + x + Environment.NewLine;
            }

            return r;
        }

        /// <summary>
        /// The argument is the text form of a DateTime, so the outcome depends on ConsistirData
        /// accepting the format the current culture produces.
        /// </summary>
        public static string ConsistirVigenciaInicio(string x)
        {
            string r = "";
            if (Modelo._Util.Util.ConsistirData(x) != "")
            {
                r = "Vigência início inválida. " + x + Environment.NewLine;
            }

            return r;
        }

        public static string ConsistirVigenciaFim(string x)
        {
            string r = "";
            if (Modelo._Util.Util.ConsistirData(x) != "")
            {
                r = "Vigência fim inválida. " + x + Environment.NewLine;
            }

            return r;
        }

        /// <summary>
        /// Returns a DataSet for selection lists. Its Nome column joins the trimmed Id and the
        /// trimmed Descricao with one space; for example, Id "ABC123" and Descricao "Geral" give
        /// "ABC123 Geral". Id is returned untrimmed, rows are ordered by Id, and
        /// PesquisaDAL.Pesquisar runs the query into d.
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet d = new System.Data.DataSet();

            string stringSQL = "";

            stringSQL += " select ";
            stringSQL += "   RTRIM(Id) + ' ' + RTRIM(Descricao) as Nome,";
            stringSQL += "   Id as Id ";
            stringSQL += " from CCT";
            stringSQL += " order by Id ";

            PesquisaDAL.Pesquisar(stringSQL, d, null);

            return d;
        }

        /// <summary>
        /// Returns trimmed Id, Descricao and Nome ordered by Id. It takes d.Tables[0], so it relies
        /// on PesquisaDAL.Pesquisar having added a table to the DataSet.
        /// </summary>
        public static System.Data.DataTable GetTable()
        {
            System.Data.DataSet d = new System.Data.DataSet();

            string stringSQL = "";

            stringSQL += " select ";
            stringSQL += "   RTRIM(Id) as Id,";
            stringSQL += "   RTRIM(Descricao) as Descricao,";
            stringSQL += "   RTRIM(Nome) as Nome";
            stringSQL += " from CCT";
            stringSQL += " order by Id ";

            PesquisaDAL.Pesquisar(stringSQL, d, null);

            return d.Tables[0];
        }



    }
}
