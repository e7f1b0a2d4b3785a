/*
 * Reads, validates and writes rows of the Grades table for Grade objects, one short-lived
 * SqlConnection per call, with every SQL value passed as a parameter. Incluir and Alterar first
 * run Consistir, then check the code with VerSeExiste, then write and record the action through
 * LoggDAL.Incluir; Excluir skips Consistir. VerSeExiste and the Consistir family report through
 * strings, where an empty string means success and a non-empty one carries the message. Database
 * faults are rethrown as a plain Exception whose text is a class prefix plus the original message.
 * GetTable and GetCombo feed lists and pickers.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
    public class GradeDAL
    {
        /// <summary>
        /// Fills the given Grade in place from the row whose Codigo matches grade.Codigo. It
        /// returns "" when a row was found, or a not-found message with the grade left untouched.
        /// </summary>
        public static string Ler(Grade grade)
        {
            string msg = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // Open runs before the try, so a connection failure reaches the caller as the raw
                // SqlClient exception rather than the wrapped GradeDAL message.
                conn.Open();
                SqlCommand qry = conn.CreateCommand();
                qry.Connection = conn;
                try
                {
                    string sql = "";
                    sql += " select top 1  ";
                    sql += " Codigo, ";
                    sql += " Nome, ";
                    sql += " Cor, ";
                    sql += " Tamanho, ";
                    sql += " Genero, ";
                    sql += " Colecao, ";
                    sql += " Outra, ";
                    sql += " OutraNome ";
                    sql += " from Grades ";
                    sql += "  where Codigo = @Codigo ";
                    qry.CommandText = sql;
                    qry.Parameters.Add(new SqlParameter("@Codigo", grade.Codigo));

                    bool leu = false;
                    using (SqlDataReader dr = qry.ExecuteReader())
                    {
                        // "top 1" limits the result to one row, so the loop body runs at most
                        // once; it is used only to detect whether any row came back.
                        while (dr.Read())
                        {
                            leu = true;
                            // A NULL column arrives as DBNull, whose ToString is "", so nullable
                            // columns become empty strings rather than null.
                            grade.Codigo = dr["Codigo"].ToString();
                            grade.Nome = dr["Nome"].ToString();
                            grade.Cor = dr["Cor"].ToString();
                            grade.Tamanho = dr["Tamanho"].ToString();
                            grade.Genero = dr["Genero"].ToString();
                            grade.Colecao = dr["Colecao"].ToString();
                            grade.Outra = dr["Outra"].ToString();
                            grade.OutraNome = dr["OutraNome"].ToString();
                        }
                    }

                    // A missing code is not an error here; the caller must check the returned
                    // message to tell found from not found.
                    if (!leu)
                    {
                        msg = "Não existe grade " + grade.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    // Only ex.Message is kept, so the caller sees one Exception type whatever
                    // failed inside, including reader or cast errors.
                    throw new Exception("GradeDAL - Falha na leitura de grade. \n" + ex.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Inverted convention: returns "" when at least one row has this code, and a "Não existe"
        /// message when none does. Incluir treats "" as a duplicate, and Alterar and Excluir treat
        /// non-empty as missing.
        /// </summary>
        public static string VerSeExiste(string codigo)
        {
            string msg = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand qry = conn.CreateCommand();
                qry.Connection = conn;
                try
                {
                    qry.CommandText = "select count(*) from Grades where Codigo = @Codigo ";
                    qry.Parameters.Clear();
                    qry.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // count(*) comes back from ExecuteScalar as a boxed int, so the direct cast
                    // holds for SQL Server.
                    int leu = (int)qry.ExecuteScalar();
                    if (leu == 0)
                    {
                        msg = "Não existe a grade " + codigo;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("GradeDAL - Falha na leitura de ver se existe de grade. \n" + ex.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Order matters: field validation first, so bad input never reaches the database, then the
        /// duplicate check, then the insert. Both checks throw rather than return a message, so the
        /// string result is always "" on success.
        /// </summary>
        public static string Incluir(Grade grade)
        {
            string msg = Consistir(grade);
            if (!msg.Equals(""))
            {
                throw new Exception("GradeDAL - Erros detectados. \n" + msg);
            }

            // An empty message from VerSeExiste means the code is already present, which is why
            // the empty case throws.
            if (VerSeExiste(grade.Codigo).Equals(""))
            {
                throw new Exception("GradeDAL - Já existe a grade.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand qry = conn.CreateCommand())
                {
                    try
                    {
                        // Unlike Ler, the open is inside the try, so connection failures here
                        // carry the "Falha na inclusão" prefix.
                        conn.Open();
                        string sql = "";
                        sql += " insert into Grades ( ";
                        sql += " Codigo, ";
                        sql += " Nome, ";
                        sql += " Cor, ";
                        sql += " Tamanho, ";
                        sql += " Genero, ";
                        sql += " Colecao, ";
                        sql += " Outra, ";
                        sql += " OutraNome ";
                        sql += " ) values ( ";
                        sql += " @Codigo,  ";
                        sql += " @Nome, ";
                        sql += " @Cor, ";
                        sql += " @Tamanho, ";
                        sql += " @Genero, ";
                        sql += " @Colecao, ";
                        sql += " @Outra, ";
                        sql += " @OutraNome ";
                        sql += " ) ";
                        qry.CommandText = sql;
                        qry.Parameters.Add(new SqlParameter("@Codigo", grade.Codigo));
                        qry.Parameters.Add(new SqlParameter("@Nome", grade.Nome));
                        qry.Parameters.Add(new SqlParameter("@Cor", grade.Cor));
                        qry.Parameters.Add(new SqlParameter("@Tamanho", grade.Tamanho));
                        qry.Parameters.Add(new SqlParameter("@Genero", grade.Genero));
                        qry.Parameters.Add(new SqlParameter("@Colecao", grade.Colecao));
                        qry.Parameters.Add(new SqlParameter("@Outra", grade.Outra));
                        qry.Parameters.Add(new SqlParameter("@OutraNome", grade.OutraNome));
                        qry.ExecuteNonQuery();
                        // The log call runs after ExecuteNonQuery without a transaction, so if
                        // logging throws, the row is already inserted yet the caller receives an
                        // inclusion failure.
                        LoggDAL.Incluir("ProdutoGrade", grade.Codigo, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GradeDAL - Falha na inclusão de grade. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Same sequence as Incluir, but it requires the code to exist. msg is known to be "" once
        /// validation passes, so that is what is returned.
        /// </summary>
        public static string Alterar(Grade grade)
        {
            string msg = Consistir(grade);
            if (!msg.Equals(""))
            {
                throw new Exception("GradeDAL - Erros detectados. \n" + msg);
            }

            if (!VerSeExiste(grade.Codigo).Equals(""))
            {
                throw new Exception("GradeDAL - Não existe a grade.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand qry = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                        string sql = "";
                        sql += " update Grades set ";
                        sql += " Nome = @Nome, ";
                        sql += " Cor = @Cor, ";
                        sql += " Tamanho = @Tamanho, ";
                        sql += " Genero = @Genero, ";
                        sql += " Colecao = @Colecao, ";
                        sql += " Outra = @Outra, ";
                        sql += " OutraNome = @OutraNome ";
                        // Codigo only selects the row and is never changed; moving a grade to
                        // another code needs a delete plus an insert.
                        sql += " where Codigo = @Codigo ";
                        qry.CommandText = sql;
                        qry.Connection = conn;
                        qry.Parameters.Add(new SqlParameter("@Codigo", grade.Codigo));
                        qry.Parameters.Add(new SqlParameter("@Nome", grade.Nome));
                        qry.Parameters.Add(new SqlParameter("@Cor", grade.Cor));
                        qry.Parameters.Add(new SqlParameter("@Tamanho", grade.Tamanho));
                        qry.Parameters.Add(new SqlParameter("@Genero", grade.Genero));
                        qry.Parameters.Add(new SqlParameter("@Colecao", grade.Colecao));
                        qry.Parameters.Add(new SqlParameter("@Outra", grade.Outra));
                        qry.Parameters.Add(new SqlParameter("@OutraNome", grade.OutraNome));
                        qry.ExecuteNonQuery();
                        LoggDAL.Incluir("ProdutoGrade", grade.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GradeDAL - Falha na alteração de grade. \n" + ex.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Deletes by code after confirming it exists; the other fields of the Grade are not
        /// validated or used.
        /// </summary>
        public static string Excluir(Grade grade)
        {
            string msg = "";

            if (!VerSeExiste(grade.Codigo).Equals(""))
            {
                throw new Exception("GradeDAL - Não existe a grade.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand qry = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();

                        qry.CommandText = " delete from Grades where Codigo = @Codigo ";
                        qry.Parameters.Add(new SqlParameter("@Codigo", grade.Codigo));

                        qry.ExecuteNonQuery();
                        // The delete is tagged "EXCL" for the same ProdutoGrade log key used by
                        // inclusion and alteration.
                        LoggDAL.Incluir("ProdutoGrade", grade.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GradeDAL - Falha na exclusão de grade. \n" + ex.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Runs all eight field checks and concatenates their messages, each ending in a newline,
        /// so "" means every field passed and otherwise every failing field is listed at once.
        /// </summary>
        public static string Consistir(Grade grade)
        {
            string msg = "";
            msg += ConsistirCodigo(grade.Codigo);
            msg += ConsistirNome(grade.Nome);
            msg += ConsistirCor(grade.Cor);
            msg += ConsistirTamanho(grade.Tamanho);
            msg += ConsistirGenero(grade.Genero);
            msg += ConsistirColecao(grade.Colecao);
            msg += ConsistirOutra(grade.Outra);
            msg += ConsistirOutraNome(grade.OutraNome);
            return msg;
        }

        public static string ConsistirCodigo(string codigo)
        {
            string msg = "";
            // Input is trimmed first, then it must be 1 to 20 characters of digits or uppercase
            // letters: " AB12 " passes, "ab12" and "" fail. A null code throws at Trim.
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,20}$)"))
            {
                // The message shows the untrimmed input, so surrounding spaces stay visible to the
                // user.
                msg = "Código inválido. " + codigo + System.Environment.NewLine;
            }
            return msg;
        }

        public static string ConsistirNome(string nome)
        {
            string msg = "";
            // LimparCaracteres changes only this local copy; the Grade itself keeps the raw value,
            // which is what Incluir and Alterar write.
            nome = Util.LimparCaracteres(nome);
            if (!Util.ConsistirAlfa(nome, 40).Equals("")) msg = "Nome inválido. " + nome + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirCor(string cor)
        {
            string msg = "";
            cor = Util.LimparCaracteres(cor);
            // Cor, Tamanho, Genero, Colecao, Outra and OutraNome all use ConsistirAlfaBranco with
            // 16, while Nome uses ConsistirAlfa with 40; any non-empty result from Util counts as
            // rejection.
            if (!Util.ConsistirAlfaBranco(cor, 16).Equals("")) msg = "Cor inválida. " + cor + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirTamanho(string tamanho)
        {
            string msg = "";
            tamanho = Util.LimparCaracteres(tamanho);
            if (!Util.ConsistirAlfaBranco(tamanho, 16).Equals("")) msg = "Tamanho inválido. " + tamanho + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirGenero(string genero)
        {
            string msg = "";
            genero = Util.LimparCaracteres(genero);
            if (!Util.ConsistirAlfaBranco(genero, 16).Equals("")) msg = "Gênero inválid. " + genero + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Checks Colecao, whose value arrives under the parameter name estacao.
        /// </summary>
        public static string ConsistirColecao(string estacao)
        {
            string msg = "";
            estacao = Util.LimparCaracteres(estacao);
            if (!Util.ConsistirAlfaBranco(estacao, 16).Equals("")) msg = "Coleção inválida. " + estacao + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirOutra(string outra)
        {
            string msg = "";
            outra = Util.LimparCaracteres(outra);
            if (!Util.ConsistirAlfaBranco(outra, 16).Equals("")) msg = "Outra grade inválida. " + outra + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirOutraNome(string outraNome)
        {
            string msg = "";
            outraNome = Util.LimparCaracteres(outraNome);
            if (!Util.ConsistirAlfaBranco(outraNome, 16).Equals("")) msg = "Nome de outra grade inválido. " + outraNome + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Returns every grade ordered by code as new Grade objects; an empty table yields an empty
        /// list, not null.
        /// </summary>
        public static IList<Grade> GetTable()
        {
            IList<Grade> lista = new List<Grade>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand qry = conn.CreateCommand();
                qry.Connection = conn;
                try
                {
                    string sql = "";
                    sql += " select  ";
                    sql += " Codigo,  ";
                    sql += " Nome,  ";
                    sql += " Cor,  ";
                    sql += " Tamanho,  ";
                    sql += " Genero,  ";
                    sql += " Colecao,  ";
                    sql += " Outra,  ";
                    sql += " OutraNome  ";
                    sql += " from Grades ";
                    sql += " order by Codigo ";

                    qry.CommandText = sql;
                    using (SqlDataReader dr = qry.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Grade grade = new Grade();
                            grade.Codigo = dr["Codigo"].ToString();
                            grade.Nome = dr["Nome"].ToString();
                            grade.Cor = dr["Cor"].ToString();
                            grade.Tamanho = dr["Tamanho"].ToString();
                            grade.Genero = dr["Genero"].ToString();   
                            grade.Colecao = dr["Colecao"].ToString();
                            grade.Outra = dr["Outra"].ToString();
                            grade.OutraNome = dr["OutraNome"].ToString();
                            lista.Add(grade);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The prefix reads ProdutoGradeDAL here, unlike the GradeDAL prefix of the
                    // other methods.
                    throw new Exception("ProdutoGradeDAL - Falha na coleta de grades. \n" + ex.Message);
                }

                return lista;
            }
        }

        /// <summary>
        /// Builds the picker source: trimmed name and code for each grade, plus one extra row,
        /// filled into a new DataSet by PesquisaDAL.Pesquisar with null as the third argument.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            string sql = "";
            sql += " select ";
            sql += " RTRIM(Nome) as Nome, ";
            sql += " RTRIM(Codigo) as Codigo ";
            sql += " from Grades ";
            sql += " union all ";
            // Adds a "Sem Grade " entry with an empty code, so a picker can offer "no grade". "top
            // 1" without FROM still yields exactly one row.
            sql += " select top 1 'Sem Grade ' as Nome, '' ";
            // Sorting by the second column, Codigo, puts the empty code of the "Sem Grade " row
            // ahead of every real code, since valid codes have at least one character.
            sql += " order by 2 ";
            PesquisaDAL.Pesquisar(sql, ds, null);
            return ds;
        }


    }
}
