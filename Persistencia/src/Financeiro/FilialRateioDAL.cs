/*
 * Keeps one percentage per branch and nature pair in FiliaisRateios. Readers fill FilialRateio
 * objects and then load the related Filial and Natureza through their own DAL classes. Writers
 * first validate through Consistir and check existence through Ler, then change the row inside a
 * transaction and record the action with LoggDAL after the commit. A missing row comes back from
 * the readers as text, while write preconditions and database failures are thrown as exceptions.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Persistencia.Financeiro
{
    public class FilialRateioDAL
    {
        /// <summary>
        /// Loads the percentage for the branch and nature already set on rateio. Returns "" when
        /// found or "Não existe o rateio. " when not, and throws on database errors.
        /// </summary>
        public static string Ler(FilialRateio rateio)
        {
            var erro = "";

            var sql = "";

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                var comando = conexao.CreateCommand();
                comando.Connection = conexao;
                
                try
                {
                    
                    // The branch and nature pair identifies one share, and top 1 makes the loop
                    // below run at most once.
                    sql += " select top 1 ";
                    sql += "       FiliaisRateios.Filial, ";
                    sql += "       FiliaisRateios.Natureza,  ";
                    sql += "       FiliaisRateios.Percentual ";
                    sql += "  from FiliaisRateios ";
                    sql += " where FiliaisRateios.Filial = @Filial ";
                    sql += "   and FiliaisRateios.Natureza = @Natureza ";

                    comando.CommandText = sql;
                    comando.Parameters.Clear();

                    comando.Parameters.Add(new SqlParameter("@Filial", rateio.Filial.Codigo));
                    comando.Parameters.Add(new SqlParameter("@Natureza", rateio.Natureza.Id));

                    bool encontrei = false;

                    using (var reader = comando.ExecuteReader())
                        while (reader.Read())
                        {
                            encontrei = true;
                            // The decimal is turned into text and parsed back, both steps using
                            // the current culture.
                            rateio.Percentual = decimal.Parse(reader["Percentual"].ToString());
                            // These calls fill the Filial and Natureza objects held by rateio with
                            // their full records.
                            Persistencia.Cadastro.FilialDAL.Ler(rateio.Filial);
                            Persistencia.Cadastro.NaturezaDAL.Ler(rateio.Natureza);
                        }

                    if (!encontrei)
                    {
                        erro = "Não existe o rateio. ";
                    }

                }
                catch (Exception excecao)
                {
                    // Any failure, including one from the related reads, is rethrown with this
                    // prefix; only "not found" comes back as text.
                    throw new Exception("FilialRateioDAL - Falha na leitura de rateio. \n" + excecao.Message);
                }

                return erro;
            }
        }

        /// <summary>
        /// Appends one share per branch for the given nature to the caller's list and returns "" or
        /// "Não existe o rateio. ".
        /// </summary>
        public static string Ler(string natureza, IList<FilialRateio> lista)
        {
            var erro = "";

            var sql = "";

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                var comando = conexao.CreateCommand();
                comando.Connection = conexao;

                try
                {

                    // The left join keeps every branch, and coalesce gives 0 where the branch has
                    // no row for this nature. For example, with branches A, B and C and a single
                    // 40 row for A, the list gets 40, 0 and 0.
                    sql += " select Filiais.Codigo, ";
                    sql += "        coalesce(FiliaisRateios.Percentual, 0) as Percentual ";
                    sql += "   from Filiais ";
                    sql += "   left join FiliaisRateios ";
                    sql += "     on FiliaisRateios.Filial = Filiais.Codigo ";
                    sql += "    and FiliaisRateios.Natureza = @Natureza ";

                    comando.CommandText = sql;
                    comando.Parameters.Clear();

                    comando.Parameters.Add(new SqlParameter("@Natureza", natureza));

                    bool encontrei = false;

                    using (var reader = comando.ExecuteReader())
                        while (reader.Read())
                        {
                            encontrei = true;

                            var rateio = new FilialRateio();

                            rateio.Filial.Codigo = reader["Codigo"].ToString();

                            rateio.Natureza.Id = natureza;

                            rateio.Percentual = decimal.Parse(reader["Percentual"].ToString());

                            Persistencia.Cadastro.FilialDAL.Ler(rateio.Filial);
                            Persistencia.Cadastro.NaturezaDAL.Ler(rateio.Natureza);

                            // Items already in the list are kept; new shares are added after them.
                            lista.Add(rateio);
                        }

                    // This applies only when Filiais has no rows at all; a nature with no shares
                    // still yields zero rows for each branch.
                    if (!encontrei)
                    {
                        erro = "Não existe o rateio. ";
                    }

                }
                catch (Exception excecao)
                {
                    throw new Exception("FilialRateioDAL - Falha na leitura de coleção de rateio. \n" + excecao.Message);
                }

                return erro;
            }
        }

        /// <summary>
        /// True only when Ler finds the pair; exceptions from Ler reach the caller.
        /// </summary>
        public static bool Existe(string filial, string natureza)
        {
            var erro = "";

            var fil = new FilialRateio();

            fil.Filial.Codigo = filial;

            fil.Natureza.Id = natureza;

            erro = Ler(fil);

            if (erro == "")
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// Inserts a new share after validation; throws if validation fails, the pair already
        /// exists, or the insert fails.
        /// </summary>
        public static string Incluir(FilialRateio rateio)
        {

            var erro = Consistir(rateio);

            if (erro != "")
            {
                throw new Exception("FilialRateioDAL - Erros detectados.\n" + erro);
            }

            // This check runs on its own connection before the transaction below is opened.
            if (Existe(rateio.Filial.Codigo, rateio.Natureza.Id))
            {
                throw new Exception("FilialRateioDAL - Já existe o rateio.");
            }

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();

                // The transaction covers only the insert statement.
                using (var transacao = conexao.BeginTransaction())
                using (var comando = conexao.CreateCommand())
                {
                    comando.Transaction = transacao;

                    try
                    {
                        var sql = "";

                        sql += " insert into FiliaisRateios ( ";

                        sql += " Filial, ";
                        sql += " Natureza, ";
                        sql += " Percentual ";

                        sql += " )  values ( ";

                        sql += " @Filial, ";
                        sql += " @Natureza, ";
                        sql += " @Percentual ";

                        sql += " ) ";

                        comando.CommandText = sql;
                        comando.Parameters.Clear();
                        comando.Parameters.Add(new SqlParameter("@Filial", rateio.Filial.Codigo));
                        comando.Parameters.Add(new SqlParameter("@Natureza", rateio.Natureza.Id));
                        comando.Parameters.Add(new SqlParameter("@Percentual", rateio.Percentual));

                        comando.ExecuteNonQuery();

                        transacao.Commit();

                        // The log runs after the commit but inside the try, so a logging failure
                        // is reported as an inclusion failure even though the row is already
                        // saved. The log key is the trimmed branch code, a space, and the trimmed
                        // nature id.
                        Persistencia.Cadastro.LoggDAL.Incluir("FilialRateio", rateio.Filial.Codigo.Trim() + " " + rateio.Natureza.Id.Trim(), "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("FilialRateioDAL - Falha na inclusão de rateio. " + ex.Message);
                    }

                    // Here erro is always "", because any other value would already have thrown
                    // above.
                    return erro;
                }
            }
        }

        /// <summary>
        /// Changes only Percentual; Filial and Natureza identify the row and must already exist.
        /// Validation and the post-commit log work as in Incluir.
        /// </summary>
        public static string Alterar(FilialRateio rateio)
        {

            var erro = Consistir(rateio);

            if (erro != "")
            {
                throw new Exception("FilialRateioDAL - Erros detectados.\n" + erro);
            }

            if (!Existe(rateio.Filial.Codigo, rateio.Natureza.Id))
            {
                throw new Exception("FilialRateioDAL - Não existe o rateio.");
            }

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();

                using (var transacao = conexao.BeginTransaction())
                using (var comando = conexao.CreateCommand())
                {
                    comando.Transaction = transacao;

                    try
                    {

                        comando.CommandText = " update FiliaisRateios"
                        + " set"
                        + " Percentual = @Percentual"
                        + " where Filial = @Filial"
                        + "   and Natureza = @Natureza";

                        comando.Connection = conexao;
                        comando.Parameters.Clear();
                        comando.Parameters.Add(new SqlParameter("@Filial", rateio.Filial.Codigo));
                        comando.Parameters.Add(new SqlParameter("@Natureza", rateio.Natureza.Id));
                        comando.Parameters.Add(new SqlParameter("@Percentual", rateio.Percentual));

                        comando.ExecuteNonQuery();

                        transacao.Commit();

                        Persistencia.Cadastro.LoggDAL.Incluir("FilialRateio", rateio.Filial.Codigo.Trim() + " " + rateio.Natureza.Id.Trim(), "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("FilialRateioDAL - Falha na alteração de rateio. " + ex.Message);
                    }

                    return erro;

                }
            }
        }

        /// <summary>
        /// Deletes the share after checking only that it exists, with no Consistir step. The action
        /// is logged after the commit as "EXCL".
        /// </summary>
        public static string Excluir(FilialRateio rateio)
        {
            var erro = "";

            if (!Existe(rateio.Filial.Codigo, rateio.Natureza.Id))
            {
                throw new Exception("FilialRateioDAL - Não existe o rateio.");
            }

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();

                using (var transacao = conexao.BeginTransaction())
                using (var comando = conexao.CreateCommand())
                {
                    comando.Transaction = transacao;

                    try
                    {

                        comando.CommandText = " delete from FiliaisRateios"
                        + " where Filial = @Filial"
                        + "   and Natureza = @Natureza";

                        comando.Connection = conexao;
                        comando.Parameters.Clear();
                        comando.Parameters.Add(new SqlParameter("@Filial", rateio.Filial.Codigo));
                        comando.Parameters.Add(new SqlParameter("@Natureza", rateio.Natureza.Id));

                        comando.ExecuteNonQuery();

                        transacao.Commit();

                        Persistencia.Cadastro.LoggDAL.Incluir("FilialRateio", rateio.Filial.Codigo.Trim() + " " + rateio.Natureza.Id.Trim(), "EXCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("FilialRateioDAL - Falha na exclusão de rateio. " + ex.Message);
                    }

                    return erro;
                }
            }
        }

        /// <summary>
        /// Runs all three checks and joins their messages, so the caller sees every problem at
        /// once; "" means valid.
        /// </summary>
        public static string Consistir(FilialRateio rateio)
        {
            var erro = "";

            erro += Persistencia.Financeiro.FilialRateioDAL.ConsistirFilial(rateio.Filial.Codigo);
            erro += Persistencia.Financeiro.FilialRateioDAL.ConsistirNatureza(rateio.Natureza.Id);
            // The percentage is passed as text from ToString, and ConsistirPercentual parses it
            // back.
            erro += Persistencia.Financeiro.FilialRateioDAL.ConsistirPercentual(rateio.Percentual.ToString());

            return erro;
        }

        public static string ConsistirFilial(string x)
        {
            var erro = "";

            if (!Persistencia.Cadastro.FilialDAL.Existe(x))
                erro = "Filial inválida.  " + x + Environment.NewLine;

            return erro;
        }

        public static string ConsistirNatureza(string x)
        {
            var erro = "";

            if (!Persistencia.Cadastro.NaturezaDAL.Existe(x))
                erro = "Natureza inválida.  " + x + Environment.NewLine;

            return erro;
        }

        public static string ConsistirPercentual(string x)
        {
            var erro = "";

            // Any result other than "" from ConsistirNum gives a general message that does not
            // include the value.
            if (!Modelo._Util.Util.ConsistirNum(x, 12, 0, 100).Equals("") )
            {
                erro = "Percentual inválido. ";
            }
            else
            {
                // The range check is inclusive: 0 and 100 pass, while -1 or 100.5 fail.
                decimal percentual = decimal.Parse(x);
                if (percentual > 100 || percentual < 0)
                    erro = "Percentual fora do intervalo. " + x + Environment.NewLine;
            }

            return erro;
        }
    }
}
