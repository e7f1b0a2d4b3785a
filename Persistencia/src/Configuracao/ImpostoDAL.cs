/*
 * Reads, validates and writes rows of the Impostos table through static methods that each open
 * their own SqlConnection from RegraNegocio.Conexao. Incluir and Alterar first run Consistir,
 * which gathers every field check into one newline-separated message. They then call Existe, whose
 * empty-string result means the code is present, before sending a parameterized insert or update
 * and recording the action through LoggDAL. Ler fills a given Imposto from one row, and GetTable
 * reuses Ler for every code in the table. The three-argument Alterar moves references from one
 * code to another across four other tables inside a single transaction, and failures caught in the
 * try blocks are rethrown with a class-name prefix and the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Configuracao;
using Persistencia.Cadastro;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// Every member is static and the class has no fields, so calls share nothing but the database,
    /// and each method creates, opens and disposes its own connection.
    /// </summary>
    public class ImpostoDAL
    {
        /// <summary>
        /// Looks the row up by the trimmed Codigo and copies each column back into the same
        /// Imposto, so the caller's object is both the key and the result. Returns an empty string
        /// when a row is found and a 'Não existe' message when not; in that case no property of the
        /// object is changed. The query also builds the *Nome columns as display labels beside
        /// their flags.
        /// </summary>
        public static string Ler(Imposto imposto)
        {
            string erro = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // Open sits before the try, so a failure to connect reaches the caller as the raw
                // exception instead of the wrapped read-failure message built in the catch below.
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    string strSql = "";
                    strSql += " select top 1 ";
                    strSql += " Impostos.Codigo, ";
                    strSql += " Impostos.Descricao, ";
                    strSql += " Impostos.TipoImposto, ";
                    strSql += " Impostos.Aliquota, ";
                    strSql += " Impostos.FlagAliquotas, ";
                    strSql += " Impostos.PercRedBase, ";
                    strSql += " Impostos.PercAgregado, ";
                    strSql += " Impostos.CST, ";
                    strSql += " Impostos.DestacaNF, ";
                    // Each CASE pairs a flag with a readable label; any value not listed falls
                    // through the else branch and comes back unchanged, so an unexpected flag
                    // shows its own character as its name.
                    strSql += "  case    ";
                    strSql += "    when DestacaNF = 'N' then 'Não'    ";
                    strSql += "    when DestacaNF = 'S' then 'Sim'    ";
                    strSql += "  else DestacaNF    ";
                    strSql += "  end as DestacaNFNome,  ";
                    strSql += " Impostos.FlagSomaNota, ";
                    strSql += "  case";
                    strSql += "    when Impostos.FlagSomaNota = 'N' then 'Neutro' ";
                    strSql += "    when Impostos.FlagSomaNota = '+' then 'Soma na Nota' ";
                    strSql += "    when Impostos.FlagSomaNota = '-' then 'Subtrai da Nota' ";
                    strSql += "    else Impostos.FlagSomaNota ";
                    strSql += "  end as FlagSomaNotaNome, ";
                    strSql += " Impostos.FlagCredDeb, ";
                    strSql += " case ";
                    strSql += "    when Impostos.FlagCredDeb = 'N' then 'Neutro' ";
                    strSql += "    when Impostos.FlagCredDeb = 'C' then 'Crédito' ";
                    strSql += "    when Impostos.FlagCredDeb = 'D' then 'Débito' ";
                    strSql += "    else Impostos.FlagCredDeb ";
                    strSql += " end as FlagCredDebNome, ";
                    strSql += " Impostos.FlagSomaICMS, ";
                    strSql += "  case";
                    strSql += "    when Impostos.FlagSomaICMS = '+' then 'Soma' ";
                    strSql += "    when Impostos.FlagSomaICMS = 'N' then 'Não Soma' ";
                    strSql += "    else Impostos.FlagSomaICMS ";
                    strSql += "  end as FlagSomaICMSNome, ";
                    strSql += " Impostos.FlagSomaICMR, ";
                    strSql += "  case";
                    strSql += "    when Impostos.FlagSomaICMR = '+' then 'Soma' ";
                    strSql += "    when Impostos.FlagSomaICMR = 'N' then 'Não Soma' ";
                    strSql += "    else Impostos.FlagSomaICMR ";
                    strSql += "  end as FlagSomaICMRNome, ";
                    strSql += " Impostos.FlagSomaIPI, ";
                    strSql += "  case";
                    strSql += "    when Impostos.FlagSomaIPI = '+' then 'Soma' ";
                    strSql += "    when Impostos.FlagSomaIPI = 'N' then 'Não Soma' ";
                    strSql += "    else Impostos.FlagSomaIPI ";
                    strSql += "  end as FlagSomaIPINome, ";
                    strSql += " Impostos.FlagSomaISS, ";
                    strSql += "  case";
                    strSql += "    when Impostos.FlagSomaISS = '+' then 'Soma' ";
                    strSql += "    when Impostos.FlagSomaISS = 'N' then 'Não Soma' ";
                    strSql += "    else Impostos.FlagSomaISS ";
                    strSql += "  end as FlagSomaISSNome, ";
                    strSql += " Impostos.FlagSomaRed, ";
                    strSql += "  case";
                    strSql += "    when Impostos.FlagSomaRed = 'N' then 'Neutro' ";
                    strSql += "    when Impostos.FlagSomaRed = '+' then 'Soma' ";
                    strSql += "    when Impostos.FlagSomaRed = '-' then 'Subtrai' ";
                    strSql += "    else Impostos.FlagSomaRed ";
                    strSql += "  end as FlagSomaRedNome, ";
                    strSql += " Impostos.RegraFiscal, ";
                    strSql += " Impostos.PercAproveitamento, ";
                    strSql += " Impostos.ModalidadeBC, ";
                    // Codes 0 and 4 get the same label, as do 1 and 5, so ModalidadeBCNome alone
                    // cannot tell those pairs apart; compare ModalidadeBC itself wherever the
                    // difference matters.
                    strSql += "  case";
                    strSql += "    when Impostos.ModalidadeBC = '0' then 'M V Agregado' ";
                    strSql += "    when Impostos.ModalidadeBC = '1' then 'Pauta' ";
                    strSql += "    when Impostos.ModalidadeBC = '2' then 'Preço Tab Máx' ";
                    strSql += "    when Impostos.ModalidadeBC = '3' then 'Vr Operação' ";
                    strSql += "    when Impostos.ModalidadeBC = '4' then 'M V Agregado' ";
                    strSql += "    when Impostos.ModalidadeBC = '5' then 'Pauta' ";
                    strSql += "    else Impostos.ModalidadeBC ";
                    strSql += "  end as ModalidadeBCNome, ";
                    strSql += " Impostos.FlagDifal, ";
                    strSql += " Impostos.FlagFCP, ";
                    strSql += " Impostos.CodEnquadramentoIPI, ";
                    strSql += " Impostos.MotivoDesoneraICMS, ";
                    strSql += " Impostos.FlagSomaDescBaseST ";
                    strSql += " from Impostos ";
                    // top 1 with an equality filter means the reader yields at most one row, so
                    // the while loop below runs either zero times or once.
                    strSql += " where Impostos.Codigo = @Codigo ";
                    cmd.CommandText = strSql;
                    // The key is trimmed before it is bound; a null Codigo would throw here,
                    // inside the try, and reach the caller as the wrapped read failure.
                    cmd.Parameters.Add(new SqlParameter("@Codigo", imposto.Codigo.Trim()));
                    bool existe = false;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            existe = true;
                            // The caller's Codigo is replaced with the stored value, trimmed and
                            // upper-cased, so after a successful read the object holds the form
                            // kept in the table.
                            imposto.Codigo = dr["Codigo"].ToString().Trim().ToUpper();
                            imposto.Descricao = dr["Descricao"].ToString().Trim();
                            imposto.TipoImposto = dr["TipoImposto"].ToString().ToUpper().Trim();
                            // DBNull.ToString() gives an empty string, so a null in Aliquota,
                            // PercRedBase, PercAgregado or PercAproveitamento makes decimal.Parse
                            // throw a FormatException, which the catch turns into a read failure.
                            imposto.Aliquota = decimal.Parse(dr["Aliquota"].ToString());
                            imposto.FlagAliquotas = dr["FlagAliquotas"].ToString();
                            imposto.PercRedBase = decimal.Parse(dr["PercRedBase"].ToString());
                            imposto.PercAgregado = decimal.Parse(dr["PercAgregado"].ToString());
                            imposto.CodCST = dr["CST"].ToString();
                            imposto.DestacaNF = dr["DestacaNF"].ToString();
                            imposto.DestacaNFNome = dr["DestacaNFNome"].ToString().Trim();
                            imposto.FlagSomaNota = dr["FlagSomaNota"].ToString().Trim();
                            imposto.FlagSomaNotaNome = dr["FlagSomaNotaNome"].ToString().Trim();
                            imposto.FlagCredDeb = dr["FlagCredDeb"].ToString().Trim();
                            imposto.FlagCredDebNome = dr["FlagCredDebNome"].ToString().Trim();
                            imposto.FlagSomaICMS = dr["FlagSomaICMS"].ToString().Trim();
                            imposto.FlagSomaICMSNome = dr["FlagSomaICMSNome"].ToString().Trim();
                            imposto.FlagSomaICMR = dr["FlagSomaICMR"].ToString().Trim();
                            imposto.FlagSomaICMRNome = dr["FlagSomaICMRNome"].ToString().Trim();
                            imposto.FlagSomaIPI = dr["FlagSomaIPI"].ToString().Trim();
                            imposto.FlagSomaIPINome = dr["FlagSomaIPINome"].ToString().Trim();
                            imposto.FlagSomaISS = dr["FlagSomaISS"].ToString().Trim();
                            imposto.FlagSomaISSNome = dr["FlagSomaISSNome"].ToString().Trim();
                            imposto.FlagSomaRed = dr["FlagSomaRed"].ToString().Trim();
                            imposto.FlagSomaRedNome = dr["FlagSomaRedNome"].ToString().Trim();
                            imposto.CodRegraFiscal = dr["RegraFiscal"].ToString().Trim();
                            imposto.PercAproveitamento = decimal.Parse(dr["PercAproveitamento"].ToString());
                            imposto.ModalidadeBC = dr["ModalidadeBC"].ToString().Trim();
                            imposto.ModalidadeBCNome = dr["ModalidadeBCNome"].ToString().Trim();
                            imposto.FlagDifal = dr["FlagDifal"].ToString().Trim();
                            imposto.FlagFCP = dr["FlagFCP"].ToString().Trim();
                            imposto.CodEnquadramentoIPI = dr["CodEnquadramentoIPI"].ToString().Trim();
                            imposto.MotivoDesoneraICMS = dr["MotivoDesoneraICMS"].ToString().Trim();
                            imposto.FlagSomaDescBaseST = dr["FlagSomaDescBaseST"].ToString().Trim();
                            // These rewrites run after FlagSomaNotaNome was already filled by the
                            // SQL CASE, so for a stored '&' the flag becomes '+' while its name
                            // still holds '&' from the else branch; a stored '#' likewise becomes
                            // '_' with '#' as its name.
                            if (imposto.FlagSomaNota.Equals("&")) { imposto.FlagSomaNota = "+"; }
                            if (imposto.FlagSomaNota.Equals("#")) { imposto.FlagSomaNota = "_"; }
                        }
                    }
                    // The message uses the Codigo as passed in, because no row was read to
                    // overwrite it.
                    if (!existe) { erro = "Não existe o imposto " + imposto.Codigo; }
                }
                catch (Exception ex)
                {
                    // Only the inner exception's message is carried into the new exception; its
                    // type and stack trace are not kept, and the same pattern holds in every catch
                    // of this class.
                    throw new Exception("ImpostoDAL - Falha na leitura de imposto. \n" + ex.Message);
                }
                return erro;
            }
        }
        /// <summary>
        /// Returns an empty string when at least one row has this code and 'Não existe o imposto. '
        /// when none does, so callers test for presence with Equals("") and for absence with its
        /// negation. The code is bound as given, without the trimming Ler applies.
        /// </summary>
        public static string Existe(string codigo)
        {
            string erro = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    cmd.CommandText = "select count(*) from Impostos where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) is an SQL int, which ExecuteScalar returns boxed as Int32, so the
                    // direct cast to int holds.
                    int c = (int)cmd.ExecuteScalar();
                    if (c == 0)
                    {
                        erro = "Não existe o imposto. ";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ImpostoDAL - Falha em ver se existe de imposto. \n" + ex.Message);
                }
                return erro;
            }
        }
        /// <summary>
        /// Same contract as the one-argument Existe, but a row must match both the code and the tax
        /// type; a code that exists under a different type still yields the 'Não existe' message.
        /// </summary>
        public static string Existe(string codigo, string tipoImposto)
        {
            string erro = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    cmd.CommandText = "select count(*) from Impostos where Codigo = @Codigo and TipoImposto = @TipoImposto";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    cmd.Parameters.Add(new SqlParameter("@TipoImposto", tipoImposto));
                    int c = (int)cmd.ExecuteScalar();
                    if (c == 0)
                    {
                        erro = "Não existe o imposto. ";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ImpostoDAL - Falha em ver se existe 2 de imposto. \n" + ex.Message);
                }
                return erro;
            }
        }
        /// <summary>
        /// Order matters: validation runs first, so a bad record is rejected before any existence
        /// query; then Existe, whose empty result here means the code is already taken; only then
        /// the insert and its log entry. Returns an empty string on success and reports every
        /// failure by throwing.
        /// </summary>
        public static string Incluir(Imposto imposto)
        {
            string erro = Consistir(imposto);
            if (!erro.Equals(""))
            {
                throw new Exception("ImpostoDAL - Erros detectados. \n" + erro);
            }
            // Existe returns "" when the code is found, so an empty result here is the duplicate
            // case that stops the insert.
            if (Existe(imposto.Codigo).Equals(""))
            {
                throw new Exception("ImpostoDAL - Já existe o imposto.");
            }
            // grava
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                        string strSql = "";
                        strSql += " insert into Impostos ( ";
                        strSql += " Codigo, ";
                        strSql += " Descricao, ";
                        strSql += " TipoImposto, ";
                        strSql += " Aliquota, ";
                        strSql += " FlagAliquotas, ";
                        strSql += " PercRedBase, ";
                        strSql += " PercAgregado, ";
                        strSql += " CST, ";
                        strSql += " DestacaNF,    ";
                        strSql += " FlagSomaNota, ";
                        strSql += " FlagCredDeb, ";
                        strSql += " FlagSomaICMS, ";
                        strSql += " FlagSomaICMR, ";
                        strSql += " FlagSomaIPI, ";
                        strSql += " FlagSomaISS, ";
                        strSql += " FlagSomaRed, ";
                        strSql += " RegraFiscal, ";
                        strSql += " PercAproveitamento, ";
                        strSql += " ModalidadeBC, ";
                        strSql += " FlagDifal, ";
                        strSql += " FlagFCP, ";
                        strSql += " CodEnquadramentoIPI, ";
                        strSql += " MotivoDesoneraICMS, ";
                        strSql += " FlagSomaDescBaseST ";
                        strSql += " ) values ( ";
                        strSql += " @Codigo, ";
                        strSql += " @Descricao, ";
                        strSql += " @TipoImposto, ";
                        strSql += " @Aliquota, ";
                        strSql += " @FlagAliquotas, ";
                        strSql += " @PercRedBase, ";
                        strSql += " @PercAgregado, ";
                        strSql += " @CST, ";
                        strSql += " @DestacaNF, ";
                        strSql += " @FlagSomaNota, ";
                        strSql += " @FlagCredDeb, ";
                        strSql += " @FlagSomaICMS, ";
                        strSql += " @FlagSomaICMR, ";
                        strSql += " @FlagSomaIPI, ";
                        strSql += " @FlagSomaISS, ";
                        strSql += " @FlagSomaRed, ";
                        strSql += " @RegraFiscal, ";
                        strSql += " @PercAproveitamento, ";
                        strSql += " @ModalidadeBC, ";
                        strSql += " @FlagDifal, ";
                        strSql += " @FlagFCP, ";
                        strSql += " @CodEnquadramentoIPI, ";
                        strSql += " @MotivoDesoneraICMS, ";
                        strSql += " @FlagSomaDescBaseST ";
                        strSql += " )";
                        cmd.CommandText = strSql;
                        cmd.Parameters.Clear();
                        // Codigo is bound exactly as the object holds it, while ConsistirCodigo
                        // validates a trimmed copy, so surrounding spaces pass validation and
                        // reach this insert. Descricao and MotivoDesoneraICMS are the only values
                        // trimmed before binding.
                        cmd.Parameters.Add(new SqlParameter("@Codigo", imposto.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", imposto.Descricao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@TipoImposto", imposto.TipoImposto));
                        cmd.Parameters.Add(new SqlParameter("@Aliquota", imposto.Aliquota));
                        cmd.Parameters.Add(new SqlParameter("@FlagAliquotas", imposto.FlagAliquotas));
                        cmd.Parameters.Add(new SqlParameter("@PercRedBase", imposto.PercRedBase));
                        cmd.Parameters.Add(new SqlParameter("@PercAgregado", imposto.PercAgregado));
                        cmd.Parameters.Add(new SqlParameter("@CST", imposto.CodCST));
                        cmd.Parameters.Add(new SqlParameter("@DestacaNF", imposto.DestacaNF));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaNota", imposto.FlagSomaNota));
                        cmd.Parameters.Add(new SqlParameter("@FlagCredDeb", imposto.FlagCredDeb));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaICMS", imposto.FlagSomaICMS));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaICMR", imposto.FlagSomaICMR));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaIPI", imposto.FlagSomaIPI));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaISS", imposto.FlagSomaISS));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaRed", imposto.FlagSomaRed));
                        cmd.Parameters.Add(new SqlParameter("@RegraFiscal", imposto.CodRegraFiscal));
                        cmd.Parameters.Add(new SqlParameter("@PercAproveitamento", imposto.PercAproveitamento));
                        cmd.Parameters.Add(new SqlParameter("@ModalidadeBC", imposto.ModalidadeBC));
                        cmd.Parameters.Add(new SqlParameter("@FlagDifal", imposto.FlagDifal));
                        cmd.Parameters.Add(new SqlParameter("@FlagFCP", imposto.FlagFCP));
                        cmd.Parameters.Add(new SqlParameter("@CodEnquadramentoIPI", imposto.CodEnquadramentoIPI));
                        cmd.Parameters.Add(new SqlParameter("@MotivoDesoneraICMS", imposto.MotivoDesoneraICMS.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaDescBaseST", imposto.FlagSomaDescBaseST));
                        // The insert runs without a transaction around it, and the log call
                        // follows only after ExecuteNonQuery returns.
                        cmd.ExecuteNonQuery();
                        // Records the table name, the code and the action INCL; Alterar and
                        // Excluir call LoggDAL.Incluir the same way with ALTE and EXCL.
                        LoggDAL.Incluir("Imposto", imposto.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ImpostoDAL - Falha na inclusão de imposto. \n" + ex.Message);
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Mirrors Incluir with the existence test reversed: a non-empty Existe result means the
        /// code is absent and the update is refused. Every column except Codigo is overwritten from
        /// the object, so any property left at a default replaces the stored value. Returns erro,
        /// which is always empty once this point is reached.
        /// </summary>
        public static string Alterar(Imposto imposto)
        {
            string erro = Consistir(imposto);
            if (!erro.Equals(""))
            {
                throw new Exception("ImpostoDAL - Erros detectados. \n" + erro);
            }
            if (!Existe(imposto.Codigo).Equals(""))
            {
                throw new Exception("ImpostoDAL - Não existe o imposto.");
            }
            // grava
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                        string strSql = "";
                        strSql += " update Impostos set ";
                        strSql += " TipoImposto = @TipoImposto, ";
                        strSql += " Descricao = @Descricao, ";
                        strSql += " Aliquota = @Aliquota, ";
                        strSql += " FlagAliquotas = @FlagAliquotas, ";
                        strSql += " PercRedBase = @PercRedBase, ";
                        strSql += " PercAgregado = @PercAgregado, ";
                        strSql += " CST = @CST, ";
                        strSql += " DestacaNF = @DestacaNF, ";
                        strSql += " FlagSomaNota = @FlagSomaNota, ";
                        strSql += " FlagCredDeb = @FlagCredDeb, ";
                        strSql += " FlagSomaICMS = @FlagSomaICMS, ";
                        strSql += " FlagSomaICMR = @FlagSomaICMR, ";
                        strSql += " FlagSomaIPI = @FlagSomaIPI, ";
                        strSql += " FlagSomaISS = @FlagSomaISS, ";
                        strSql += " FlagSomaRed = @FlagSomaRed, ";
                        strSql += " RegraFiscal = @RegraFiscal, ";
                        strSql += " PercAproveitamento = @PercAproveitamento, ";
                        strSql += " ModalidadeBC = @ModalidadeBC, ";
                        strSql += " FlagDifal = @FlagDifal, ";
                        strSql += " FlagFCP = @FlagFCP, ";
                        strSql += " CodEnquadramentoIPI = @CodEnquadramentoIPI, ";
                        strSql += " MotivoDesoneraICMS = @MotivoDesoneraICMS, ";
                        strSql += " FlagSomaDescBaseST = @FlagSomaDescBaseST ";
                        strSql += " where Codigo = @Codigo ";
                        cmd.Connection = conn;
                        cmd.CommandText = strSql;
                        cmd.Parameters.Clear();
                        // The WHERE key is trimmed and upper-cased here, while the Existe check
                        // above was given the untouched Codigo.
                        cmd.Parameters.Add(new SqlParameter("@Codigo", imposto.Codigo.Trim().ToUpper()));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", imposto.Descricao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@TipoImposto", imposto.TipoImposto));
                        cmd.Parameters.Add(new SqlParameter("@Aliquota", imposto.Aliquota));
                        cmd.Parameters.Add(new SqlParameter("@FlagAliquotas", imposto.FlagAliquotas));
                        cmd.Parameters.Add(new SqlParameter("@PercRedBase", imposto.PercRedBase));
                        cmd.Parameters.Add(new SqlParameter("@PercAgregado", imposto.PercAgregado));
                        cmd.Parameters.Add(new SqlParameter("@CST", imposto.CodCST));
                        cmd.Parameters.Add(new SqlParameter("@DestacaNF", imposto.DestacaNF));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaNota", imposto.FlagSomaNota));
                        cmd.Parameters.Add(new SqlParameter("@FlagCredDeb", imposto.FlagCredDeb));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaICMS", imposto.FlagSomaICMS));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaICMR", imposto.FlagSomaICMR));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaIPI", imposto.FlagSomaIPI));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaISS", imposto.FlagSomaISS));
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaRed", imposto.FlagSomaRed));
                        cmd.Parameters.Add(new SqlParameter("@RegraFiscal", imposto.CodRegraFiscal));
                        cmd.Parameters.Add(new SqlParameter("@PercAproveitamento", imposto.PercAproveitamento));
                        cmd.Parameters.Add(new SqlParameter("@ModalidadeBC", imposto.ModalidadeBC));
                        cmd.Parameters.Add(new SqlParameter("@FlagDifal", imposto.FlagDifal));
                        cmd.Parameters.Add(new SqlParameter("@FlagFCP", imposto.FlagFCP));
                        cmd.Parameters.Add(new SqlParameter("@CodEnquadramentoIPI", imposto.CodEnquadramentoIPI));
                        // As in Incluir, only Descricao and MotivoDesoneraICMS are trimmed; the
                        // flag values are stored exactly as the object holds them.
                        cmd.Parameters.Add(new SqlParameter("@MotivoDesoneraICMS", imposto.MotivoDesoneraICMS.Trim()));                        
                        cmd.Parameters.Add(new SqlParameter("@FlagSomaDescBaseST", imposto.FlagSomaDescBaseST));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("Imposto", imposto.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ImpostoDAL - Falha na alteração de imposto. \n" + ex.Message);
                    }
                }
            }
            return erro;
        }
        /// <summary>
        /// Deletes by code after confirming it exists, without running Consistir, and logs EXCL.
        /// This method does not touch the tables that the three-argument Alterar repoints. Returns
        /// erro, which stays empty on every path that does not throw.
        /// </summary>
        public static string Excluir(Imposto imposto)
        {
            string erro = "";
            if (!Existe(imposto.Codigo).Equals(""))
            {
                throw new Exception("ImpostoDAL - Não existe o imposto.");
            }
            // grava
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                        cmd.CommandText = " delete from Impostos where Codigo = @Codigo ";
                        cmd.Parameters.Add(new SqlParameter("@Codigo", imposto.Codigo));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("Imposto", imposto.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ImpostoDAL - Falha na exclusão de imposto. \n" + ex.Message);
                    }
                }
            }
            return erro;
        }
        /// <summary>
        /// Runs every field check in turn and concatenates their messages, so one call reports all
        /// problems at once and an empty result means the record passed. Each non-empty piece ends
        /// with Environment.NewLine. Decimals reach the range checks as text through ToString, and
        /// ConsistirCST and ConsistirRegraFiscal query the database, so validation needs a working
        /// connection.
        /// </summary>
        public static string Consistir(Imposto imposto)
        {
            string erro = "";

            erro += ConsistirCodigo(imposto.Codigo);
            erro += ConsistirDescricao(imposto.Descricao);
            erro += ConsistirTipoImposto(imposto.TipoImposto);
            erro += ConsistirAliquota(imposto.Aliquota.ToString());
            erro += ConsistirFlagAliquotas(imposto.FlagAliquotas);
            erro += ConsistirPercRedBase(imposto.PercRedBase.ToString());
            erro += ConsistirPercAgregado(imposto.PercAgregado.ToString());
            erro += ConsistirCST(imposto.TipoImposto, imposto.CodCST);
            erro += ConsistirDestacaNF(imposto.DestacaNF.ToString());
            erro += ConsistirFlagSomaNota(imposto.FlagSomaNota);
            erro += ConsistirFlagDebCred(imposto.FlagCredDeb);
            erro += ConsistirFlagSomaICMS(imposto.FlagSomaICMS);
            // FlagSomaICMR is checked by ConsistirFlagSomaST and, like the ICMS, IPI and ISS
            // flags, is held to the same Imposto.SomasNota list as FlagSomaNota.
            erro += ConsistirFlagSomaST(imposto.FlagSomaICMR);
            erro += ConsistirFlagSomaIPI(imposto.FlagSomaIPI);
            erro += ConsistirFlagSomaISS(imposto.FlagSomaISS);
            erro += ConsistirFlagSomaReducao(imposto.FlagSomaRed);
            erro += ConsistirRegraFiscal(imposto.CodRegraFiscal);
            erro += ConsistirPercAproveitamento(imposto.PercAproveitamento.ToString());
            erro += ConsistirModalidadeBC(imposto.ModalidadeBC);
            erro += ConsistirFlagDifal(imposto.FlagDifal);
            erro += ConsistirFlagFCP(imposto.FlagFCP.ToString());
            erro += ConsistirCodigoEnquadramentoIPI(imposto.CodEnquadramentoIPI);
            erro += ConsistirMotivoDesoneracaoICMS(imposto.MotivoDesoneraICMS);
            erro += ConsistirFlagSomaDescBaseST(imposto.FlagSomaDescBaseST);

            // After the per-field lists, FlagDifal is tied to the tax type: DIFAL needs D or F,
            // any other type needs N. Comparisons are exact and case-sensitive, with no trimming.
            // A value outside Imposto.DifalsValidas can therefore add two messages, one from
            // ConsistirFlagDifal and one here. Example: TipoImposto ICMS with FlagDifal D adds
            // 'Flag Difal deve ser N. D'.
            if (imposto.TipoImposto.Equals("DIFAL"))
            {
                if (!imposto.FlagDifal.Equals("F") && !imposto.FlagDifal.Equals("D"))
                {
                    erro += "Flag Difal deve ser D ou F. " + imposto.FlagDifal + System.Environment.NewLine;
                }
            }
            else
            {
                if (!imposto.FlagDifal.Equals("N"))
                {
                    erro += "Flag Difal deve ser N. " + imposto.FlagDifal + System.Environment.NewLine;
                }
            }
            if (imposto.TipoImposto.Equals("FCP"))
            {
                if (!imposto.FlagFCP.Equals("I") && !imposto.FlagFCP.Equals("S"))
                {
                    erro += "Flag FCP deve ser I ou S. " + imposto.FlagFCP + System.Environment.NewLine;
                }
            }
            else
            {
                if (!imposto.FlagFCP.Equals("N"))
                {
                    erro += "Flag FCP deve ser N. " + imposto.FlagFCP + System.Environment.NewLine;
                }
            }
            return erro;
        }
        /// <summary>
        /// Trims, then requires one to sixteen characters drawn only from digits and upper-case
        /// letters. Examples: 'ICMS18' passes, 'icms' and '' fail, and ' IPI ' passes because of
        /// the trim. A null code throws instead of returning a message.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string erro = "";
            if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,16}$)"))
            {
                erro = "Código inválido. " + codigo + System.Environment.NewLine;
            }
            return erro;
        }
        /// <summary>
        /// Each Consistir* helper below follows one pattern: call a checker, and if it returns any
        /// non-empty text, drop that text and return this method's own message with the value and a
        /// newline; otherwise return an empty string.
        /// </summary>
        public static string ConsistirDescricao(string x)
        {
            string erro = "";
            if (Util.ConsistirAlfa(x, 60) != "") erro = "Descrição inválida. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirTipoImposto(string x)
        {
            string erro = "";
            // The allowed types come from Imposto.Tipos; Util.ConsistirFaixa is given that list,
            // and any non-empty reply counts as a rejection.
            if (Util.ConsistirFaixa(x, Imposto.Tipos) != "") erro = "Tipo de imposto inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirAliquota(string x)
        {
            string erro = "";
            // Same Util.ConsistirNum arguments as the percentage checks below except the last one,
            // 999 here instead of 100.
            if (Util.ConsistirNum(x, 4, 0, 999) != "") erro = "Alíquota inválida. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirFlagAliquotas(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.FlagsAliquotas) != "") erro = "Flag de busca de alíquotas inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirPercRedBase(string x)
        {
            string erro = "";
            if (Util.ConsistirNum(x, 4, 0, 100) != "") erro = "Percentual de redução da base inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirPercAgregado(string x)
        {
            string erro = "";
            if (Util.ConsistirNum(x, 4, 0, 100) != "") erro = "Percentual de MVA inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// Returns an empty string without any lookup for the ten listed tax types, and whenever
        /// the CST is blank after trimming; otherwise both values are trimmed and checked together
        /// through CSTDAL.Existe. Examples: ('ISS', '99') passes without a query, ('IPI', '')
        /// passes, and ('IPI', '50') passes only if CSTDAL.Existe finds that pair. The type names
        /// are compared exactly after trimming.
        /// </summary>
        public static string ConsistirCST(string imposto, string cst)
        {
            if (imposto.Trim()=="ICMR" ||
                imposto.Trim()=="ISS" ||
                imposto.Trim()=="II" ||
                imposto.Trim()=="DIFAL" ||
                imposto.Trim()=="FCP" ||
                imposto.Trim()=="SIMPLES" ||
                imposto.Trim()=="CBS" ||
                imposto.Trim()=="IBS" ||
                imposto.Trim()=="IS" ||
                imposto.Trim()=="IPIZF" ||
                cst.Trim() == ""
            )
            {
                return "";
            }
            string erro = "";
            if (!CSTDAL.Existe(imposto.Trim(), cst.Trim()))
            {
                // This message starts with two spaces and names both the CST and the tax type,
                // unlike the other messages, which carry a single value.
                erro = "  CST " + cst + " de " + imposto + " inválida. " + System.Environment.NewLine;
            }
            return erro;
        }
        public static string ConsistirDestacaNF(string x)
        {
            string erro = "";
            // DestacaNF is limited to the Imposto.SimNao list; Ler shows N and S as Não and Sim.
            if (Util.ConsistirFaixa(x, Imposto.SimNao) != "") erro = "Destaca NF inválida. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirFlagSomaNota(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.SomasNota) != "") erro = "Flag soma nota inválido. " + x + System.Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Checks FlagCredDeb against Imposto.FlagsDebitoCreditoValidos; the method name lists the
        /// two words in the other order.
        /// </summary>
        public static string ConsistirFlagDebCred(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.FlagsDebitoCreditoValidos) != "") erro = "Flag débito crédito inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirFlagSomaICMS(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.SomasNota) != "") erro = "Flag soma ICMS inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirFlagSomaST(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.SomasNota) != "") erro = "Flag soma ST inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirFlagSomaIPI(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.SomasNota) != "") erro = "Flag soma IPI inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirFlagSomaISS(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.SomasNota) != "") erro = "Flag soma ISS inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// FlagSomaRed has its own list, Imposto.SomasReducaoValidas, rather than SomasNota.
        /// </summary>
        public static string ConsistirFlagSomaReducao(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.SomasReducaoValidas) != "") erro = "Flag soma redução inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// Validity here means the code exists in the rules data: RegraFiscalDAL.Existe answers
        /// with a bool, unlike this class's own Existe, which answers with a message string.
        /// </summary>
        public static string ConsistirRegraFiscal(string x)
        {
            string erro = "";
            if (!RegraFiscalDAL.Existe(x)) erro = "Regra fiscal inválida. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// Same 100 upper argument as the other percentage checks.
        /// </summary>
        public static string ConsistirPercAproveitamento(string x)
        {
            string erro = "";
            if (Util.ConsistirNum(x, 4, 0, 100) != "") erro = "Percentual de aproveitamento inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// The list read is Imposto.ModalidadessBC, spelled with the double s.
        /// </summary>
        public static string ConsistirModalidadeBC(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.ModalidadessBC) != "") erro = "Modalidade de formação da base de cálculo inválida. " + x + System.Environment.NewLine;
            return erro;
        }
        public static string ConsistirFlagDifal(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.DifalsValidas) != "") erro = "Flag difal inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// Consistir passes FlagFCP through ToString before it reaches this check against
        /// Imposto.FCPsValidas.
        /// </summary>
        public static string ConsistirFlagFCP(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.FCPsValidas) != "") erro = "Flag fcp inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// Range check on the text of a value with the 100 upper argument used for percentages.
        /// </summary>
        public static string ConsistirAliquotaDifal(string x)
        {
            string erro = "";
            if (Util.ConsistirNum(x, 4, 0, 100) != "") erro = "Alíquota difal inválida. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// Uses Util.ConsistirAlfaBranco with 3, a different checker from the ConsistirAlfa call
        /// applied to Descricao.
        /// </summary>
        public static string ConsistirCodigoEnquadramentoIPI(string x)
        {
            string erro = "";
            if (Util.ConsistirAlfaBranco(x, 3) != "") erro = "Código de enquadramento do IPI inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// An exactly empty value is accepted without any check. Any other value, including one
        /// made only of spaces, is trimmed and must then appear in
        /// Imposto.MotivosDesoneracaoValidos, so ' ' is checked as an empty string against that
        /// list.
        /// </summary>
        public static string ConsistirMotivoDesoneracaoICMS(string x)
        {
            string erro = "";
            if(!x.Equals(""))
            {
                if (!Util.ConsistirFaixa(x.Trim(), Imposto.MotivosDesoneracaoValidos).Equals("")) erro = "Motivo de desoneração de ICMS inválido. " + x + System.Environment.NewLine;
            }
            return erro;
        }
        /// <summary>
        /// Uses Imposto.SomasValidas, a list separate from SomasNota and SomasReducaoValidas.
        /// </summary>
        public static string ConsistirFlagSomaDescBaseST(string x)
        {
            string erro = "";
            if (Util.ConsistirFaixa(x, Imposto.SomasValidas)!="") erro = "Flag soma desconto na base do ST inválida. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// Same 100 upper argument as the other percentage checks.
        /// </summary>
        public static string ConsistirPercRedBaseDest(string x)
        {
            string erro = "";
            if (Util.ConsistirNum(x, 4, 0, 100) != "") erro = "Percentual de redução da base no destino inválido. " + x + System.Environment.NewLine;
            return erro;
        }
        /// <summary>
        /// Fills and returns a new DataSet through PesquisaDAL.Pesquisar, passing the query text
        /// and null as the third argument. Codes and text are right-trimmed in SQL, the code comes
        /// out as Id and the tax type as Imposto, and only FlagCredDeb gets a readable label,
        /// matching the labels in Ler. Rows are ordered by Codigo.
        /// </summary>
        public static DataSet GetLista()
        {
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(@" select
  rtrim(Codigo) as Id,
  rtrim(Descricao) as Descricao,
  rtrim(TipoImposto) as Imposto,
  Aliquota as Aliquota,
  PercAgregado as MVA,
  case
    when FlagCredDeb = 'C' then 'Crédito'
    when FlagCredDeb = 'D' then 'Débito'
    when FlagCredDeb = 'N' then 'Neutro'
  else FlagCredDeb
  end as DebCred,
  CST,
  FlagSomaNota,
  RegraFiscal,
  PercAproveitamento,
  FlagDifal,
  FlagFCP
from Impostos
order by Codigo ", ds, null);
            return ds;
        }
        /// <summary>
        /// Builds a full Imposto for every row by reading the codes first and then calling Ler on
        /// each. Ler opens its own connection, so while this reader is still open one more
        /// connection and query run per row. No ORDER BY is given, so list order follows whatever
        /// the server returns. The string Ler returns is not checked.
        /// </summary>
        public static List<Imposto> GetTable()
        {
            List<Imposto> lista = new List<Imposto>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    string strSql = @"select 
   Codigo 
from Impostos ";
                    cmd.CommandText = strSql;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Imposto im = new Imposto();
                            im.Codigo = dr["Codigo"].ToString().Trim().ToUpper();
                            Ler(im);
                            lista.Add(im);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure inside any Ler call arrives here already wrapped once, so its
                    // message carries both prefixes.
                    throw new Exception("ImpostoDAL - Falha na leitura de tabela de fórmulas de imposto. \n" + ex.Message);
                }
                return lista;
            }
        }
        /// <summary>
        /// Points every reference to the old code in RegrasImpostos, RegrasTributacoesImpostos,
        /// MVImpostos and PedidosImpostos at the new code; with excluir true it also removes the
        /// old row from Impostos. Only the new code must exist; the old one is not checked, so an
        /// unknown old code updates nothing and still commits. The new code is stored trimmed and
        /// upper-cased, the old one is matched trimmed. Example: ('ICMS17', 'ICMS18', true) moves
        /// all references to ICMS18 and deletes ICMS17; with false the ICMS17 row stays. No LoggDAL
        /// entry is written.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            // A non-empty Existe result means the target code is missing, so the move is refused
            // before this method opens its own connection.
            if (!Existe(nova).Equals(""))
            {
                throw new Exception("ImpostoDAL - Novo imposto inválido");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    conn.Open();
                    cmd.Connection = conn;
                    SqlTransaction trans = conn.BeginTransaction();
                    // SqlClient requires a command run on a connection with a pending local
                    // transaction to be enlisted in it, so this assignment must come before the
                    // first ExecuteNonQuery.
                    cmd.Transaction = trans;
                    // The statements run one after another in one transaction. If one fails, the
                    // earlier updates are rolled back and the later ones are skipped.
                    try
                    {
                        cmd.CommandText = "update RegrasImpostos set Imposto = @Nova where Imposto = @Antiga ";
                        // The same command object is reused for every statement, so its parameters
                        // are cleared each time; without that it would carry @Nova and @Antiga
                        // twice.
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();

                        // In this table the WHERE clause compares CodImposto with the old code.
                        // Rows are matched by the same column as the one being set.
                        cmd.CommandText = "update RegrasTributacoesImpostos set CodImposto = @Nova where CodImposto = @Antiga ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "update MVImpostos set Imposto = @Nova where Imposto = @Antiga ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "update PedidosImpostos set Imposto = @Nova where Imposto = @Antiga ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();

                        // The old row is removed only after its references have been moved, so
                        // within the transaction no updated table still names it when it is
                        // deleted.
                        if (excluir)
                        {
                            cmd.CommandText = "delete from Impostos where Codigo = @Antiga ";
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            cmd.ExecuteNonQuery();
                        }
                        // Commit is the single point at which the four updates, and the delete
                        // when requested, take effect together.
                        trans.Commit();

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ImpostoDAL - Falha na alteração global de imposto. \n" + ex.Message);
                    }
                }
            }
            return "";
        }
    }
}
