/*
 * Reads, validates, inserts, updates and deletes rows of the PatGrupos table through PatGrupo
 * objects. Each method opens its own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao,
 * so no connection is shared between calls. Every write follows one order: field checks through
 * Consistir(PatGrupo), then an existence check through Consistir(string), then the SQL statement,
 * then an audit entry through Cadastro.LoggDAL.Incluir with an operation code. The Consistir
 * methods return text messages, and the write methods turn any message into an exception. Database
 * errors are rethrown as a new Exception carrying a class prefix and the original message.
 */
using Modelo._Util;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Linq;

namespace Persistencia.Patrimonio
{
    public class PatGrupoDAL
    {
        /// <summary>
        /// Fills the given grupo in place from the row whose Codigo equals grupo.Id. It returns an
        /// empty string when the row is found and a not-found message otherwise. When nothing is
        /// found, the object's fields keep their previous values. Text values are copied untrimmed
        /// here, unlike in GetTable.
        /// </summary>
        public static string Ler(Modelo.Patrimonio.PatGrupo grupo)
        {
            string mensagem = "";
            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;

                try
                {
                    string sql = "";
                    sql += " select top 1 ";
                    sql += " Codigo, ";
                    sql += " Nome, ";
                    sql += " MesesVida, ";
                    sql += " TaxaDepreciacaoAnual, ";
                    sql += " TaxaDepreciacaoAcelerada, ";
                    sql += " Observacao ";
                    sql += " from PatGrupos ";
                    sql += " where Codigo = @Codigo ";
                    sqlCommand.CommandText = sql;
                    sqlCommand.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));

