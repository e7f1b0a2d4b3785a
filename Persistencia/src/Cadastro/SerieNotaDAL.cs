/*
 * Reads, validates, inserts, updates and deletes rows of the Series table for SerieNota objects,
 * and renumbers rows of the MV table. Incluir, Alterar and Excluir first check their input,
 * through Consistir, Existe or both, and throw before touching the database if a check fails.
 * Existe works by calling Ler and treating an empty message as "found". Every public database
 * method opens its own connection from RegraNegocio.Conexao, so a write and its existence check
 * run on separate connections. After a successful write, a LoggDAL entry is recorded with a
 * four-letter action code.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using Microsoft.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
    public class SerieNotaDAL
    {

        /// <summary>
        /// Fills the given SerieNota in place from the row whose Codigo matches, and returns an
        /// empty string when found or a "not found" message otherwise. The lookup key is
        /// upper-cased and trimmed, so " 1a " finds the row stored as "1A". Any database or
        /// conversion error is rethrown with the SerieNotaDAL prefix, so callers get an exception
        /// rather than a message for failures.
        /// </summary>
        public static string Ler(SerieNota serie)
        {
            string msg = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cm = conn.CreateCommand();
                cm.Connection = conn;
                try
                {
                    string cmdtext;
                    cmdtext = " select top 1 ";
                    cmdtext += "   Codigo, ";
                    cmdtext += "   Especie, ";
                    cmdtext += "   Federal, ";
                    cmdtext += "   Estadual, ";
                    cmdtext += "   Municipal, ";
                    cmdtext += "   Propria, ";
                    cmdtext += "   Terceiro,";
                    cmdtext += "   FiliaisRestritasLista";
                    cmdtext += "   from Series ";
                    cmdtext += "  where Codigo  = @Serie ";
                    cm.CommandText = cmdtext;
                    cm.Parameters.Clear();
                    // A null Codigo throws here, inside the try, so it comes out as a "Falha na
                    // leitura" exception.
                    cm.Parameters.Add(new SqlParameter("@Serie", serie.Codigo.ToUpper().Trim()));
                    bool achou = false;
                    using (SqlDataReader reader = cm.ExecuteReader())
                    {
                        // Because of "top 1", this loop runs at most once; achou records whether
                        // it ran.
                        while (reader.Read())
                        {
                            achou = true;
                            // On success, Codigo is replaced by the stored, trimmed value, so the
                            // caller's object ends up holding the database form of the code.
                            serie.Codigo = reader["Codigo"].ToString().Trim();
                            serie.Especie = reader["Especie"].ToString().Trim();
                            serie.Federal = reader["Federal"].ToString().Trim();
                            serie.Estadual = reader["Estadual"].ToString().Trim();
                            serie.Municipal = reader["Municipal"].ToString().Trim();
                            serie.Propria = reader["Propria"].ToString().Trim();
                            serie.Terceiro = reader["Terceiro"].ToString().Trim();
                            serie.FiliaisRestritasLista = reader["FiliaisRestritasLista"].ToString().Trim();
                            // The list is split on commas with no trimming of parts: "01,03" gives
                            // {"01","03"}, "01, 03" gives {"01"," 03"}, and an empty list gives a
                            // one-element array holding "".
                            serie.FiliaisRestritas = serie.FiliaisRestritasLista.Split(',');
                        }
                    }
                    if (!achou)
                    {
                        // The message uses the caller's original Codigo, because the field is only
                        // overwritten when a row is read.
                        msg = "Não existe série de nota " + serie.Codigo;
                    }
                }
                catch (Exception er)
                {
                    throw new Exception("SerieNotaDAL - Falha na leitura.\n" + er.Message);
                }
                return msg;
            }
        }

        /// <summary>
        /// True only when Ler returns an empty message. Ler upper-cases and trims the code, so
        /// Existe("a1") is true when "A1" is stored. Database failures are not turned into false;
        /// Ler's exception passes through.
        /// </summary>
        public static bool Existe(string codSerie)
        {
            SerieNota serie = new SerieNota();
            serie.Codigo = codSerie;

            string retorno = Ler(serie);
            if (retorno.Equals(""))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts a new series. Validation runs first, then the duplicate check, and the insert
        /// only after both pass. Returns an empty string on success; every failure is reported by
        /// throwing.
        /// </summary>
        public static string Incluir(SerieNota serie)
        {
            // Lança erro de consistências do objeto
            string erro = SerieNotaDAL.Consistir(serie);
            if (!erro.Equals(""))
            {
                throw new Exception("SerieNotaDAL - Erros detectados \n" + erro);
            }

            // Existe upper-cases the code, but the insert below stores Codigo only trimmed.
            // ConsistirCodigo already rejects lower-case codes, so the two agree for any code that
            // passed validation.
            if (Existe(serie.Codigo))
            {
                throw new Exception("SerieNotaDAL - Já existe esta série.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string cmdText;
                        cmdText = " insert into Series ( ";
                        cmdText += "   Codigo, ";
                        cmdText += "   Especie, ";
                        cmdText += "   Federal, ";
                        cmdText += "   Estadual, ";
                        cmdText += "   Municipal, ";
                        cmdText += "   Propria, ";
                        cmdText += "   Terceiro, ";
                        cmdText += "   FiliaisRestritasLista";
                        cmdText += " ) Values ( ";
                        cmdText += "   @Codigo, ";
                        cmdText += "   @Especie, ";
                        cmdText += "   @Federal, ";
                        cmdText += "   @Estadual, ";
                        cmdText += "   @Municipal, ";
                        cmdText += "   @Propria, ";
                        cmdText += "   @Terceiro, ";
                        cmdText += "   @FiliaisRestritasLista";
                        cmdText += ") ";
                        cm.CommandText = cmdText;
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Codigo", serie.Codigo.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Especie", serie.Especie.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Federal", serie.Federal.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Estadual", serie.Estadual.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Municipal", serie.Municipal.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Propria", serie.Propria.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Terceiro", serie.Terceiro.Trim()));
                        cm.Parameters.Add(new SqlParameter("@FiliaisRestritasLista", serie.FiliaisRestritasLista.Trim()));
                        cm.ExecuteNonQuery();
                        // The log entry is written only after ExecuteNonQuery succeeds. A failure
                        // while logging is also wrapped as an inclusion failure, even though the
                        // row is already inserted.
                        LoggDAL.Incluir("SerieNota", serie.Codigo, "INCL", "");
                    }
                    catch (Exception er)
                    {
                        throw new Exception("SerieNotaDAL -  Falha na inclusão. \n" + er.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Updates every column except Codigo, which is used as the key, so the code of a series
        /// cannot be changed through this method. Validation and the existence check must pass
        /// before the connection is opened.
        /// </summary>
        public static string Alterar(SerieNota serie)
        {
            // Lança erro caso a consitência do objeto esteja errada.
            String erro = SerieNotaDAL.Consistir(serie);
            if (!erro.Equals(""))
            {
                throw new Exception("SerieNotaDAL - Erros detectados.\n" + erro);
            }

            if (!SerieNotaDAL.Existe(serie.Codigo))
            {
                throw new Exception("SerieNotaDAL - Não existe.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string cmdText;
                        cmdText = " update Series set ";
                        cmdText += "   Especie = @Especie, ";
                        cmdText += "   Federal = @Federal, ";
                        cmdText += "   Estadual = @Estadual, ";
                        cmdText += "   Municipal = @Municipal, ";
                        cmdText += "   Propria = @Propria, ";
                        cmdText += "   Terceiro = @Terceiro,";
                        cmdText += "   FiliaisRestritasLista = @FiliaisRestritasLista";
                        cmdText += " where Codigo = @Codigo ";
                        cm.CommandText = cmdText;
                        cm.Connection = conn;
                        // Codigo is bound trimmed but not upper-cased; this matches the key Existe
                        // found only because Consistir has already required an upper-case code.
                        cm.Parameters.Add(new SqlParameter("@Codigo", serie.Codigo.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Especie", serie.Especie.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Federal", serie.Federal.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Estadual", serie.Estadual.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Municipal", serie.Municipal.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Propria", serie.Propria.Trim()));
                        cm.Parameters.Add(new SqlParameter("@Terceiro", serie.Terceiro.Trim()));
                        cm.Parameters.Add(new SqlParameter("@FiliaisRestritasLista", serie.FiliaisRestritasLista.Trim()));
                        cm.ExecuteNonQuery();
                        LoggDAL.Incluir("SerieNota", serie.Codigo, "ALTE", "");
                    }
                    catch (Exception er)
                    {
                        throw new Exception("SerieNotaDAL - Falha na alteração de série de nota. \n" + er.Message);
                    }
                    // erro is always empty here, because any non-empty result from Consistir threw
                    // above.
                    return erro;
                }
            }
        }

        /// <summary>
        /// Deletes the series after confirming it exists, logs an "EXCL" entry, and returns an
        /// empty string. No validation is applied, because only Codigo is used.
        /// </summary>
        public static string Excluir(SerieNota serie)
        {
            String msg = "";

            if (!SerieNotaDAL.Existe(serie.Codigo))
            {
                throw new Exception("SerieNotaDAL - Não existe a série.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string cmdText = "";
                        cmdText += " delete from Series ";
                        cmdText += " where Codigo = @Codigo ";
                        cm.CommandText = cmdText;
                        cm.Parameters.Clear();
                        // Codigo is bound as given, without the Trim applied in Incluir and
                        // Alterar.
                        cm.Parameters.Add(new SqlParameter("@Codigo", serie.Codigo));
                        cm.ExecuteNonQuery();
                        LoggDAL.Incluir("SerieNota", serie.Codigo, "EXCL", "");
                    }
                    catch (Exception er)
                    {
                        throw new Exception("SerieNotaDAL - Falha na exclusão. \n" + er.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Runs every field validator and concatenates their messages; an empty result means the
        /// object is valid. Each non-empty message ends with a newline, so several failures come
        /// out as one line per field, in the order of the calls below.
        /// </summary>
        public static String Consistir(SerieNota serie)
        {
            String erros = "";

            erros += SerieNotaDAL.ConsistirCodigo(serie.Codigo);
            erros += SerieNotaDAL.ConsistirEspecie(serie.Especie);
            erros += SerieNotaDAL.ConsistirFederal(serie.Federal);
            erros += SerieNotaDAL.ConsistirEstadual(serie.Estadual);
            erros += SerieNotaDAL.ConsistirMunicipal(serie.Municipal);
            erros += SerieNotaDAL.ConsistirPropria(serie.Propria);
            erros += SerieNotaDAL.ConsistirTerceiro(serie.Terceiro);
            erros += SerieNotaDAL.ConsistirFiliaisRestritas(serie.FiliaisRestritasLista);

            return erros;
        }

        /// <summary>
        /// A blank code skips the pattern check and passes. Otherwise the trimmed code must be 1 to
        /// 6 characters, each a digit or an upper-case letter: "A1" passes, "a1" fails, and
        /// "ABCDEFG" fails on length.
        /// </summary>
        public static String ConsistirCodigo(String x)
        {
            String erro = "";
            if (x.Trim() != "")
                if (!Regex.IsMatch(x.Trim(), "(^[0-9A-Z]{1,6}$)"))
                {
                    erro = "Código de série inválido. " + x + Environment.NewLine;
                }
            return erro;
        }

        /// <summary>
        /// Delegates to MVDAL.ConsistirEspecieNota and treats any non-empty result as invalid,
        /// replacing that method's text with this method's own message.
        /// </summary>
        public static string ConsistirEspecie(String x)
        {
            String erro = "";
            if (!MVDAL.ConsistirEspecieNota(x).Equals(""))
            {
                erro = "Espécie de nota inválida. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// Any non-empty result from Util.ConsistirFaixa against SerieNota.SimNaoValidos makes the
        /// value invalid. The next four validators apply the same check to their own fields.
        /// </summary>
        public static string ConsistirFederal(String x)
        {
            String erro = "";
            if (!Util.ConsistirFaixa(x, SerieNota.SimNaoValidos).Equals(""))
                erro = "Federal inválida. " + x.Trim() + Environment.NewLine;
            return erro;
        }

        public static string ConsistirEstadual(String x)
        {
            String erro = "";
            if (!Util.ConsistirFaixa(x, SerieNota.SimNaoValidos).Equals(""))
                erro = "Estadual inválida. " + x.Trim() + Environment.NewLine;
            return erro;
        }

        public static string ConsistirMunicipal(String x)
        {
            String erro = "";
            if (!Util.ConsistirFaixa(x, SerieNota.SimNaoValidos).Equals(""))
                erro = "Municipal inválida. " + x.Trim() + Environment.NewLine;
            return erro;
        }

        public static string ConsistirPropria(String x)
        {
            String erro = "";
            if (!Util.ConsistirFaixa(x, SerieNota.SimNaoValidos).Equals(""))
                erro = "Própria inválida. " + x.Trim() + Environment.NewLine;
            return erro;
        }

        public static string ConsistirTerceiro(String x)
        {
            String erro = "";
            if (!Util.ConsistirFaixa(x, SerieNota.SimNaoValidos).Equals(""))
                erro = "Terceiro inválida. " + x.Trim() + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Validation is delegated to Util.ConsistirAlfaBranco with 512 as its second argument;
        /// this method only tests whether that call returns a message. The individual branch codes
        /// in the list are not checked against anything.
        /// </summary>
        public static string ConsistirFiliaisRestritas(String x)
        {
            String erro = "";
            if (!Util.ConsistirAlfaBranco(x, 512).Equals(""))
            {
                erro = "Lista de filiais restritas inválida. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// Returns every series ordered by Codigo, or an empty list when the table has no rows.
        /// Unlike Ler, the values are not trimmed and FiliaisRestritas is not filled; only the raw
        /// FiliaisRestritasLista string is set.
        /// </summary>
        public static IList<SerieNota> GetTable()
        {
            IList<SerieNota> lista = new List<SerieNota>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cm = conn.CreateCommand();
                cm.Connection = conn;
                try
                {
                    string cmdtext;
                    cmdtext = " select ";
                    cmdtext += "   Series.Codigo,  ";
                    cmdtext += "   Series.Especie,  ";
                    cmdtext += "   Series.Federal, ";
                    cmdtext += "   Series.Estadual,  ";
                    cmdtext += "   Series.Municipal,  ";
                    cmdtext += "   Series.Propria,  ";
                    cmdtext += "   Series.Terceiro,";
                    cmdtext += "   Series.FiliaisRestritasLista";
                    cmdtext += " from Series ";
                    cmdtext += " order by Series.Codigo ";
                    cm.CommandText = cmdtext;
                    using (SqlDataReader reader = cm.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            SerieNota serie = new SerieNota();
                            serie.Codigo = reader["Codigo"].ToString();
                            serie.Especie = reader["Especie"].ToString();
                            serie.Federal = reader["Federal"].ToString();
                            serie.Estadual = reader["Estadual"].ToString();
                            serie.Municipal = reader["Municipal"].ToString();
                            serie.Propria = reader["Propria"].ToString();
                            serie.Terceiro = reader["Terceiro"].ToString();
                            serie.FiliaisRestritasLista = reader["FiliaisRestritasLista"].ToString();
                            lista.Add(serie);
                        }
                    }
                }
                catch (Exception x)
                {
                    throw new Exception("SerieNotaDAL - Falha na coleta de Series. \n" + x.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// Builds a DataSet for a selection list through PesquisaDAL.Pesquisar. Both columns hold
        /// the trimmed code, so the displayed Nome and the Codigo value are the same text.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet table = new DataSet();
            PesquisaDAL.Pesquisar(" select " +
                                   " trim(codigo) as Nome, " + 
                                   " trim(Series.Codigo) as Codigo " +
                                    " from Series " +
                                   " order by Codigo ", table, null);
            return table;
        }
        /// <summary>
        /// Rewrites MV.Numero in six independent groups, numbering each group from 1 in DataEmissao
        /// order. The groups are: the four Fato codes with FlagEmissao = 'P' for Filial '01' and
        /// then '02', the same codes with FlagEmissao &lt;&gt; 'P' for '01' and '02', and the two
        /// other Fato codes for '01' and '02'. Each update runs by itself with no transaction, so
        /// an exception partway leaves the groups already processed renumbered.
        /// </summary>
        public static void Renumera()
        {
            IList<int> minhaLista = new List<int>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cm = conn.CreateCommand();
                cm.Connection = conn;
                try
                {
                    // First group. The Seq values are gathered into minhaLista and the reader is
                    // closed before any update runs, because the same command and connection
                    // cannot run another statement while a data reader is still open on them.
                    cm.CommandText = " select Seq from MV where Fato in ('SAI', 'ENT', 'STF', 'ETF') and FlagEmissao = 'P' and Filial = '01' order by DataEmissao ";
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // A null Seq gives an empty string, and int.Parse then throws; the
                            // catch below reports it as a renumbering failure.
                            minhaLista.Add(int.Parse(dr["Seq"].ToString()));
                        }
                    }
                    // Numbers follow the read order. If Seq values 40, 12 and 77 come back in that
                    // DataEmissao order, they get Numero 1, 2 and 3. Rows sharing a DataEmissao
                    // have no fixed order among themselves.
                    int cst = 1;
                    foreach (int i in minhaLista)
                    {
                        // Both values are integers produced by the code itself, so the
                        // concatenated statement contains only digits in those positions.
                        cm.CommandText = " update MV set Numero = " + cst.ToString() + " where Seq = " + i.ToString() + "; ";
                        cm.ExecuteNonQuery();
                        cst++;
                    }
                    // The list is cleared and the counter reset before each new group, so every
                    // group starts again at 1 and carries no Seq values over from the previous
                    // group.
                    minhaLista.Clear();
                    cm.CommandText = " select Seq from MV where Fato in ('SAI', 'ENT', 'STF', 'ETF') and FlagEmissao = 'P' and Filial = '02' order by DataEmissao ";
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            minhaLista.Add(int.Parse(dr["Seq"].ToString()));
                        }
                    }
                    cst = 1;
                    foreach (int i in minhaLista)
                    {
                        cm.CommandText = " update MV set Numero = " + cst.ToString() + " where Seq = " + i.ToString() + "; ";
                        cm.ExecuteNonQuery();
                        cst++;
                    }
                    minhaLista.Clear();
                    // Rows whose FlagEmissao is NULL match neither the = 'P' nor the <> 'P' filter
                    // under SQL comparison rules, so the first four groups leave their Numero
                    // unchanged.
                    cm.CommandText = " select Seq from MV where Fato in ('SAI', 'ENT', 'STF', 'ETF') and FlagEmissao <> 'P' and Filial = '01'order by DataEmissao ";
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            minhaLista.Add(int.Parse(dr["Seq"].ToString()));
                        }
                    }
                    cst = 1;
                    foreach (int i in minhaLista)
                    {
                        cm.CommandText = " update MV set Numero = " + cst.ToString() + " where Seq = " + i.ToString() + "; ";
                        cm.ExecuteNonQuery();
                        cst++;
                    }
                    minhaLista.Clear();
                    cm.CommandText = " select Seq from MV where Fato in ('SAI', 'ENT', 'STF', 'ETF') and FlagEmissao <> 'P' and Filial = '02' order by DataEmissao ";
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            minhaLista.Add(int.Parse(dr["Seq"].ToString()));
                        }
                    }
                    cst = 1;
                    foreach (int i in minhaLista)
                    {
                        cm.CommandText = " update MV set Numero = " + cst.ToString() + " where Seq = " + i.ToString() + "; ";
                        cm.ExecuteNonQuery();
                        cst++;
                    }
                    minhaLista.Clear();
                    // The last two groups filter only on Fato and Filial, with no FlagEmissao
                    // condition.
                    cm.CommandText = " select Seq from MV where Fato in ('EIN', 'SIN') and Filial = '01' order by DataEmissao ";
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            minhaLista.Add(int.Parse(dr["Seq"].ToString()));
                        }
                    }
                    cst = 1;
                    foreach (int i in minhaLista)
                    {
                        cm.CommandText = " update MV set Numero = " + cst.ToString() + " where Seq = " + i.ToString() + "; ";
                        cm.ExecuteNonQuery();
                        cst++;
                    }
                    minhaLista.Clear();
                    cm.CommandText = " select Seq from MV where Fato in ('EIN', 'SIN') and Filial = '02' order by DataEmissao ";
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            minhaLista.Add(int.Parse(dr["Seq"].ToString()));
                        }
                    }
                    cst = 1;
                    foreach (int i in minhaLista)
                    {
                        cm.CommandText = " update MV set Numero = " + cst.ToString() + " where Seq = " + i.ToString() + "; ";
                        cm.ExecuteNonQuery();
                        cst++;
                    }
                }
                catch (Exception er)
                {
                    // Any failure, whether while reading or updating, is reported under the same
                    // "coleta" message, whichever group it happened in.
                    throw new Exception("SerieNotaDAL - Falha na coleta de nota para renumeração. \n" + er.Message);
                }
            }
        }
    }

}
