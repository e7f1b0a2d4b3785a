/*
 * Reads and maintains rows of the Estados table, each keyed by Sigla and holding Nome and
 * AliquotaInterestadual. Each method that queries the database opens its own SqlConnection from
 * RegraNegocio.Conexao and rethrows failures as an Exception whose text starts with "EstadoDAL -"
 * followed by the inner message. Incluir and Alterar first run Consistir and then Existe on a
 * separate connection, write the row, and record an action code through LoggDAL.Incluir. Excluir
 * checks only Existe. The Consistir methods return an empty string when a value passes and one
 * text line per failure, so callers accept a value by comparing the result with "".
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.Cadastro
{
	public class EstadoDAL
	{
         /// <summary>
         /// Uses estado.Sigla as the search key and fills the same object from the matching row.
         /// Returns "" when the row is found and a not-found message otherwise.
         /// </summary>
         public static string Ler(Estado estado)
        {
            string mensagem = "";

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                // Open is called before the try block, so a connection failure propagates
                // unwrapped rather than as an "EstadoDAL -" exception.
                conexao.Open();
                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;
                try
                {
                    string sql;
                    sql = "select top 1 \r\n" +
                          "  Sigla, \r\n" +
                          "  Nome,  \r\n" +
                          "  AliquotaInterestadual \r\n" +
                          "from Estados \r\n" +
                          "where Sigla = @Codigo";

                    cmd.CommandText = sql;
                    cmd.Parameters.Add(new SqlParameter("@Codigo", estado.Sigla));

                    // ok records whether any row came back. Because the query uses top 1, the loop
                    // body runs at most once.
                    Boolean ok = false;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ok = true;
                            // Unlike GetTable, these values are not trimmed, so any trailing
                            // spaces stored in the columns reach the object.
                            estado.Sigla = reader["Sigla"].ToString();
                            estado.Nome = reader["Nome"].ToString();
                            // The rate goes through ToString and then decimal.Parse, so the parse
                            // follows the current culture's number format. A failure here lands in
                            // the catch below.
                            estado.AliquotaInterestadual = decimal.Parse(reader["AliquotaInterestadual"].ToString());
                        }
                    }
                    if (!ok)
                    {
                        // A missing row is reported through the return value, not by an exception,
                        // and the object keeps whatever it held before.
                        mensagem = "Não existe o estado " + estado.Sigla;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("EstadoDAL - Falha na leitura de estado. \n" + e.Message);
                }
                return mensagem;
            }
        }        
        
        /// <summary>
        /// Starts from true and turns false only when the count is zero, so any count of one or
        /// more means the state exists.
        /// </summary>
        public static bool Existe(string codigo)
        {
            Boolean existe = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;       
                try
                {
                    cmd.CommandText = "select count(*) from Estados where Sigla = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // In SQL Server count(*) yields an int, which is what makes the direct cast
                    // valid.
                    int tot = (int)cmd.ExecuteScalar();
                    if (tot == 0)
                    {
                        existe = false;
                    }
                }
                 catch (Exception e)
                {
                    throw new Exception("EstadoDAL - Falha em ver se existe de estado. \n" + e.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// The steps run in order: validation, duplicate check, insert, then log. Every problem is
        /// thrown, and success returns "".
        /// </summary>
        public static string Incluir(Estado estado)
        {
            string mensagem = Consistir(estado);
            if (!mensagem.Equals(""))
            {
                throw new Exception("EstadoDAL - Erros detectados. \n" + mensagem);
            }
            if (Existe(estado.Sigla)) 
            {
                throw new Exception("EstadoDAL - Já existe o estado.");
            }
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conexao.CreateCommand())
                {
                    try
                    {
                        // Here Open sits inside the try, so a connection failure is wrapped as an
                        // inclusion failure.
                        conexao.Open();
                        cmd.CommandText = "insert into Estados (\r\n" +
                                          "Sigla, \r\n" +
                                          "Nome, \r\n" +
                                          "AliquotaInterestadual\r\n" +
                                          ") Values (\r\n" +
                                          "@Sigla, \r\n" +
                                          "@Nome, \r\n" +
                                          "@Aliquota\r\n" +
                                          ")";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Sigla", estado.Sigla));
                        cmd.Parameters.Add(new SqlParameter("@Nome", estado.Nome));
                        // The rate is bound as a decimal, while Consistir validated its string
                        // form.
                        cmd.Parameters.Add(new SqlParameter("@Aliquota", estado.AliquotaInterestadual));
                        cmd.ExecuteNonQuery();

                        // The log row is written only after the insert succeeds. If logging
                        // throws, the catch reports an inclusion failure even though the insert
                        // has already run.
                        LoggDAL.Incluir("Estado", estado.Sigla, "INCL", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("EstadoDAL - Falha na inclusão de estado. \n" + e.Message);
                    }
                    return "";
                }
            }
        }

     
        /// <summary>
        /// Sigla is the key and is not updated, so only Nome and the rate change. The row must
        /// already exist, and otherwise the call throws.
        /// </summary>
        public static string Alterar(Estado estado)
        {
            string mensagem = Consistir(estado);
            if (!mensagem.Equals(""))
            {
                throw new Exception("EstadoDAL - Erros detectados. \n" + mensagem);
            }
            if (!Existe(estado.Sigla))
            {
                throw new Exception("EstadoDAL - Não existe o estado.");
            }
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conexao.CreateCommand())
                {
                    try
                    {
                        conexao.Open();
                        cmd.CommandText = "   update Estados set \r\n" +
                                          "       Nome = @Nome, \r\n" +
                                          "       AliquotaInterestadual = @Aliquota\r\n" +
                                          "   where Sigla = @Sigla ";
                        cmd.Connection = conexao;
                        // Sigla and Nome are trimmed here, unlike Incluir, which binds them as
                        // given.
                        cmd.Parameters.Add(new SqlParameter("@Sigla", estado.Sigla.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Nome", estado.Nome.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Aliquota", estado.AliquotaInterestadual));
                        cmd.ExecuteNonQuery();

                        LoggDAL.Incluir("Estado", estado.Sigla, "ALTE", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("EstadoDAL - Falha na alteração de estado. \n" + e.Message);
                    }
                    // This is always "" at this point, because a non-empty validation result has
                    // already thrown.
                    return mensagem;
                }
            }
        }

        /// <summary>
        /// Deletion skips Consistir and requires only that the Sigla exist. It logs the action code
        /// "EXCL" after the delete.
        /// </summary>
        public static string Excluir(Estado estado)
        {
            string mensagem = "";
            if (!Existe(estado.Sigla))
            {
                throw new Exception("EstadoDAL - Não existe o estado.");
            }
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conexao.CreateCommand())
                {
                    try
                    {
                        conexao.Open();
                        cmd.CommandText = " delete from Estados where Sigla = @Codigo ";
                        cmd.Parameters.Add(new SqlParameter("@Codigo", estado.Sigla));
                        cmd.ExecuteNonQuery();

                        LoggDAL.Incluir("Estado", estado.Sigla, "EXCL", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("EstadoDAL - Falha na exclusão de estado. \n" + e.Message);
                    }
                    return mensagem;
                }
            }
        }


        /// <summary>
        /// Concatenates the three checks in order. For example, a bad Sigla with a valid name and
        /// rate yields the single line "Erro sigla. " plus the Sigla and a newline.
        /// </summary>
        public static string Consistir(Estado estado) {
            string mensagem = "";
            mensagem += ConsistirSigla(estado.Sigla);
            mensagem += ConsistirNome(estado.Nome);
            // The decimal rate is turned into a string so that it can go through
            // Util.ConsistirNum.
            mensagem += ConsistirAliquota(estado.AliquotaInterestadual.ToString());
            return mensagem;
        }

        public static string ConsistirSigla(string x) {
            string mensagem = "";
            // The value is trimmed before the check, but the untrimmed value is echoed in the
            // message.
            if (!Util.IsEstado(x.Trim()))
                mensagem = "Erro sigla. " + x + Environment.NewLine;
            return mensagem;
        }

        public static string ConsistirNome(string x) { 
            string mensagem = "";
            // Util.ConsistirAlfa signals a valid value with "". Its own text is discarded and
            // replaced with this message.
            if (!Util.ConsistirAlfa(x, 20).Equals(""))
                mensagem = "Nome inválido. " + x + Environment.NewLine;
            return mensagem;
        }



        public static string ConsistirAliquota(string x)
        {

            string mensagem = "";
            if (!Util.ConsistirNum(x, 2, 0, 100).Equals(""))
                mensagem = "Alíquota interestadual de ICMS inválida. " + x + Environment.NewLine;
            return mensagem;
        }

        /// <summary>
        /// "EX" must pair with a pais other than "BRASIL", and every other estado must pair with
        /// "BRASIL". Both comparisons are exact and case-sensitive. For example, ("EX","BRASIL")
        /// gives the first message and ("SP","ARGENTINA") gives the second. The two conditions
        /// exclude each other, so at most one message is returned.
        /// </summary>
        public static string ConsistirEstadoPais(string estado, string pais)
        {
            string mensagem = "";
            if (estado.Equals("EX"))
            {
                if (pais.Equals("BRASIL"))
                {
                    mensagem = "País Brasil com estado EX. Combinação inválida. " + Environment.NewLine;
                }
            }

             if (!estado.Equals("EX"))
            {
                if (!pais.Equals("BRASIL"))
                {
                    mensagem = "País não é Brasil com estado brasileiro. Combinação inválida. " + Environment.NewLine;
                }
            }

            return mensagem;
        }

        /// <summary>
        /// Returns every row ordered by Sigla, with Sigla and Nome trimmed. An empty table yields
        /// an empty list, not null.
        /// </summary>
        public static IList<Estado> GetTable()
        {
            IList<Estado> lista = new List<Estado>();
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;
                try
                {
                    string sql;
                    sql = "  select \r\n" +
                          "    Sigla, \r\n" +
                          "    Nome, \r\n" +
                          "    AliquotaInterestadual\r\n" +
                          "  from Estados\r\n" +
                          "  order by Sigla";

                    cmd.CommandText = sql;

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Estado item = new Estado();
                            item.Sigla = reader["Sigla"].ToString().Trim();
                            item.Nome = reader["Nome"].ToString().Trim();
                            item.AliquotaInterestadual = decimal.Parse(reader["AliquotaInterestadual"].ToString());
                            lista.Add( item );
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("EstadoDAL - Falha na coleta de Estados. \n" + e.Message);
                }
                return lista;
            }
        }
        
        /// <summary>
        /// Each row's Nome column shows the trimmed Sigla, two spaces and the trimmed name in
        /// brackets, such as "SP  [São Paulo]". Codigo carries the raw Sigla as the selectable
        /// value.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar("select \r\n" +
			                      "  rtrim(Sigla) + '  [' + rtrim(Nome) + ']' as Nome, \r\n" +
                                  "  Sigla as Codigo \r\n" +
                                  "from Estados \r\n" +
                                  "order by Sigla " 
                                  , ds, null);
            return ds;
        }


        /// <summary>
        /// ExecuteScalar returns null when no row matches, and unboxing null to decimal throws. So
        /// an unknown Sigla ends in the wrapped exception instead of returning the initial 0.
        /// </summary>
        public static decimal GetAliquota(string sigla)
        {
            decimal aliquota = 0;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand cmd = conexao.CreateCommand();
                cmd.Connection = conexao;
                try
                {
                    cmd.CommandText = "select AliquotaInterestadual from Estados where Sigla = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", sigla));
                    aliquota = (decimal)cmd.ExecuteScalar();                    
                }
                catch (Exception e)
                {
                    throw new Exception("EstadoDAL - Falha em pegar alíquota interestadual. \n" + e.Message);
                }
                return aliquota;
            }
        }
    }
}