                    bool existeRegistro = false;
                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        // With top 1 the loop runs at most once; existeRegistro is what separates
                        // a found row from a missing one.
                        while (reader.Read())
                        {
                            existeRegistro = true;
                            grupo.Id = reader["Codigo"].ToString();
                            grupo.Nome = reader["Nome"].ToString();
                            // Numbers pass through ToString and Parse, so a NULL column becomes an
                            // empty string and Parse throws, which the catch below reports as a
                            // read failure.
                            grupo.MesesVida = int.Parse(reader["MesesVida"].ToString());
                            grupo.TaxaDepreciacaoAnual = decimal.Parse(reader["TaxaDepreciacaoAnual"].ToString());
                            grupo.TaxaDepreciacaoAcelerada = decimal.Parse(reader["TaxaDepreciacaoAcelerada"].ToString());
                            grupo.Observacao = reader["Observacao"].ToString();
                        }
                    }
                    if (!existeRegistro)
                    {
                        mensagem = "Não existe o grupo de patrimônio ";
                    }
                }
                catch (Exception ex)
                {
                    // Only the inner message is carried over; the new exception replaces the
                    // original exception type and stack.
                    throw new Exception("PatGrupoDAL - Falha na leitura de grupo de patrimônio. \n" + ex.Message);
                }
                return mensagem;
            }
        }
        /// <summary>
        /// Existence check by code: returns an empty string when count(*) finds at least one row
        /// with this Codigo, and a not-found message when the count is zero. Incluir, Alterar and
        /// Excluir all read the empty result as "the group exists".
        /// </summary>
        public static string Consistir(string codigo)
        {
            string mensagem = "";
            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;

                try
                {
                    string sql = "select count(*) from PatGrupos where Codigo = @Codigo ";
                    sqlCommand.CommandText = sql;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back from ExecuteScalar as an int, which is why the direct
                    // cast holds.
                    int quantidade = (int)sqlCommand.ExecuteScalar();
                    if (quantidade == 0) { mensagem = "Não existe o grupo de patrimônio. "; }
                }
                catch (Exception ex)
                {
                    throw new Exception("PatGrupoDAL - Falha na consistência rápida de grupo de patrimônio. \n" + ex.Message);
                }
                finally
                {
                    if (sqlConnection != null) sqlConnection.Close();
                }
                return mensagem;
            }
        }
        /// <summary>
        /// Inserts a new group after two checks that throw instead of returning a message. The
        /// first is any field message from Consistir(grupo); the second is an empty result from
        /// Consistir(grupo.Id), meaning the code is already taken. Each check opens and closes its
        /// own connection before this method opens the one for the insert. The method returns an
        /// empty string on success.
        /// </summary>
        public static string Incluir(Modelo.Patrimonio.PatGrupo grupo)
        {
            string mensagem = Consistir(grupo);
            if (!mensagem.Equals("")) { throw new Exception("PatGrupoDAL - Erros detectados.\n" + mensagem); }
            // An empty result here means a row with this code was found, so inserting would
            // duplicate it.
            if (Consistir(grupo.Id).Equals("")) { throw new Exception("PatGrupoDAL - Já existe o grupo de patrimônio. "); }

            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();
                    try
                    {
                        string sql = "";
                        sql += " insert into PatGrupos ( ";
                        sql += " Codigo, ";
                        sql += " Nome, ";
                        sql += " MesesVida, ";
                        sql += " TaxaDepreciacaoAnual, ";
                        sql += " TaxaDepreciacaoAcelerada, ";
                        sql += " Observacao ";
                        sql += " ) Values ( ";
                        sql += " @Codigo, ";
                        sql += " @Nome, ";
                        sql += " @MesesVida, ";
                        sql += " @TaxaDepreciacaoAnual, ";
                        sql += " @TaxaDepreciacaoAcelerada, ";
                        sql += " @Observacao ";
                        sql += " )";
                        sqlCommand.CommandText = sql;
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));
                        sqlCommand.Parameters.Add(new SqlParameter("@Nome", grupo.Nome));
                        sqlCommand.Parameters.Add(new SqlParameter("@MesesVida", grupo.MesesVida));
                        sqlCommand.Parameters.Add(new SqlParameter("@TaxaDepreciacaoAnual", grupo.TaxaDepreciacaoAnual ));
                        sqlCommand.Parameters.Add(new SqlParameter("@TaxaDepreciacaoAcelerada", grupo.TaxaDepreciacaoAcelerada));
                        sqlCommand.Parameters.Add(new SqlParameter("@Observacao", grupo.Observacao));
                        sqlCommand.ExecuteNonQuery();

                        // The audit call shares the try with the insert, so an exception from it
                        // is reported as an inclusion failure even though the row has already been
                        // written.
                        Cadastro.LoggDAL.Incluir("PatGrupo", grupo.Id, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PatGrupoDAL - Falha na inclusão de grupo de patrimônio. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }
        /// <summary>
        /// Updates every column except Codigo for the row matching grupo.Id. It runs the same field
        /// checks as Incluir, plus a check that the code exists; a missing code throws with only
        /// the generic "Erros detectados." text. The returned mensagem is always empty by the time
        /// it is reached, since a non-empty one throws earlier.
        /// </summary>
        public static string Alterar(Modelo.Patrimonio.PatGrupo grupo)
        {
            string mensagem = Consistir(grupo);
            if (!mensagem.Equals("")) { throw new Exception("PatGrupoDAL - Erros detectados.\n" + mensagem); }
            if (!Consistir(grupo.Id).Equals("")) { throw new Exception("PatGrupoDAL - Erros detectados."); }

            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();
                    try
                    {
                        string sql = "";
                        sql += " update PatGrupos set ";
                        sql += " Nome = @Nome, ";
                        sql += " MesesVida = @MesesVida, ";
                        sql += " TaxaDepreciacaoAnual = @TaxaDepreciacaoAnual, ";
                        sql += " TaxaDepreciacaoAcelerada = @TaxaDepreciacaoAcelerada, ";
                        sql += " Observacao = @Observacao ";
                        sql += " where Codigo = @Codigo ";
                        sqlCommand.CommandText = sql;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));
                        sqlCommand.Parameters.Add(new SqlParameter("@Nome", grupo.Nome));
                        sqlCommand.Parameters.Add(new SqlParameter("@MesesVida", grupo.MesesVida));
                        sqlCommand.Parameters.Add(new SqlParameter("@TaxaDepreciacaoAnual", grupo.TaxaDepreciacaoAnual));
                        sqlCommand.Parameters.Add(new SqlParameter("@TaxaDepreciacaoAcelerada", grupo.TaxaDepreciacaoAcelerada));
                        sqlCommand.Parameters.Add(new SqlParameter("@Observacao", grupo.Observacao));
                        sqlCommand.ExecuteNonQuery();

                        // ALTE marks an update in the audit log, alongside INCL and EXCL used by
                        // the insert and delete.
                        Cadastro.LoggDAL.Incluir("PatGrupo", grupo.Id, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PatGrupoDAL - Falha na alteração de grupo de patrimônio. \n" + ex.Message);
                    }
                    return mensagem;
                }
            }
        }
        /// <summary>
        /// Deletes the row with grupo.Id after confirming it exists. No field validation runs, so
        /// only Id needs to be set. The rows-affected count is not read, and the method returns an
        /// empty string.
        /// </summary>
        public static string Excluir(Modelo.Patrimonio.PatGrupo grupo)
        {
            string mensagem = "";
            // A non-empty answer means no row has this code, so there is nothing to delete.
            if (!Consistir(grupo.Id).Equals("")) { throw new Exception("PatGrupoDAL - Não existe o grupo de patrimônio."); }
            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();
                    try
                    {
                        sqlCommand.CommandText = " delete from PatGrupos where Codigo = @Codigo ";
                        sqlCommand.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));
                        sqlCommand.ExecuteNonQuery();

                        Cadastro.LoggDAL.Incluir("PatGrupo", grupo.Id, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        // The trimmed code is included so the failing record can be identified
                        // from the message alone.
                        throw new Exception("PatGrupoDAL - Falha na exclusão de grupo de patrimônio com código " + grupo.Id.Trim() + "\n" + ex.Message);
                    }

                    return mensagem;
                }
            }
        }
        /// <summary>
        /// Runs all six field checks and concatenates their messages. Each failing check adds one
        /// line ending in a newline, so an empty result means every field passed. Example: if Id
        /// and Nome both fail, the result holds two lines, with Id's first. The numeric fields are
        /// checked through their ToString form.
        /// </summary>
        public static string Consistir(Modelo.Patrimonio.PatGrupo grupo)
        {
            string mensagem = "";
            mensagem += ConsistirId(grupo.Id);
            mensagem += ConsistirNome(grupo.Nome);
            mensagem += ConsistirMesesVida(grupo.MesesVida.ToString());
            mensagem += ConsistirTaxaDepreciacaoAnual(grupo.TaxaDepreciacaoAnual.ToString());
            mensagem += ConsistirTaxaDepreciacaoAcelerada(grupo.TaxaDepreciacaoAcelerada.ToString());
            mensagem += ConsistirObservacao(grupo.Observacao);
            return mensagem;
        }
        public static string ConsistirId(string x)
        {
            string mensagem = "";
            // Any non-empty answer from Util.ConsistirAlfa with 16 produces a message that repeats
            // the rejected input.
            if (Util.ConsistirAlfa(x, 16) != "") mensagem = "Nome invalido. " + x + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirNome(string x)
        {
            string mensagem = "";
            if (Util.ConsistirAlfa(x, 40) != "") mensagem = "Nome invalido. " + x + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirMesesVida(string x)
        {
            string mensagem = "";
            // MesesVida is checked as a string; only a non-empty answer from Util.ConsistirNum
            // counts as failure, and the rate checks below use the same helper with the arguments
            // 4, 0, 100.
            if (Util.ConsistirNum(x, 0, 0, 1200) != "") mensagem = "Meses de vida inválido. " + x + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirTaxaDepreciacaoAnual(string x)
        {
            string mensagem = "";
            if (Util.ConsistirNum(x, 4, 0, 100) != "") mensagem = "Taxa de depreciação anual inválida. " + x + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirTaxaDepreciacaoAcelerada(string x)
        {
            string mensagem = "";
            if (Util.ConsistirNum(x, 4, 0, 100) != "") mensagem = "Taxa de depreciação acelerada inválida. " + x + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirObservacao(string x)
        {
            string mensagem = "";
            // Observacao is the only field here that goes through ConsistirAlfaBranco instead of
            // ConsistirAlfa, with the value 250.
            if (Util.ConsistirAlfaBranco(x, 250) != "") mensagem = "Observação invalida. " + x + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Loads every group, ordered by Codigo, into new PatGrupo objects and trims the text
        /// columns. An empty table yields an empty list. Any failure, including a parse error on a
        /// numeric column, is rethrown as a collection failure.
        /// </summary>
        public static IList<Modelo.Patrimonio.PatGrupo> GetTable()
        {
            IList<Modelo.Patrimonio.PatGrupo> grupos = new List<Modelo.Patrimonio.PatGrupo>();

            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;

                try
                {
                    string sql = "";
                    sql += " select ";
                    sql += " Codigo, ";
                    sql += " Nome, ";
                    sql += " MesesVida, ";
                    sql += " TaxaDepreciacaoAnual, ";
                    sql += " TaxaDepreciacaoAcelerada, ";
                    sql += " Observacao ";
                    sql += " from PatGrupos ";
                    sql += " order by Codigo ";
                    sqlCommand.CommandText = sql;

                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Modelo.Patrimonio.PatGrupo grupo = new Modelo.Patrimonio.PatGrupo();
                            grupo.Id = reader["Codigo"].ToString().Trim();
                            grupo.Nome = reader["Nome"].ToString().Trim();
                            grupo.MesesVida = int.Parse(reader["MesesVida"].ToString());
                            grupo.TaxaDepreciacaoAnual = decimal.Parse(reader["TaxaDepreciacaoAnual"].ToString());
                            grupo.TaxaDepreciacaoAcelerada = decimal.Parse(reader["TaxaDepreciacaoAcelerada"].ToString());
                            grupo.Observacao = reader["Observacao"].ToString().Trim();

                            grupos.Add(grupo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PatGrupoDAL - Falha na coleta de grupos de patrimônio. \n" + ex.Message);
                }
                return grupos;
            }
        }
        /// <summary>
        /// Builds a DataSet for selection lists with Nome and Codigo columns ordered by code. It
        /// hands the query and a new DataSet to Cadastro.PesquisaDAL.Pesquisar and returns that
        /// same DataSet.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dataSet = new DataSet();
            Cadastro.PesquisaDAL.Pesquisar(
                " select " +
                "   Nome as Nome," +
                "   Codigo as Codigo " +
                " from PatGrupos " +
                " order by Codigo ",
                dataSet, null);
            return dataSet;
        }
    }
}
