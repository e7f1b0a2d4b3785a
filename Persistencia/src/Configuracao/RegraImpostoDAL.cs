/*
 * Stores and loads tax rules in the RegrasImpostos table and uses them to work out the taxes on
 * document and order lines. Maintenance runs Consistir, then Existe, then an insert, update or
 * delete whose parameters Parametrizar fills, and logs each write through LoggDAL. Calculation
 * starts in Integrar, which builds a lookup key from the line with PreparaRegra or its order twin.
 * Regrar then picks one rule per tax type and may refine its rate through BuscarAliquota, and
 * Calcular sets base, reduction and amount in list order. Settings read from RegraNegocio, such as
 * Conexao, Reforma, ArredondaImpostos, IPIDesconto and PISCOFINSDesconto, steer these steps.
 */
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo._Util;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// Data access for tax rules (RegrasImpostos). It also holds the engine that picks the rule for
    /// each tax on a line, looks up the rate and works out base, reduction and amount.
    /// </summary>
    public class RegraImpostoDAL
    {
        /// <summary>
        /// Fills regra from its row, including its tax through ImpostoDAL.Ler. It returns a message
        /// instead of throwing when the code is missing, and then sets Existe to false. Ordem and
        /// both dates must be parseable, or the wrapped exception is thrown.
        /// </summary>
        public static string Ler(RegraImposto regra)
        {
            // r stays empty when the row is found. A caller tells a missing code apart either by a
            // non-empty message or by regra.Existe being false, because no exception is thrown for
            // that case.
            string r = "";
            string sql = "";

            // The connection is opened from RegraNegocio.Conexao for this call alone. The using
            // block disposes it on return and also when the catch below rethrows.
            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                SqlCommand cmd = c.CreateCommand();
                cmd.Connection = c;
                try
                {
                    // "top 1" combined with the key filter means the read loop below runs at most
                    // once, so flag and Existe are set by a single row at most.
                    sql += " select top 1 ";
                    sql += " RegrasImpostos.Codigo, ";
                    sql += " RegrasImpostos.Ordem,  ";
                    sql += " RegrasImpostos.Nome, ";
                    sql += " RegrasImpostos.Imposto, ";
                    sql += " RegrasImpostos.CodTexto, ";
                    sql += " RegrasImpostos.DataVigenciaInicial, ";
                    sql += " RegrasImpostos.DataVigenciaFinal, ";
                    // Only SubstituidaPor is wrapped in coalesce. For the other columns a NULL
                    // arrives as DBNull, whose ToString is the empty string, so text fields come
                    // back blank while Ordem and the two dates cannot be parsed.
                    sql += " coalesce(RegrasImpostos.SubstituidaPor, '') as SubstituidaPor, ";
                    sql += " RegrasImpostos.FatoLista, ";
                    sql += " RegrasImpostos.AgenteLista, ";
                    sql += " RegrasImpostos.TipoNotaLista, ";
                    sql += " RegrasImpostos.GrImpAgenteLista, ";
                    sql += " RegrasImpostos.CodTributacaoLista, ";
                    sql += " RegrasImpostos.NCMLista, ";
                    sql += " RegrasImpostos.OrigemFiscalLista, ";
                    sql += " RegrasImpostos.CFOPLista, ";
                    sql += " RegrasImpostos.CCTLista, ";
                    sql += " RegrasImpostos.DestinacaoLista, ";
                    sql += " RegrasImpostos.FilialLista, ";
                    sql += " RegrasImpostos.EstadoOrigemLista, ";
                    sql += " RegrasImpostos.EstadoDestinoLista, ";
                    sql += " RegrasImpostos.OperacaoLista, ";
                    sql += " RegrasImpostos.CategoriaLista, ";
                    sql += " RegrasImpostos.ProdutoLista, ";
                    sql += " RegrasImpostos.NaturezaLista, ";
                    sql += " RegrasImpostos.PerfilAgenteLista, ";
                    sql += " RegrasImpostos.CestLista, ";
                    sql += " RegrasImpostos.TipoContribuinteLista, ";
                    sql += " RegrasImpostos.CSTPisCofinsLista, ";
                    sql += " RegrasImpostos.FlagDentroForaLista ";
                    sql += " from RegrasImpostos ";
                    sql += " where RegrasImpostos.Codigo = @Codigo ";
                    cmd.CommandText = sql;
                    // The code is bound as given, without trimming. SQL Server ignores trailing
                    // spaces in equality comparisons, so "AB " still finds a row stored as "AB".
                    cmd.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));

                    bool flag = false;
                    // Existe is reset before reading, so a reused object that was found earlier
                    // does not stay marked as found when its code is no longer stored.
                    regra.Existe = false;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            flag = true;
                            regra.Existe = true;
                            // The key is replaced by the stored value, trimmed, so after a
                            // successful read the object carries the database form of the code
                            // rather than what the caller passed.
                            regra.Codigo = dr["Codigo"].ToString().Trim();
                            regra.Ordem = int.Parse(dr["Ordem"].ToString());
                            regra.Nome = dr["Nome"].ToString().Trim();
                            // Only the tax code is copied here, and ImpostoDAL.Ler below fills the
                            // rest of the tax. regra.Imposto must already be an object, since its
                            // Codigo is assigned directly.
                            regra.Imposto.Codigo = dr["Imposto"].ToString().Trim();
                            regra.CodTexto = dr["CodTexto"].ToString().Trim();
                            // The date goes through its text form and DateTime.Parse, which uses
                            // the current culture, so the server value makes a round trip through
                            // a string before it lands on the object.
                            regra.DataVigenciaInicial = DateTime.Parse(dr["DataVigenciaInicial"].ToString());
                            regra.DataVigenciaFinal = DateTime.Parse(dr["DataVigenciaFinal"].ToString());
                            regra.SubstituidaPor = dr["SubstituidaPor"].ToString().Trim();
                            regra.FatoLista = dr["FatoLista"].ToString().Trim();
                            regra.AgenteLista = dr["AgenteLista"].ToString().Trim();
                            regra.TipoNotaLista = dr["TipoNotaLista"].ToString().Trim();
                            // The column is named GrImpAgenteLista in the table but maps to
                            // GrupoImpostoLista on the model. Parametrizar writes it back under
                            // the same column name, so the pair must stay matched.
                            regra.GrupoImpostoLista = dr["GrImpAgenteLista"].ToString().Trim();
                            regra.CodTributacaoLista = dr["CodTributacaoLista"].ToString().Trim();
                            regra.NCMLista = dr["NCMLista"].ToString().Trim();
                            regra.OrigemFiscalLista = dr["OrigemFiscalLista"].ToString().Trim();
                            regra.CFOPLista = dr["CFOPLista"].ToString().Trim();
                            regra.CCTLista = dr["CCTLista"].ToString().Trim();
                            regra.DestinacaoLista = dr["DestinacaoLista"].ToString().Trim();
                            regra.FilialLista = dr["FilialLista"].ToString().Trim();
                            regra.EstadoOrigemLista = dr["EstadoOrigemLista"].ToString().Trim();
                            regra.EstadoDestinoLista = dr["EstadoDestinoLista"].ToString().Trim();
                            regra.OperacaoLista = dr["OperacaoLista"].ToString().Trim();
                            regra.CategoriaLista = dr["CategoriaLista"].ToString().Trim();
                            regra.ProdutoLista = dr["ProdutoLista"].ToString().Trim();
                            regra.NaturezaLista = dr["NaturezaLista"].ToString().Trim();
                            regra.PerfilAgenteLista = dr["PerfilAgenteLista"].ToString().Trim();
                            regra.CestLista = dr["CestLista"].ToString().Trim();
                            regra.TipoContribuinteLista = dr["TipoContribuinteLista"].ToString().Trim();
                            regra.CSTPISCOFINSLista = dr["CSTPisCofinsLista"].ToString().Trim();
                            regra.FlagDentroForaLista = dr["FlagDentroForaLista"].ToString().Trim();

                            // The nested tax read runs while this reader is still open. Any
                            // failure it raises is caught below and rewrapped with this class's
                            // message.
                            ImpostoDAL.Ler(regra.Imposto);
                        }
                    }

                    // When no row arrives, every field keeps what the caller set except Existe,
                    // and only the returned message says what happened.
                    if (!flag)
                    {
                        r = "Não existe regra de imposto " + regra.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    // Only the inner exception's message survives. Its type and stack trace are
                    // dropped, so callers can only tell failures apart by their text.
                    throw new Exception("RegraImpostoDAL - Falha na leitura de regra de imposto. " + ex.Message);
                }
                return r;
            }
        }

        /// <summary>
        /// True when at least one row has this code.
        /// </summary>
        public static bool Existe(string x)
        {
            // The result starts as true and only a zero count flips it. Any count above zero,
            // duplicates included, reads as existing.
            bool r = true;
            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                SqlCommand cmd = c.CreateCommand();
                cmd.Connection = c;

                try
                {
                    cmd.CommandText = "select count(*) from RegrasImpostos where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", x));
                    // count(*) returns an int in SQL Server, which is why the direct cast from the
                    // scalar object works.
                    int conta = (int)cmd.ExecuteScalar();
                    if (conta == 0)
                    {
                        r = false;
                    }
                }
                catch (Exception ex)
                {
                    // Connection and query failures surface as this wrapped exception and are
                    // never reported as a false result.
                    throw new Exception("RegraImpostoDAL - Falha em ver se existe de regra de imposto. \n" + ex.Message);
                }
                finally
                {
                    if (c != null)
                    {
                        c.Close();
                    }
                }
                return r;
            }
        }

        /// <summary>
        /// Validation and the duplicate check run before the insert. Each fails with an exception,
        /// and the empty string is returned only on success.
        /// </summary>
        public static string Incluir(RegraImposto regra)
        {

            // Consistir collects every field message in one pass, so the exception below lists all
            // invalid fields together instead of stopping at the first one.
            string r = Consistir(regra);
            if (!r.Equals(""))
            {
                throw new Exception("RegraImpostoDAL - Erros detectados. \n" + r);
            }

            // The duplicate check runs on its own connection and finishes before the insert
            // connection opens, so the check and the insert are two separate round trips.
            if (Existe(regra.Codigo))
            {
                throw new Exception("RegraImpostoDAL - Já existe a regra.");
            }

            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = c.CreateCommand())
                {
                    // The command is created from the connection before Open. Only the execution
                    // below needs the connection to be open.
                    c.Open();
                    try
                    {
                        string sql = "";
                        // Every column is written, including the validity dates and
                        // SubstituidaPor. Parametrizar fills those three with fixed values, not
                        // with what the object holds.
                        sql += " insert into RegrasImpostos ( ";
                        sql += " RegrasImpostos.Codigo, ";
                        sql += " RegrasImpostos.Ordem,  ";
                        sql += " RegrasImpostos.Nome, ";
                        sql += " RegrasImpostos.Imposto,  ";
                        sql += " RegrasImpostos.CodTexto,  ";
                        sql += " RegrasImpostos.DataVigenciaInicial,  ";
                        sql += " RegrasImpostos.DataVigenciaFinal,  ";
                        sql += " RegrasImpostos.SubstituidaPor,  ";
                        sql += " RegrasImpostos.FatoLista, ";
                        sql += " RegrasImpostos.AgenteLista, ";
                        sql += " RegrasImpostos.TipoNotaLista, ";
                        sql += " RegrasImpostos.GrImpAgenteLista, ";
                        sql += " RegrasImpostos.CodTributacaoLista, ";
                        sql += " RegrasImpostos.NCMLista, ";
                        sql += " RegrasImpostos.OrigemFiscalLista, ";
                        sql += " RegrasImpostos.CFOPLista, ";
                        sql += " RegrasImpostos.CCTLista, ";
                        sql += " RegrasImpostos.DestinacaoLista, ";
                        sql += " RegrasImpostos.FilialLista, ";
                        sql += " RegrasImpostos.EstadoOrigemLista, ";
                        sql += " RegrasImpostos.EstadoDestinoLista, ";
                        sql += " RegrasImpostos.OperacaoLista, ";
                        sql += " RegrasImpostos.CategoriaLista, ";
                        sql += " RegrasImpostos.ProdutoLista, ";
                        sql += " RegrasImpostos.NaturezaLista, ";
                        sql += " RegrasImpostos.PerfilAgenteLista, ";
                        sql += " RegrasImpostos.CestLista, ";
                        sql += " RegrasImpostos.TipoContribuinteLista, ";
                        sql += " RegrasImpostos.CSTPisCofinsLista, ";
                        sql += " RegrasImpostos.FlagDentroForaLista ";
                        sql += " ) values ( ";
                        sql += " @Codigo, ";
                        sql += " @Ordem, ";
                        sql += " @Nome, ";
                        sql += " @Imposto, ";
                        sql += " @CodTexto, ";
                        sql += " @DataVigenciaInicial,  ";
                        sql += " @DataVigenciaFinal,  ";
                        sql += " @SubstituidaPor,  ";
                        sql += " @FatoLista, ";
                        sql += " @AgenteLista, ";
                        sql += " @TipoNotaLista, ";
                        sql += " @GrImpAgenteLista, ";
                        sql += " @CodTributacaoLista, ";
                        sql += " @NCMLista, ";
                        sql += " @OrigemFiscalLista, ";
                        sql += " @CFOPLista, ";
                        sql += " @CCTLista, ";
                        sql += " @DestinacaoLista, ";
                        sql += " @FilialLista, ";
                        sql += " @EstadoOrigemLista, ";
                        sql += " @EstadoDestinoLista, ";
                        sql += " @OperacaoLista, ";
                        sql += " @CategoriaLista, ";
                        sql += " @ProdutoLista, ";
                        sql += " @NaturezaLista, ";
                        sql += " @PerfilAgenteLista, ";
                        sql += " @CestLista, ";
                        sql += " @TipoContribuinteLista, ";
                        sql += " @CSTPisCofinsLista, ";
                        sql += " @FlagDentroForaLista ";
                        sql += " ) ";
                        cmd.CommandText = sql;

                        // Parametrizar also turns blank lists on regra into "*", so after a
                        // successful insert the caller's object already shows the stored form.
                        Parametrizar(cmd, regra);
                        cmd.ExecuteNonQuery();
                        // The log call is inside the try, so a logging failure is reported as an
                        // insert failure even though the row was already written.
                        Persistencia.Cadastro.LoggDAL.Incluir("RegraImposto", regra.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        // A null list field on regra makes Parametrizar throw on Trim before
                        // anything is written. That failure also surfaces under this insert
                        // message.
                        throw new Exception("RegraImpostoDAL - Falha na inclusão de regra de regra de imposto. " + ex.Message);
                    }
                    // r is the empty string here, because a non-empty Consistir result has already
                    // thrown above.
                    return r;
                }
            }
        }

        /// <summary>
        /// The code is the key and cannot be changed here. Validity and SubstituidaPor are not in
        /// the SET list, so they keep their stored values.
        /// </summary>
        public static string Alterar(RegraImposto regra)
        {
            // The same validation as Incluir runs first, so an update with an invalid field never
            // reaches the database.
            string r = Consistir(regra);
            if (!r.Equals(""))
            {
                throw new Exception("RegraImpostoDAL - Erros detectados. \n" + r);
            }

            // This is the reverse of the insert check. Updating a code that is not stored fails
            // before any write.
            if (!Existe(regra.Codigo))
            {
                throw new Exception("RegraImpostoDAL - Não existe a regra.");
            }

            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = c.CreateCommand())
                {
                    c.Open();
                    try
                    {
                        string sql = "";
                        // Parametrizar still adds the two date parameters and SubstituidaPor. This
                        // statement names none of them, so only the columns listed here change.
                        sql += " update RegrasImpostos set ";
                        sql += " Ordem = @Ordem, ";
                        sql += " Nome = @Nome, ";
                        sql += " CodTexto = @CodTexto, ";
                        sql += " Imposto = @Imposto, ";
                        sql += " FatoLista = @FatoLista, ";
                        sql += " AgenteLista = @AgenteLista, ";
                        sql += " TipoNotaLista = @TipoNotaLista, ";
                        sql += " GrImpAgenteLista = @GrImpAgenteLista, ";
                        sql += " CodTributacaoLista = @CodTributacaoLista, ";
                        sql += " NCMLista = @NCMLista, ";
                        sql += " OrigemFiscalLista = @OrigemFiscalLista, ";
                        sql += " CFOPLista = @CFOPLista, ";
                        sql += " CCTLista = @CCTLista, ";
                        sql += " DestinacaoLista = @DestinacaoLista, ";
                        sql += " FilialLista = @FilialLista, ";
                        sql += " EstadoOrigemLista = @EstadoOrigemLista, ";
                        sql += " EstadoDestinoLista = @EstadoDestinoLista, ";
                        sql += " OperacaoLista = @OperacaoLista, ";
                        sql += " CategoriaLista = @CategoriaLista, ";
                        sql += " ProdutoLista = @ProdutoLista, ";
                        sql += " NaturezaLista = @NaturezaLista, ";
                        sql += " PerfilAgenteLista = @PerfilAgenteLista, ";
                        sql += " CestLista = @CestLista, ";
                        sql += " TipoContribuinteLista = @TipoContribuinteLista, ";
                        sql += " CSTPisCofinsLista = @CSTPisCofinsLista, ";
                        sql += " FlagDentroForaLista = @FlagDentroForaLista ";
                        // The row is picked by the same @Codigo parameter that Parametrizar adds,
                        // so it is regra.Codigo as it stands on the object that selects the row.
                        sql += " where Codigo = @Codigo ";
                        cmd.CommandText = sql;
                        cmd.Connection = c;

                        Parametrizar(cmd, regra);
                        cmd.ExecuteNonQuery();
                        // The log entry uses the action "ALTE", next to "INCL" and "EXCL" in the
                        // other two writes, all under the entity name "RegraImposto".
                        Persistencia.Cadastro.LoggDAL.Incluir("RegraImposto", regra.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RegraImpostoDAL - Falha na alteração de regra de imposto. " + ex.Message);
                    }
                    return r;
                }
            }
        }

        /// <summary>
        /// The rule must exist. Nothing is checked here before removal.
        /// </summary>
        public static string Excluir(RegraImposto regra)
        {
            // r is never changed. A successful delete returns the empty string, and every failure
            // is an exception.
            string r = "";
            if (!Existe(regra.Codigo))
            {
                throw new Exception("RegraImpostoDAL - Não existe a regra.");
            }

            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = c.CreateCommand())
                {
                    c.Open();
                    try
                    {
                        // The parameter is named @Codigo1 here. This statement does not go through
                        // Parametrizar, so it binds only the key.
                        cmd.CommandText = " delete from RegrasImpostos where Codigo = @Codigo1 ";
                        cmd.Parameters.Add(new SqlParameter("@Codigo1", regra.Codigo));
                        cmd.ExecuteNonQuery();
                        // The log runs after the delete inside the same try. A logging failure is
                        // therefore reported as a delete failure although the row is already gone.
                        Persistencia.Cadastro.LoggDAL.Incluir("RegraImposto", regra.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RegraImpostoDAL - Falha na exclusão de regra de imposto. " + ex.Message);
                    }
                    return r;
                }
            }
        }

        /// <summary>
        /// Joins all field messages, one per line. An empty result means the rule is valid.
        /// </summary>
        public static string Consistir(RegraImposto regra)
        {
            // The validators run in a fixed order: code, name, order, tax and text. Each adds
            // either nothing or one line, so the messages read in that order.
            string r = "";

            try
            {
                r += RegraImpostoDAL.ConsistirCodigo(regra.Codigo);
                r += RegraImpostoDAL.ConsistirNome(regra.Nome);
                // Ordem is an int, so it reaches the check as its decimal text. A negative value
                // such as -5 arrives as "-5" and fails the range check.
                r += RegraImpostoDAL.ConsistirOrdem(regra.Ordem.ToString());
                // This check needs regra.Imposto to be set. A null Imposto throws here and is
                // rewrapped below instead of producing a message.
                r += RegraImpostoDAL.ConsistirImposto(regra.Imposto.Codigo);
                r += RegraImpostoDAL.ConsistirCodTexto(regra.CodTexto);
            }
            catch (Exception ex)
            {
                // Exceptions come only from the validators themselves, such as a null field
                // reaching Trim or a failed database lookup. Invalid data is returned as text, not
                // thrown.
                throw new Exception("RegraImpostoDAL - Falha na consistência de regra de imposto. " + ex.Message);
            }

            return r;
        }


        /// <summary>
        /// A null code throws NullReferenceException on Trim instead of returning a message.
        /// </summary>
        public static string ConsistirCodigo(string x)
        {
            string r = "";
            // 1 to 16 characters, upper-case A–Z or digits only after trimming. Lower-case is
            // rejected, not converted.
            if (!Regex.IsMatch(x.Trim(), @"(^[0-9A-Z]{1,16}$)"))
            {
                // The message shows x untrimmed. For example, " AB12 " passes, "ab12" fails, and a
                // 17-character code fails on length.
                r = "Código inválido. " + x + Environment.NewLine;
            }
            return r;
        }

        public static string ConsistirNome(string x)
        {
            string r = "";
            // Any non-empty text from Util.ConsistirAlfa, called with the argument 90, marks the
            // name invalid. The message shows the name trimmed.
            if (!Util.ConsistirAlfa(x, 90).Equals(""))
                r = "Nome inválido. " + x.Trim() + Environment.NewLine;
            return r;
        }

        public static string ConsistirOrdem(string x)
        {
            string r = "";
            // Ordem must be a whole number from 0 to 999999.
            if (!Util.ConsistirNum(x, 0, 0, 999999).Equals(""))
                r = "Ordem inválida. " + x + Environment.NewLine;
            return r;
        }

        public static string ConsistirImposto(string x)
        {
            string r = "";
            // ImpostoDAL.Existe returns a string here, unlike this class's bool Existe. An empty
            // string is what counts as found.
            if (!ImpostoDAL.Existe(x).Equals(""))
                r = "Imposto inválido.  " + x + Environment.NewLine;
            return r;
        }

        /// <summary>
        /// Blank is allowed. Otherwise the text code must exist.
        /// </summary>
        public static string ConsistirCodTexto(string x)
        {
            string r = "";
            // The blank test trims first, so a code made only of spaces is accepted as blank and
            // then stored as given.
            if (!x.Trim().Equals(""))
            {
                // The lookup uses the trimmed code, while the message shows x as it was passed.
                if (!TextoDAL.Existe(x.Trim()))
                    r = "Código de texto inválido.  " + x + Environment.NewLine;
            }
            return r;
        }

        /// <summary>
        /// Incluir and Alterar share this method. It both normalizes regra and binds its fields, so
        /// it must run after validation and before the command executes.
        /// </summary>
        public static void Parametrizar(SqlCommand command, RegraImposto regra)
        {
            // Blank lists are stored as "*". The match queries treat "*" as "any value", so a
            // blank list matches every line. This changes the passed object, so callers see "*"
            // afterwards.
            if (regra.FatoLista.Trim() == "") regra.FatoLista = "*";
            if (regra.AgenteLista.Trim() == "") regra.AgenteLista = "*";
            if (regra.TipoNotaLista.Trim() == "") regra.TipoNotaLista = "*";
            if (regra.GrupoImpostoLista.Trim() == "") regra.GrupoImpostoLista = "*";
            if (regra.CodTributacaoLista.Trim() == "") regra.CodTributacaoLista = "*";
            if (regra.NCMLista.Trim() == "") regra.NCMLista = "*";
            if (regra.OrigemFiscalLista.Trim() == "") regra.OrigemFiscalLista = "*";
            if (regra.CFOPLista.Trim() == "") regra.CFOPLista = "*";
            if (regra.CCTLista.Trim() == "") regra.CCTLista = "*";
            if (regra.DestinacaoLista.Trim() == "") regra.DestinacaoLista = "*";
            if (regra.FilialLista.Trim() == "") regra.FilialLista = "*";
            if (regra.EstadoDestinoLista.Trim() == "") regra.EstadoDestinoLista = "*";
            if (regra.EstadoOrigemLista.Trim() == "") regra.EstadoOrigemLista = "*";
            if (regra.OperacaoLista.Trim() == "") regra.OperacaoLista = "*";
            if (regra.CategoriaLista.Trim() == "") regra.CategoriaLista = "*";
            if (regra.ProdutoLista.Trim() == "") regra.ProdutoLista = "*";
            if (regra.NaturezaLista.Trim() == "") regra.NaturezaLista = "*";
            if (regra.PerfilAgenteLista.Trim() == "") regra.PerfilAgenteLista = "*";
            if (regra.CestLista.Trim() == "") regra.CestLista = "*";
            if (regra.TipoContribuinteLista.Trim() == "") regra.TipoContribuinteLista = "*";
            if (regra.CSTPISCOFINSLista.Trim() == "") regra.CSTPISCOFINSLista = "*";
            if (regra.FlagDentroForaLista.Trim() == "") regra.FlagDentroForaLista = "*";

            // Incluir and Alterar both depend on this parameter set. Every placeholder in their
            // SQL must be added here, or the command fails with a missing parameter.
            command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
            // SqlClient binds these by name, so the order of the Add calls does not need to follow
            // the column order in the SQL text.
            command.Parameters.Add(new SqlParameter("@FatoLista", regra.FatoLista));
            command.Parameters.Add(new SqlParameter("@Ordem", regra.Ordem));
            command.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
            command.Parameters.Add(new SqlParameter("@Imposto", regra.Imposto.Codigo));
            command.Parameters.Add(new SqlParameter("@CodTexto", regra.CodTexto));
            // Validity is always written as today minus 30 years to today plus 30 years, whatever
            // the object holds. The value in regra.DataVigenciaInicial is not used here.
            command.Parameters.Add(new SqlParameter("@DataVigenciaInicial", DateTime.Now.Date.AddYears(-30)));
            // The window is only written on insert. Alterar sends these parameters but does not
            // name them, so the stored window stays centred on the day the rule was inserted.
            command.Parameters.Add(new SqlParameter("@DataVigenciaFinal", DateTime.Now.Date.AddYears(30)));
            // SubstituidaPor is always written as NULL. Ler reads it back through coalesce as an
            // empty string.
            command.Parameters.Add(new SqlParameter("@SubstituidaPor", DBNull.Value));
            command.Parameters.Add(new SqlParameter("@AgenteLista", regra.AgenteLista));
            command.Parameters.Add(new SqlParameter("@TipoNotaLista", regra.TipoNotaLista));
            command.Parameters.Add(new SqlParameter("@GrImpAgenteLista", regra.GrupoImpostoLista));
            command.Parameters.Add(new SqlParameter("@CodTributacaoLista", regra.CodTributacaoLista));
            command.Parameters.Add(new SqlParameter("@NCMLista", regra.NCMLista));
            command.Parameters.Add(new SqlParameter("@OrigemFiscalLista", regra.OrigemFiscalLista));
            command.Parameters.Add(new SqlParameter("@CFOPLista", regra.CFOPLista));
            command.Parameters.Add(new SqlParameter("@CCTLista", regra.CCTLista));
            command.Parameters.Add(new SqlParameter("@DestinacaoLista", regra.DestinacaoLista));
            command.Parameters.Add(new SqlParameter("@FilialLista", regra.FilialLista));
            command.Parameters.Add(new SqlParameter("@EstadoDestinoLista", regra.EstadoDestinoLista));
            command.Parameters.Add(new SqlParameter("@EstadoOrigemLista", regra.EstadoOrigemLista));
            command.Parameters.Add(new SqlParameter("@OperacaoLista", regra.OperacaoLista));
            command.Parameters.Add(new SqlParameter("@CategoriaLista", regra.CategoriaLista));
            command.Parameters.Add(new SqlParameter("@ProdutoLista", regra.ProdutoLista));
            command.Parameters.Add(new SqlParameter("@NaturezaLista", regra.NaturezaLista));
            command.Parameters.Add(new SqlParameter("@PerfilAgenteLista", regra.PerfilAgenteLista));
            command.Parameters.Add(new SqlParameter("@CestLista", regra.CestLista));
            command.Parameters.Add(new SqlParameter("@TipoContribuinteLista", regra.TipoContribuinteLista));
            command.Parameters.Add(new SqlParameter("@CSTPisCofinsLista", regra.CSTPISCOFINSLista));
            command.Parameters.Add(new SqlParameter("@FlagDentroForaLista", regra.FlagDentroForaLista));
        }

        /// <summary>
        /// The method returns SQL text only. Nothing runs here, and the rows come back sorted by
        /// Codigo.
        /// </summary>
        public static string GetQuery()
        {
            string r = "";
            r += " select  ";
            r += "   RegrasImpostos.Codigo, ";
            r += "   RegrasImpostos.Nome, ";
            r += "   RegrasImpostos.Fato, ";
            r += "   RegrasImpostos.Imposto ";
            r += " from RegrasImpostos ";
            r += " order by Codigo ";
            return r;
        }

        /// <summary>
        /// Returns every rule fully loaded. Each row opens a further connection through Ler while
        /// this reader is still open.
        /// </summary>
        public static List<RegraImposto> GetTable()
        {
            // The outer reader only yields codes, and Ler loads the other fields for each row, so
            // the list costs one extra query per stored rule.
            List<RegraImposto> r = new List<RegraImposto>();

            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                SqlCommand cmd = c.CreateCommand();
                cmd.Connection = c;

                try
                {
                    string sql = "select " +
                                 "   Codigo " +
                                 "from RegrasImpostos ";
                    cmd.CommandText = sql;

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            RegraImposto reg = new RegraImposto();
                            // The code is trimmed and upper-cased before Ler binds it, so the
                            // stored row must match that form under the database's comparison
                            // rules.
                            reg.Codigo = dr["Codigo"].ToString().Trim().ToUpper();
                            // Ler's return message is ignored. A code that disappears between the
                            // two reads is still added, with Existe false, and raises no error.
                            Ler(reg);
                            r.Add(reg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The catch also covers Ler, so a parse failure on any one rule aborts the
                    // whole list.
                    throw new Exception("ImpostoDAL - Falha na leitura de tabela de regras de imposto. \n" + ex.Message);
                }
                return r;
            }
        }

        /// <summary>
        /// Grid listing. The list columns are returned untrimmed, with blank ones stored as "*".
        /// </summary>
        public static DataSet GetLista()
        {
            // PesquisaDAL.Pesquisar fills the DataSet passed to it, and this method returns that
            // same object.
            DataSet r = new DataSet();
            PesquisaDAL.Pesquisar(" select " +
                                  "   rtrim(Codigo) as Codigo, " +
                                  "   rtrim(Nome) as Nome, " +
                                  "   rtrim(Ordem) as Ordem, " +
                                  "   rtrim(Imposto) as Imposto, " +
                                  "   FatoLista as Fato, " +
                                  "   OperacaoLista as Operacao, " +
                                  "   CFOPLista as CFOP, " +
                                  "   CodTributacaoLista as Tributacao, " +
                                  "   FilialLista as Filial " +
                                  " from RegrasImpostos " +
                                  " order by Codigo ", r, null);
            return r;
        }


        /// <summary>
        /// Works out taxes for every line of the document. It goes through the two-argument form,
        /// which skips manual lines.
        /// </summary>
        public static void Integrar(MV nota)
        {

            // Each call to PreparaRegra walks every line and expense again to build the proportion
            // totals. The total cost therefore grows with the square of the number of lines.
            foreach (MVItem item in nota.Itens)
            {
                Integrar(nota, item);
            }
        }

        public static void Integrar(MV nota, MVItem item)
        {
            // Lines with manually entered taxes keep their values. Nothing is cleared or
            // recalculated for them.
            if (item.FlagImpostoManual) // se é manual não recalcula
            {
                return;
            }

            // Clearing first means the fresh regra always reaches Regrar with no taxes.
            item.Impostos.Clear();  // limpa os impostos...

            // PreparaRegra reads the header and the line. A null product, CFOP, CCT, agent,
            // branch, operation or nature makes it throw here.
            RegraImposto regra = PreparaRegra(nota, item);

            // Regrar is skipped only if the prepared regra already carries taxes. Those taxes are
            // the only input Calcular works on.
            if (regra.Impostos.Count == 0)
            {
                Regrar(regra);
            }

            // Calcular runs even when Regrar matched nothing. With an empty list it only rounds or
            // truncates the value and returns.
            Calcular(regra);

            // The item now holds the same list object as regra, so what it shows is exactly what
            // Calcular wrote. The list cleared above is dropped.
            item.Impostos = regra.Impostos;
        }

        /// <summary>
        /// Builds the lookup key and the value for one document line. Every field read here must be
        /// non-null, because Regrar trims each one.
        /// </summary>
        public static RegraImposto PreparaRegra(MV nota, MVItem item)
        {

            // Each call builds a new key object. Nothing is cached between lines, so every line
            // gets its own rule lookup.
            RegraImposto regra = new RegraImposto();
            // The line number is copied so that Calcular can stamp it on each tax.
            regra.Item = item.Item;
            // The emission date is the date BuscarAliquota checks against the validity window of
            // the rate table.
            regra.Data = nota.DataEmissao;
            // Fato drives the direction swap, the CST choice and the STF/ETF filter in Regrar. It
            // must be non-null, because StartsWith is called on it.
            regra.Fato = nota.Fato;
            regra.CodProduto = item.Produto.Codigo;
            regra.Agente = nota.Agente.Codigo;
            regra.UFAgente = nota.Agente.Estado;
            regra.TipoNota = nota.TipoNota;
            regra.CodGrupoImposto = nota.Agente.CodGrupoImposto;
            regra.CodTributacao = item.Produto.CodTributacao;
            regra.CodNCM = item.Produto.NCM.Codigo;
            regra.Categoria = item.Produto.Categoria.Id;
            regra.OrigemFiscal = item.Produto.OrigemFiscal;
            // The CFOP code feeds the rule lookup and is also stamped on each tax by Calcular.
            // Destinacao is read from the same CFOP object.
            regra.CodCFOP = item.CFOP.Codigo;
            regra.CodCCT = item.CCT.Id;
            regra.Destinacao = item.CFOP.Destinacao;
            regra.CodFilial = nota.Filial.Codigo;
            regra.EstadoOrigem = nota.Filial.Estado;
            regra.EstadoDestino = nota.Agente.Estado;
            // Fato starting with "E" is treated as an inbound document. Origin and destination
            // swap, so the agent's state becomes the origin.
            if (regra.Fato.StartsWith("E"))
            {
                // The test above is case-sensitive, so a Fato starting with lower-case "e" keeps
                // the branch as origin.
                regra.EstadoDestino = nota.Filial.Estado;
                regra.EstadoOrigem = nota.Agente.Estado;
            }
            // The agent's municipality is used in both directions. It only feeds the
            // MunicipiosOrigemLista filter of the rate table.
            regra.MunicipioOrigem = nota.Agente.Municipio;
            // "D" means origin and destination states match and "F" means they differ. It is
            // compared against FlagDentroForaLista.
            regra.FlagDentroFora = "D";     // Dentro
            // The comparison is exact and untrimmed, so "SP" and "SP " count as different states
            // and give "F". The same pair also decides the interstate ICMS rate in BuscarAliquota.
            if (regra.EstadoOrigem != regra.EstadoDestino)
            {
                regra.FlagDentroFora = "F";    // Fora
            }
            // Operacao, Natureza and Categoria take the Id of their objects. Each must be
            // non-null, because Regrar trims it before binding.
            regra.Operacao = nota.Operacao.Id;
            regra.Categoria = item.Produto.Categoria.Id;
            regra.CodProduto = item.Produto.Codigo;
            regra.Natureza = nota.Natureza.Id;
            regra.PerfilAgente = nota.Agente.CodPerfil;
            regra.Cest = item.Produto.CodCest;
            regra.TipoContribuinte = nota.Agente.TipoContribuinte;
            // Valor starts as the line value. The expense share below is added to it, and Calcular
            // rounds or truncates it before any base is set.
            regra.Valor = item.Valor;
            // The discount is not subtracted here. It only returns to the IPI or PIS/COFINS bases
            // when the matching RegraNegocio setting is "S".
            regra.Desconto = item.Desconto;
            // The product MVA is kept as the fallback that Calcular gives ICMR when the rule and
            // the rate table supply zero.
            regra.MVA = item.Produto.MVA;
            regra.CodTributacao = item.Produto.CodTributacao;
            // The inbound PIS/COFINS CST is the default. It is replaced by the outbound one when
            // Fato starts with "S".
            regra.CSTPISCOFINS = item.Produto.CodCSTPISCOFINSEntrada;
            // A Fato that starts with neither "E" nor "S" keeps the inbound CST.
            if (nota.Fato.StartsWith("S"))
            {
                regra.CSTPISCOFINS = item.Produto.CodCSTPISCOFINSSaida;
            }

            decimal vrDespesasDentroTotalCusto;
            vrDespesasDentroTotalCusto = 0;
            decimal vrItensTotalCusto;
            vrItensTotalCusto = 0;
            // Only expenses flagged "D" are spread over the lines, in proportion to each line's
            // value. Example: expenses of 100 over lines of 400 and 600 add 40 and 60. With a zero
            // total nothing is added, which avoids division by zero.
            foreach (MVDespesa despesa in nota.Despesas)
            {
                // An expense flag other than exactly "D", including a lower-case "d", adds nothing
                // to the lines.
                if (despesa.FlagDentroFora == "D")
                    vrDespesasDentroTotalCusto += despesa.Valor;
            }

            // The total covers every line of the document, including lines with manual taxes.
            // Those lines still take a share of the spread into the total, even though their own
            // taxes are not recalculated.
            foreach (MVItem item2 in nota.Itens)
            {
                vrItensTotalCusto += item2.Valor;
            }

            if (vrItensTotalCusto != 0)
            {
                regra.Valor += vrDespesasDentroTotalCusto * item.Valor / vrItensTotalCusto;
            }
            return regra;
        }

        /// <summary>
        /// Each order line is priced on its own through the two-argument overload, in list order.
        /// </summary>
        public static void Integrar(Pedido pedido)
        {
            foreach (PedidoItem item in pedido.Itens)
            {
                Integrar(pedido, item);
            }
        }

        /// <summary>
        /// This is the order version of the document setup. Tipo nota is fixed at "N", and there is
        /// no manual-tax check, so existing taxes are always replaced.
        /// </summary>
        public static void Integrar(Pedido pedido, PedidoItem item)
        {

            // Clearing happens before any field is read. An exception later in this method
            // therefore leaves the line with no taxes at all.
            item.Impostos.Clear();   // limpa os impostos...

            RegraImposto regra = new RegraImposto();

            regra.Item = item.Item;
            regra.Fato = pedido.Fato;
            // The order date takes the place of the emission date for the rate table's validity
            // window.
            regra.Data = pedido.DataPedido;
            regra.CodProduto = item.Produto.Codigo;
            regra.Agente = pedido.Agente.Codigo;
            regra.UFAgente = pedido.Agente.Estado;
            regra.TipoNota = "N";     // Normal
            regra.CodGrupoImposto = pedido.Agente.CodGrupoImposto;
            regra.CodTributacao = item.Produto.CodTributacao;
            regra.CodNCM = item.Produto.NCM.Codigo;
            // These fields mirror PreparaRegra in a different order. Any new lookup field must be
            // added in both places to keep documents and orders priced alike.
            regra.CodCCT = item.CCT.Id;
            regra.Categoria = item.Produto.Categoria.Id;
            regra.OrigemFiscal = item.Produto.OrigemFiscal;
            regra.CodCFOP = item.CFOP.Codigo;
            regra.Destinacao = item.CFOP.Destinacao;
            regra.CodFilial = pedido.Filial.Codigo;
            regra.EstadoOrigem = pedido.Filial.Estado;
            regra.EstadoDestino = pedido.Agente.Estado;
            // This is the same direction swap as for documents. An inbound order takes the agent's
            // state as origin.
            if (regra.Fato.StartsWith("E"))
            {
                regra.EstadoDestino = pedido.Filial.Estado;
                regra.EstadoOrigem = pedido.Agente.Estado;
            }

            regra.MunicipioOrigem = pedido.Agente.Municipio;
            regra.FlagDentroFora = "D";     // Dentro
            // This is the same exact string comparison as for documents. Equal states give "D" and
            // anything else gives "F".
            if (regra.EstadoOrigem != regra.EstadoDestino)
            {
                regra.FlagDentroFora = "F";    // Fora
            }
            regra.Operacao = pedido.Operacao.Id;
            regra.Categoria = item.Produto.Categoria.Id;
            regra.CodProduto = item.Produto.Codigo;
            regra.Natureza = pedido.Natureza.Id;
            regra.PerfilAgente = pedido.Agente.CodPerfil;
            regra.Cest = item.Produto.CodCest;
            regra.TipoContribuinte = pedido.Agente.TipoContribuinte;
            regra.Valor = item.Valor;
            regra.Desconto = item.Desconto;
            regra.MVA = item.Produto.MVA;
            regra.CodTributacao = item.Produto.CodTributacao;
            // The CST choice follows documents. It is inbound by default and outbound when Fato
            // starts with "S".
            regra.CSTPISCOFINS = item.Produto.CodCSTPISCOFINSEntrada;
            if (pedido.Fato.StartsWith("S"))
            {
                regra.CSTPISCOFINS = item.Produto.CodCSTPISCOFINSSaida;
            }

            decimal vrDespesasDentroTotalCusto;
            vrDespesasDentroTotalCusto = 0;
            decimal vrItensTotalCusto;
            vrItensTotalCusto = 0;
            // Order expenses are MVDespesa objects too, and only those flagged "D" are spread.
            foreach (MVDespesa despesa in pedido.Despesas)
            {
                if (despesa.FlagDentroFora == "D")
                    vrDespesasDentroTotalCusto += despesa.Valor;
            }

            foreach (PedidoItem pedidoItem in pedido.Itens)
            {
                vrItensTotalCusto += pedidoItem.Valor;
            }

            if (vrItensTotalCusto != 0)
            {
                // For example, expenses of 50 over lines of 200 and 300 add 20 to the first line
                // and 30 to the second. A zero line total skips the spread.
                regra.Valor += vrDespesasDentroTotalCusto * item.Valor / vrItensTotalCusto;
            }

            // This is always true for a new regra, so Regrar always runs.
            if (regra.Impostos.Count == 0)
            {
                Regrar(regra);
            }

            // Calcular works on the new list, which then replaces the line's taxes below.
            Calcular(regra);

            item.Impostos = regra.Impostos;
        }

        public static bool Regrar(RegraImposto regra)
        {
            // r turns true on the first match of any type and is never reset. A false result means
            // no tax type found a rule.
            bool r = false;

            // One query and one connection are used for each entry in Imposto.Tipos. The order of
            // Tipos sets the order of regra.Impostos, and Calcular depends on that order.
            for (int i = 0; i < Imposto.Tipos.Length; i++)
            {
                // A fresh tax is created on every pass, so taxes of different types never share an
                // object.
                MVImposto imposto = new MVImposto();
                // "))" marks a CST that no rule has filled in. If no rule matches, this object is
                // not added to the list.
                imposto.CodCST = "))";
                // regra.Imposto.TipoImposto doubles as the loop's current type and feeds @Imposto.
                // It is set before the reform skip, so after the loop it holds the last entry of
                // Imposto.Tipos.
                regra.Imposto.TipoImposto = Imposto.Tipos[i].C1;

                // When Reforma is anything but "ZERO", the CBS, IBS, IS and IPIZF types are
                // skipped here. Calcular then never sees them.
                if (RegraNegocio.Reforma.ToUpper().Trim() != "ZERO")
                {
                    // The outer test upper-cases and trims Reforma, so "zero" or " Zero " also
                    // keeps the reform types. A null Reforma throws before any query runs.
                    if (regra.Imposto.TipoImposto == "CBS" || regra.Imposto.TipoImposto == "IBS" || regra.Imposto.TipoImposto == "IS" || regra.Imposto.TipoImposto == "IPIZF")
                    {
                        continue;
                    }
                }

                // Only one rule wins for each tax type. It is the row with the lowest Ordem, and
                // Codigo breaks ties. Each list column is split on commas and must contain the
                // line's value exactly, or be "*".
                string sql = "select top 1 " +
                             "   RegrasImpostos.Codigo, " +
                             "   RegrasImpostos.Imposto, " +
                             "   Impostos.RegraFiscal, " +
                             "   Impostos.TipoImposto, " +
                             "   Impostos.Aliquota, " +
                             "   Impostos.FlagAliquotas,\r\n" +
                             "   Impostos.PercRedBase, " +
                             "   Impostos.PercAgregado, " +
                             "   Impostos.CST,    " +
                             "   DestacaNF,    " +
                             "   case    " +
                             "      when DestacaNF = 'N' then 'Não'    " +
                             "      when DestacaNF = 'S' then 'Sim'    " +
                             "   else DestacaNF    " +
                             "   end as DestacaNFNome,  " +
                             "   Impostos.FlagSomaNota, " +
                             "    case\r\n" +
                             "      when Impostos.FlagSomaNota = 'N' then 'Neutro' " +
                             "      when Impostos.FlagSomaNota = '+' then 'Soma na Nota' " +
                             "      when Impostos.FlagSomaNota = '-' then 'Subtrai da Nota' " +
                             "      when Impostos.FlagSomaNota = '&' then 'Soma no Item' " +
                             "      when Impostos.FlagSomaNota = '#' then 'Subtrai do Item' " +
                             "      else Impostos.FlagSomaNota \r\n    end as FlagSomaNotaNome, " +
                             "   Impostos.FlagCredDeb, " +
                             "   case " +
                             "      when Impostos.FlagCredDeb = 'N' then 'Neutro' " +
                             "      when Impostos.FlagCredDeb = 'C' then 'Crédito' " +
                             "      when Impostos.FlagCredDeb = 'D' then 'Débito' " +
                             "      else Impostos.FlagCredDeb \r\n   end as FlagCredDebNome, " +
                             "   Impostos.FlagSomaICMS, " +
                             "   Impostos.FlagSomaICMR, " +
                             "   Impostos.FlagSomaIPI, " +
                             "   Impostos.FlagSomaISS, " +
                             "   Impostos.FlagSomaRed, " +
                             "    case\r\n      when Impostos.FlagSomaRed = 'N' then 'Neutro' " +
                             "      when Impostos.FlagSomaRed = '+' then 'Soma' " +
                             "      when Impostos.FlagSomaRed = '-' then 'Subtrai' " +
                             "      else Impostos.FlagSomaRed \r\n    end as FlagSomaRedNome, " +
                             "   Impostos.PercAproveitamento, " +
                             "   Impostos.ModalidadeBC, " +
                             "   Impostos.FlagDifal, " +
                             "   Impostos.FlagFCP, " +
                             "   Impostos.CodEnquadramentoIPI, " +
                             "   Impostos.MotivoDesoneraICMS, " +
                             "   Impostos.FlagSomaDescBaseST,\r\n   Impostos.FlagAliquotas\r\n" +
                             " from RegrasImpostos, Impostos \r\n" +
                             "where " +
                             "         (@Fato in (select value from string_split(FatoLista, ','))                   or (RTRIM(FatoLista) = '*')) " +
                             "     and (@Agente in (select value from string_split(AgenteLista, ','))               or (RTRIM(AgenteLista) = '*')) " +
                             "     and (@TipoNota in (select value from string_split(TipoNotaLista, ','))           or (RTRIM(TipoNotaLista) = '*')) " +
                             "     and (@CodTributacao in (select value from string_split(CodTributacaoLista, ',')) or (RTRIM(CodTributacaoLista) = '*')) " +
                             "     and (@NCM in (select value from string_split(NCMLista, ','))                     or (RTRIM(NCMLista) = '*')) " +
                             "     and (@CFOP in (select value from string_split(CFOPLista, ','))                   or (RTRIM(CFOPLista) = '*')) " +
                             "     and (@CCT in (select value from string_split(CCTLista, ','))                     or (RTRIM(CCTLista) = '*')) " +
                             "     and (@OrigemFiscal in (select value from string_split(OrigemFiscalLista, ','))   or (RTRIM(OrigemFiscalLista) = '*')) " +
                             "     and (@Destinacao in (select value from string_split(DestinacaoLista, ','))       or (RTRIM(DestinacaoLista) = '*')) " +
                             "     and (@Filial in (select value from string_split(FilialLista, ','))               or (RTRIM(FilialLista) = '*')) " +
                             "     and (@EstadoOrigem in (select value from string_split(EstadoOrigemLista, ','))   or (RTRIM(EstadoOrigemLista) = '*')) " +
                             "     and (@EstadoDestino in (select value from string_split(EstadoDestinoLista, ',')) or (RTRIM(EstadoDestinoLista) = '*')) " +
                             "     and (@Operacao in (select value from string_split(OperacaoLista, ','))           or (RTRIM(OperacaoLista) = '*')) " +
                             "     and (@Categoria in (select value from string_split(CategoriaLista, ','))         or (RTRIM(CategoriaLista) = '*')) " +
                             "     and (@Produto in (select value from string_split(ProdutoLista, ','))             or (RTRIM(ProdutoLista) = '*')) " +
                             "     and (@Natureza in (select value from string_split(NaturezaLista, ','))           or (RTRIM(NaturezaLista) = '*')) " +
                             "     and (@Cest in (select value from string_split(CestLista, ','))                   or (RTRIM(CestLista) = '*')) " +
                             "     and (@TipoContribuinte in (select value from string_split(TipoContribuinteLista, ',')) or (RTRIM(TipoContribuinteLista) = '*')) " +
                             "     and (@CSTPISCOFINS in (select value from string_split(CSTPISCOFINSLista, ','))   or (RTRIM(CSTPISCOFINSLista) = '*')) " +
                             "     and (@DentroFora in (select value from string_split(FlagDentroForaLista, ','))   or (RTRIM(FlagDentroForaLista) = '*')) " +
                             "     and Impostos.Codigo = RegrasImpostos.Imposto ";
                // For STF and ETF the tax group and profile of the agent are not filtered. The
                // parameters at 864 are then skipped too, so these two blocks must stay in step.
                if (regra.Fato != "STF" && regra.Fato != "ETF")
                {
                    sql += " and(@GrImpAgente in (select value from string_split(GrImpAgenteLista, ','))     or(RTRIM(GrImpAgenteLista) = '*')) ";
                    sql += " and(@PerfilAgente in (select value from string_split(PerfilAgenteLista, ','))   or(RTRIM(PerfilAgenteLista) = '*')) ";
                }
                // The type filter is on Impostos.TipoImposto, so a rule belongs to a type through
                // the tax it names. The comma join in the FROM clause drops rules whose tax code
                // has no Impostos row.
                sql += " and Impostos.TipoImposto = @Imposto ";
                sql += " order by RegrasImpostos.Ordem, RegrasImpostos.Codigo ";


                // A new connection is opened and disposed for every tax type. The rate lookups
                // below reuse its command.
                using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
                {
                    c.Open();
                    SqlCommand cmd = c.CreateCommand();
                    cmd.Connection = c;

                    try
                    {
                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        // Key values are trimmed before binding. string_split does not trim list
                        // items, so a stored list "SP, RJ" holds " RJ" and a line from RJ does not
                        // match it. Only the "*" test uses RTRIM. string_split also needs database
                        // compatibility level 130 or later.
                        cmd.Parameters.Add(new SqlParameter("@Fato", regra.Fato.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Imposto", regra.Imposto.TipoImposto.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Agente", regra.Agente.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@TipoNota", regra.TipoNota.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@CodTributacao", regra.CodTributacao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@NCM", regra.CodNCM.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@OrigemFiscal", regra.OrigemFiscal.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@CFOP", regra.CodCFOP.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@CCT", regra.CodCCT.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Destinacao", regra.Destinacao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Filial", regra.CodFilial.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@EstadoOrigem", regra.EstadoOrigem.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@EstadoDestino", regra.EstadoDestino.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Operacao", regra.Operacao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Categoria", regra.Categoria.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Produto", regra.CodProduto.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Natureza", regra.Natureza.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Cest", regra.Cest.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@TipoContribuinte", regra.TipoContribuinte.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@CSTPisCofins", regra.CSTPISCOFINS.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@DentroFora", regra.FlagDentroFora.Trim()));
                        if (regra.Fato != "STF" && regra.Fato != "ETF")
                        {
                            cmd.Parameters.Add(new SqlParameter("@GrImpAgente", regra.CodGrupoImposto.Trim()));
                            cmd.Parameters.Add(new SqlParameter("@PerfilAgente", regra.PerfilAgente.Trim()));
                        }

                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // With "top 1" this body runs at most once per type, so at most one
                            // tax per type reaches the list.
                            while (dr.Read())
                            {
                                r = true;
                                // regra.Codigo ends up as the code of the last rule found across
                                // all tax types.
                                regra.Codigo = dr["Codigo"].ToString();
                                // Both the tax and regra take the rule code. This ties the
                                // calculated tax back to the rule that produced it.
                                imposto.CodRegra = dr["Codigo"].ToString();
                                imposto.CodImposto = dr["TipoImposto"].ToString();
                                imposto.CodRegraFiscal = dr["RegraFiscal"].ToString();
                                // Numeric columns go through ToString and decimal.Parse, which use
                                // the current culture. A NULL rate reads as empty text and fails
                                // to parse.
                                imposto.Aliquota = decimal.Parse(dr["Aliquota"].ToString());
                                // "P" here makes the loop below fetch the rate from
                                // ProdutosAliquotas. Any other value leaves the rule's own figures
                                // in place.
                                imposto.FlagAliquotas = dr["FlagAliquotas"].ToString();
                                imposto.PercReducao = decimal.Parse(dr["PercRedBase"].ToString());
                                imposto.MVA = decimal.Parse(dr["PercAgregado"].ToString());
                                // The tax's CST replaces the "))" marker. A blank CST stays blank
                                // here, and BuscarAliquota can fill it from the rate table.
                                imposto.CodCST = dr["CST"].ToString();
                                imposto.DestacaNF = dr["DestacaNF"].ToString();
                                imposto.DestacaNFNome = dr["DestacaNFNome"].ToString();
                                imposto.FlagSomaNota = dr["FlagSomaNota"].ToString();
                                imposto.FlagSomaNotaNome = dr["FlagSomaNotaNome"].ToString();
                                imposto.FlagCredDeb = dr["FlagCredDeb"].ToString();
                                imposto.FlagCredDebNome = dr["FlagCredDebNome"].ToString();
                                imposto.FlagSomaICMS = dr["FlagSomaICMS"].ToString();
                                imposto.FlagSomaICMR = dr["FlagSomaICMR"].ToString();
                                imposto.FlagSomaIPI = dr["FlagSomaIPI"].ToString();
                                imposto.FlagSomaISS = dr["FlagSomaISS"].ToString();
                                imposto.FlagSomaRed = dr["FlagSomaRed"].ToString();
                                imposto.FlagSomaRedNome = dr["FlagSomaRedNome"].ToString();
                                imposto.PercAproveitamento = decimal.Parse(dr["PercAproveitamento"].ToString());
                                imposto.ModalidadeBC = dr["ModalidadeBC"].ToString();
                                imposto.FlagDifal = dr["FlagDifal"].ToString();
                                imposto.FlagFCP = dr["FlagFCP"].ToString();
                                imposto.CodEnquadramentoIPI = dr["CodEnquadramentoIPI"].ToString();
                                imposto.MotivoDesoneracao = dr["MotivoDesoneraICMS"].ToString();
                                imposto.FlagSomaDescBaseST = dr["FlagSomaDescBaseST"].ToString();
                                imposto.FlagAliquotas = dr["FlagAliquotas"].ToString();
                                // The object is added once. Later changes by BuscarAliquota or
                                // Calcular alter this entry in place.
                                regra.Impostos.Add(imposto);
                            }
                            dr.Dispose();
                        }

                        // This loop runs over every tax gathered so far, not only the one just
                        // added. A "P" tax found by an earlier type is looked up again on each
                        // later pass.
                        foreach (MVImposto im in regra.Impostos)
                        {
                            // For example, if IPI is "P" and matches on the first pass and ICMS
                            // matches on the second, the second pass looks up IPI again together
                            // with ICMS. The last lookup wins.
                            if (im.FlagAliquotas == "P")
                            {
                                // The command is reused. BuscarAliquota replaces its text and
                                // parameters, which works only because the reader above has
                                // already been closed.
                                BuscarAliquota(regra, im, cmd);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The stack trace is appended to the message text, so it survives even
                        // though the inner exception itself is dropped.
                        throw new Exception("RegraImpostoDAL - Falha na integração de imposto - regras. \n" + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }

            // This is true if any tax type matched at least one rule.
            return r;
        }

        /// <summary>
        /// This is the single-type form of Regrar. It returns the first matching tax, or null when
        /// no rule matches. A found tax returns before the rate lookup in the loop below.
        /// </summary>
        public static MVImposto RegrarImposto(RegraImposto regra, string tipoImposto)
        {
            // The "))" marker is discarded when null is returned, so callers never see it.
            MVImposto imposto = new MVImposto();
            imposto.CodCST = "))";
            // The type passed in is written into regra.Imposto, so regra keeps it after the call.
            regra.Imposto.TipoImposto = tipoImposto;

            string sql = "select top 1 " +
                         "   RegrasImpostos.Codigo, " +
                         "   RegrasImpostos.Imposto, " +
                         "   Impostos.RegraFiscal, " +
                         "   Impostos.TipoImposto, " +
                         "   Impostos.Aliquota, " +
                         "   Impostos.FlagAliquotas,\r\n" +
                         "   Impostos.PercRedBase, " +
                         "   Impostos.PercAgregado, " +
                         "   Impostos.CST,    " +
                         "   DestacaNF,    " +
                         "   case    " +
                         "      when DestacaNF = 'N' then 'Não'    " +
                         "      when DestacaNF = 'S' then 'Sim'    " +
                         "   else DestacaNF    " +
                         "   end as DestacaNFNome,  " +
                         "   Impostos.FlagSomaNota, " +
                         "    case\r\n" +
                         "      when Impostos.FlagSomaNota = 'N' then 'Neutro' " +
                         "      when Impostos.FlagSomaNota = '+' then 'Soma na Nota' " +
                         "      when Impostos.FlagSomaNota = '-' then 'Subtrai da Nota' " +
                         "      when Impostos.FlagSomaNota = '&' then 'Soma no Item' " +
                         "      when Impostos.FlagSomaNota = '#' then 'Subtrai do Item' " +
                         "      else Impostos.FlagSomaNota \r\n    end as FlagSomaNotaNome, " +
                         "   Impostos.FlagCredDeb, " +
                         "   case " +
                         "      when Impostos.FlagCredDeb = 'N' then 'Neutro' " +
                         "      when Impostos.FlagCredDeb = 'C' then 'Crédito' " +
                         "      when Impostos.FlagCredDeb = 'D' then 'Débito' " +
                         "      else Impostos.FlagCredDeb \r\n   end as FlagCredDebNome, " +
                         "   Impostos.FlagSomaICMS, " +
                         "   Impostos.FlagSomaICMR, " +
                         "   Impostos.FlagSomaIPI, " +
                         "   Impostos.FlagSomaISS, " +
                         "   Impostos.FlagSomaRed, " +
                         "    case\r\n      when Impostos.FlagSomaRed = 'N' then 'Neutro' " +
                         "      when Impostos.FlagSomaRed = '+' then 'Soma' " +
                         "      when Impostos.FlagSomaRed = '-' then 'Subtrai' " +
                         "      else Impostos.FlagSomaRed \r\n    end as FlagSomaRedNome, " +
                         "   Impostos.PercAproveitamento, " +
                         "   Impostos.ModalidadeBC, " +
                         "   Impostos.FlagDifal, " +
                         "   Impostos.FlagFCP, " +
                         "   Impostos.CodEnquadramentoIPI, " +
                         "   Impostos.MotivoDesoneraICMS, " +
                         "   Impostos.FlagSomaDescBaseST,\r\n   Impostos.FlagAliquotas\r\n" +
                         " from RegrasImpostos, Impostos \r\n" +
                         "where " +
                         "         (@Fato in (select value from string_split(FatoLista, ','))                   or (RTRIM(FatoLista) = '*')) " +
                         "     and (@Agente in (select value from string_split(AgenteLista, ','))               or (RTRIM(AgenteLista) = '*')) " +
                         "     and (@TipoNota in (select value from string_split(TipoNotaLista, ','))           or (RTRIM(TipoNotaLista) = '*')) " +
                         "     and (@CodTributacao in (select value from string_split(CodTributacaoLista, ',')) or (RTRIM(CodTributacaoLista) = '*')) " +
                         "     and (@NCM in (select value from string_split(NCMLista, ','))                     or (RTRIM(NCMLista) = '*')) " +
                         "     and (@CFOP in (select value from string_split(CFOPLista, ','))                   or (RTRIM(CFOPLista) = '*')) " +
                         "     and (@CCT in (select value from string_split(CCTLista, ','))                     or (RTRIM(CCTLista) = '*')) " +
                         "     and (@OrigemFiscal in (select value from string_split(OrigemFiscalLista, ','))   or (RTRIM(OrigemFiscalLista) = '*')) " +
                         "     and (@Destinacao in (select value from string_split(DestinacaoLista, ','))       or (RTRIM(DestinacaoLista) = '*')) " +
                         "     and (@Filial in (select value from string_split(FilialLista, ','))               or (RTRIM(FilialLista) = '*')) " +
                         "     and (@EstadoOrigem in (select value from string_split(EstadoOrigemLista, ','))   or (RTRIM(EstadoOrigemLista) = '*')) " +
                         "     and (@EstadoDestino in (select value from string_split(EstadoDestinoLista, ',')) or (RTRIM(EstadoDestinoLista) = '*')) " +
                         "     and (@Operacao in (select value from string_split(OperacaoLista, ','))           or (RTRIM(OperacaoLista) = '*')) " +
                         "     and (@Categoria in (select value from string_split(CategoriaLista, ','))         or (RTRIM(CategoriaLista) = '*')) " +
                         "     and (@Produto in (select value from string_split(ProdutoLista, ','))             or (RTRIM(ProdutoLista) = '*')) " +
                         "     and (@Natureza in (select value from string_split(NaturezaLista, ','))           or (RTRIM(NaturezaLista) = '*')) " +
                         "     and (@Cest in (select value from string_split(CestLista, ','))                   or (RTRIM(CestLista) = '*')) " +
                         "     and (@TipoContribuinte in (select value from string_split(TipoContribuinteLista, ',')) or (RTRIM(TipoContribuinteLista) = '*')) " +
                         "     and (@CSTPISCOFINS in (select value from string_split(CSTPISCOFINSLista, ','))   or (RTRIM(CSTPISCOFINSLista) = '*')) " +
                         "     and (@DentroFora in (select value from string_split(FlagDentroForaLista, ','))   or (RTRIM(FlagDentroForaLista) = '*')) " +
                         "     and Impostos.Codigo = RegrasImpostos.Imposto ";
            // This is the same STF/ETF exception as in Regrar. Both the filter text and its two
            // parameters depend on this exact, case-sensitive comparison.
            if (regra.Fato != "STF" && regra.Fato != "ETF")
            {
                sql += " and(@GrImpAgente in (select value from string_split(GrImpAgenteLista, ','))     or(RTRIM(GrImpAgenteLista) = '*')) ";
                sql += " and(@PerfilAgente in (select value from string_split(PerfilAgenteLista, ','))   or(RTRIM(PerfilAgenteLista) = '*')) ";
            }
            sql += " and Impostos.TipoImposto = @Imposto ";
            sql += " order by RegrasImpostos.Ordem, RegrasImpostos.Codigo ";

            // There is one connection per call. It is disposed on every exit, including the early
            // return from inside the reader loop.
            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                SqlCommand cmd = c.CreateCommand();
                cmd.Connection = c;

                try
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Fato", regra.Fato.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Imposto", regra.Imposto.TipoImposto.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Agente", regra.Agente.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@TipoNota", regra.TipoNota.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@CodTributacao", regra.CodTributacao.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@NCM", regra.CodNCM.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@OrigemFiscal", regra.OrigemFiscal.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@CFOP", regra.CodCFOP.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@CCT", regra.CodCCT.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Destinacao", regra.Destinacao.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Filial", regra.CodFilial.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@EstadoOrigem", regra.EstadoOrigem.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@EstadoDestino", regra.EstadoDestino.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Operacao", regra.Operacao.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Categoria", regra.Categoria.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Produto", regra.CodProduto.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Natureza", regra.Natureza.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Cest", regra.Cest.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@TipoContribuinte", regra.TipoContribuinte.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@CSTPisCofins", regra.CSTPISCOFINS.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@DentroFora", regra.FlagDentroFora.Trim()));
                    if (regra.Fato != "STF" && regra.Fato != "ETF")
                    {
                        cmd.Parameters.Add(new SqlParameter("@GrImpAgente", regra.CodGrupoImposto.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@PerfilAgente", regra.PerfilAgente.Trim()));
                    }

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // regra.Codigo takes the winning rule's code, so after a successful
                            // call it names the rule for this type.
                            regra.Codigo = dr["Codigo"].ToString();
                            imposto.CodRegra = dr["Codigo"].ToString();
                            imposto.CodImposto = dr["TipoImposto"].ToString();
                            imposto.CodRegraFiscal = dr["RegraFiscal"].ToString();
                            imposto.Aliquota = decimal.Parse(dr["Aliquota"].ToString());
                            imposto.FlagAliquotas = dr["FlagAliquotas"].ToString();
                            imposto.PercReducao = decimal.Parse(dr["PercRedBase"].ToString());
                            imposto.MVA = decimal.Parse(dr["PercAgregado"].ToString());
                            imposto.CodCST = dr["CST"].ToString();
                            imposto.DestacaNF = dr["DestacaNF"].ToString();
                            imposto.DestacaNFNome = dr["DestacaNFNome"].ToString();
                            imposto.FlagSomaNota = dr["FlagSomaNota"].ToString();
                            imposto.FlagSomaNotaNome = dr["FlagSomaNotaNome"].ToString();
                            imposto.FlagCredDeb = dr["FlagCredDeb"].ToString();
                            imposto.FlagCredDebNome = dr["FlagCredDebNome"].ToString();
                            imposto.FlagSomaICMS = dr["FlagSomaICMS"].ToString();
                            imposto.FlagSomaICMR = dr["FlagSomaICMR"].ToString();
                            imposto.FlagSomaIPI = dr["FlagSomaIPI"].ToString();
                            imposto.FlagSomaISS = dr["FlagSomaISS"].ToString();
                            imposto.FlagSomaRed = dr["FlagSomaRed"].ToString();
                            imposto.FlagSomaRedNome = dr["FlagSomaRedNome"].ToString();
                            imposto.PercAproveitamento = decimal.Parse(dr["PercAproveitamento"].ToString());
                            imposto.ModalidadeBC = dr["ModalidadeBC"].ToString();
                            imposto.FlagDifal = dr["FlagDifal"].ToString();
                            imposto.FlagFCP = dr["FlagFCP"].ToString();
                            imposto.CodEnquadramentoIPI = dr["CodEnquadramentoIPI"].ToString();
                            imposto.MotivoDesoneracao = dr["MotivoDesoneraICMS"].ToString();
                            imposto.FlagSomaDescBaseST = dr["FlagSomaDescBaseST"].ToString();
                            imposto.FlagAliquotas = dr["FlagAliquotas"].ToString();

                            // The return leaves before FlagAliquotas "P" gets its rate lookup. The
                            // caller gets the rate from Impostos as it stands.
                            return imposto;
                        }
                        dr.Dispose();
                    }

                    // This loop is reached only when no row matched. It looks up rates for the
                    // taxes already present on regra.Impostos.
                    foreach (MVImposto im in regra.Impostos)
                    {
                        if (im.FlagAliquotas == "P")
                        {
                            BuscarAliquota(regra, im, cmd);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RegraImpostoDAL - Falha na integração de imposto - regra. \n" + ex.Message + "\n" + ex.StackTrace);
                }
            }

            // null means no rule matched this type. regra.Impostos gains no entry from this call.
            return null;
        }
        
        /// <summary>
        /// Overwrites the rate fields of the tax with the first ProductsAliquotas row, lowest Id
        /// first, that is valid on regra.Data and matches NCM, CEST, product, municipality and
        /// states. It reuses the caller's open command. If no row matches, the values from the rule
        /// stay.
        /// </summary>
        public static void BuscarAliquota(RegraImposto regra, MVImposto imposto, SqlCommand command)
        {
            // This overload runs on the caller's command. The caller's connection must be open,
            // and no reader may be open on it, since SqlClient allows only one active reader per
            // connection unless MARS is enabled.
            string sql = "";
            try
            {
                // The table is matched on tax type, date and six list columns. When several rows
                // qualify, the lowest Id wins, and rows are not ranked by how narrow their lists
                // are.
                sql = "select top 1 " +
                      "       Aliquota,\r\n" +
                      "       MVA,\r\n" +
                      "       PercReducaoBase,\r\n" +
                      "       AliquotaDestino,\r\n" +
                      "       PercReducaoDestino,\r\n" +
                      "       FormaCalculo,\r\n" +
                      "       ImpostoBase,\r\n" +
                      "       ModalidadeBC,\r\n" +
                      "       CST,\r\n" +
                      "       CSTEntrada,\r\n" +
                      "       CSTSaida,\r\n" +
                      "       Pauta,\r\n" +
                      "       VrMinimo,\r\n" +
                      "       VrMaximo,\r\n" +
                      "       IdTexto\r\n" +
                      "  from ProdutosAliquotas\r\n" +
                      " where @Imposto = ProdutosAliquotas.CodImposto\r\n" +
                      "   and @Data between ProdutosAliquotas.DataVigenciaInicial and ProdutosAliquotas.DataVigenciaFinal\r\n" +
                      "   and (@NCM in (select value from string_split(NCMsLista, ','))                            or (RTRIM(NCMsLista) = '*')) " +
                      "   and (@Cest in (select value from string_split(CestsLista, ','))                          or (RTRIM(CestsLista) = '*')) " +
                      "   and (@Produto in (select value from string_split(ProdutosLista, ','))                    or (RTRIM(ProdutosLista) = '*')) " +
                      "   and (@MunicipioOrigem in (select value from string_split(MunicipiosOrigemLista, ','))    or (RTRIM(MunicipiosOrigemLista) = '*')) " +
                      "   and (@EstadoOrigem in (select value from string_split(EstadosOrigemLista, ','))          or (RTRIM(EstadosOrigemLista) = '*')) " +
                      "   and (@EstadoDestino in (select value from string_split(EstadosDestinoLista, ','))        or (RTRIM(EstadosDestinoLista) = '*')) " +
                      "order by Id ";

                command.CommandText = sql;
                command.Parameters.Clear();
                // @Imposto takes CodImposto, which is the type Regrar read from
                // Impostos.TipoImposto. Rate rows are therefore keyed by tax type, not by tax
                // code.
                command.Parameters.Add(new SqlParameter("@Imposto", imposto.CodImposto));
                // BETWEEN includes both ends, so a row whose validity starts or ends on regra.Data
                // still applies.
                command.Parameters.Add(new SqlParameter("@Data", regra.Data));
                command.Parameters.Add(new SqlParameter("@NCM", regra.CodNCM.Trim()));
                command.Parameters.Add(new SqlParameter("@Cest", regra.Cest.Trim()));
                command.Parameters.Add(new SqlParameter("@Produto", regra.CodProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@MunicipioOrigem", regra.MunicipioOrigem.Trim()));
                command.Parameters.Add(new SqlParameter("@EstadoOrigem", regra.EstadoOrigem.Trim()));
                command.Parameters.Add(new SqlParameter("@EstadoDestino", regra.EstadoDestino.Trim()));
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // Every table field below overwrites what the rule set, including MVA and
                        // PercReducao. A matching row therefore replaces the rule's rate figures
                        // entirely.
                        imposto.Aliquota = decimal.Parse(dr["Aliquota"].ToString());
                        imposto.MVA = decimal.Parse(dr["MVA"].ToString());
                        imposto.PercReducao = decimal.Parse(dr["PercReducaoBase"].ToString());
                        imposto.AliquotaDestino = decimal.Parse(dr["AliquotaDestino"].ToString());
                        imposto.PercRedDestino = decimal.Parse(dr["PercReducaoDestino"].ToString());
                        imposto.FormaCalculo = dr["FormaCalculo"].ToString();
                        imposto.ImpostoBase = dr["ImpostoBase"].ToString();
                        imposto.ModalidadeBC = dr["ModalidadeBC"].ToString();
                        imposto.CodCSTEntrada = dr["CSTEntrada"].ToString();
                        // The indexer finds the CSTSaida column despite the different case,
                        // because GetOrdinal falls back to a case-insensitive match.
                        imposto.CodCSTSaida = dr["CSTSAIDA"].ToString();
                        imposto.Pauta = decimal.Parse(dr["Pauta"].ToString());
                        imposto.VrMinimo = decimal.Parse(dr["VrMinimo"].ToString());
                        imposto.VrMaximo = decimal.Parse(dr["VrMaximo"].ToString());
                        // The table's IdTexto replaces the tax's text code whenever a row matches.
                        imposto.CodTexto = dr["IdTexto"].ToString();
                        // A CST set by the rule is treated as mandatory. Only a blank one is taken
                        // from the rate table, and then it is marked as not mandatory.
                        imposto.FlagCSTMandatoria = true;
                        if (imposto.CodCST.Trim() == "") // caso venha em branco coloca o que veio do imposto...
                        {
                            imposto.CodCST = dr["CST"].ToString();
                            imposto.FlagCSTMandatoria = false;
                        }
                    }
                }

                // For interstate ICMS, the rate always comes from the destination state. This is
                // applied after the table lookup and overrides it, even when no table row matched.
                if (imposto.CodImposto == "ICMS")
                {
                    if (regra.EstadoOrigem != regra.EstadoDestino)
                    {
                        imposto.Aliquota = EstadoDAL.GetAliquota(regra.EstadoDestino);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RegraTributacaoDAL - Falha na integração de imposto - busca da alíquota. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Works out each tax in list order, keeping running totals (vrIPI, vrICMS ...) that later
        /// taxes add to or subtract from their base. A tax that appears before the one it depends
        /// on sees zero for it. Always returns true.
        /// </summary>
        public static bool Calcular(RegraImposto regra)
        {

            // The totals are locals that start at zero on each call. Each one holds only the
            // amount of the last tax of its type computed so far.
            decimal vrIPI;
            vrIPI = decimal.Zero;
            decimal vrICMS;
            vrICMS = decimal.Zero;
            decimal vrBICMS;
            vrBICMS = decimal.Zero;
            decimal vrICMR;
            vrICMR = decimal.Zero;
            decimal vrBICMR;
            vrBICMR = decimal.Zero;
            decimal vrISS;
            vrISS = decimal.Zero;
            decimal vrPIS;
            vrPIS = decimal.Zero;
            decimal vrCOFINS;
            vrCOFINS = decimal.Zero;
            decimal vrII;
            vrII = decimal.Zero;
            decimal vrFCP;
            vrFCP = decimal.Zero;
            decimal vrDIFAL;
            vrDIFAL = decimal.Zero;
            decimal vrSIMPLES;
            vrSIMPLES = decimal.Zero;
            decimal vrCBS;
            vrCBS = decimal.Zero;
            decimal vrIBS;
            vrIBS = decimal.Zero;
            decimal vrIS;
            vrIS = decimal.Zero;
            decimal vrIPIZF;
            vrIPIZF = decimal.Zero;
            // CSTICMS stays empty unless an ICMR entry is processed. In that case its CST is
            // copied onto the ICMS entry after the loop.
            string CSTICMS;
            CSTICMS = "";

            // The line value is first cut to 2 decimals. For example, 123.456 becomes 123.46 when
            // rounded and 123.45 when truncated. Every base below starts from this value.
            if (RegraNegocio.ArredondaImpostos == "S")
            {
                regra.Valor = decimal.Round(regra.Valor, 2);
            }
            else
            {
                // Truncation keeps the first 2 decimals without rounding. The same pattern, value
                // times 100 truncated and divided by 100, is used throughout.
                regra.Valor = decimal.Truncate(regra.Valor * 100) / 100;
            }

            foreach (MVImposto imposto in regra.Impostos)
            {
                // Item, CFOP and fiscal origin are copied onto each tax, so it carries its line
                // context once stored.
                imposto.Item = regra.Item;
                imposto.CodCFOP = regra.CodCFOP;
                imposto.OrigemFiscal = regra.OrigemFiscal;

                // vrAux holds the tax on the unreduced base and is reset for each entry.
                decimal vrAux;
                vrAux = decimal.Zero;
                // MVA applies only to ICMR. For every other tax it is forced to zero, so a
                // rate-table MVA on them is ignored.
                if (imposto.CodImposto.Trim() != "ICMR")
                {
                    imposto.MVA = decimal.Zero;
                }

                if (imposto.FlagAliquotas == "P")
                {
                    // Only CST 101 and 201 trigger a fresh rate lookup here. Other "P" taxes keep
                    // what Regrar loaded.
                    if (imposto.CodCST.Trim() == "101" || imposto.CodCST.Trim() == "201")  // procura nos impostos a alíquota
                    {
                        // This second lookup opens its own connection and runs after the MVA reset
                        // above. It overwrites rates, reduction, MVA and CodRegra again from
                        // ProdutosAliquotas.
                        RegraImpostoDAL.BuscarAliquota(regra, imposto);
                    }
                }

                // An entry whose trimmed code matches none of the cases below passes through with
                // no base or amount set here. Later checks for "ICMS" compare CodImposto
                // untrimmed.
                switch (imposto.CodImposto.Trim())
                {
                    case "IPI":
                        // The common pattern runs in this order. First, the full tax is worked out
                        // on the unreduced base. Next, the reduction is taken off the base. Then
                        // the tax is worked out on the reduced base. VrRedImposto is the
                        // difference. Example: base 1000, rate 10, reduction 20. Full tax is 100,
                        // reduction is 200, base becomes 800, tax is 80 and VrRedImposto is 20.
                        imposto.VrBase = regra.Valor;
                        // With IPIDesconto set to "S", the discount is added back, so IPI is
                        // charged on the gross value.
                        if (RegraNegocio.IPIDesconto == "S")
                        {
                            imposto.VrBase += regra.Desconto;
                        }
                        // With rounding, each product is divided by 100 first and then rounded to
                        // 2 decimals. For example, base 1234.56 at rate 7 gives 86.4192, which
                        // becomes 86.42, while the truncation branch gives 86.41.
                        if (RegraNegocio.ArredondaImpostos == "S")
                        { 
                            vrAux = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedBase = decimal.Round(imposto.VrBase * imposto.PercReducao / 100, 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            // VrRedImposto is the tax given up through the reduction. The extra
                            // truncation keeps it at 2 decimals.
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            // In truncation mode the percentage is applied before dividing by 100,
                            // so only whole cents are kept. For example, 1234.56 × 7 = 8641.92,
                            // which truncates to 8641 and gives 86.41.
                            vrAux = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = decimal.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        // vrIPI only affects taxes later in the list. ICMS, ICMR, ISS, PIS,
                        // COFINS, II, FCP, DIFAL and SIMPLES can add it or subtract it.
                        vrIPI = imposto.Valor;
                        break;
                    case "ICMS":
                        // ICMS starts from the line value after the expense spread, not from the
                        // IPI base, so the IPIDesconto add-back does not carry over.
                        imposto.VrBase = regra.Valor;
                        // "S" and "+" both add IPI to the ICMS base. In the later taxes only "+"
                        // does.
                        if (imposto.FlagSomaIPI == "S" || imposto.FlagSomaIPI == "+")
                            imposto.VrBase += vrIPI;
                        // For example, a value of 1000 with IPI 100 added, rate 18 and no
                        // reduction gives a base of 1100 and ICMS of 198.
                        if (RegraNegocio.ArredondaImpostos == "S")
                        { 
                            vrAux = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedBase = decimal.Round(imposto.VrBase * imposto.PercReducao / 100, 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            vrAux = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = decimal.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        // vrICMS feeds ICMR's own-ICMS deduction, the "+" and "-" flags of later
                        // taxes, and DIFAL. II can replace it later.
                        vrICMS = imposto.Valor;
                        // This keeps the reduced ICMS base for FCP, which uses it instead of the
                        // line value.
                        vrBICMS = imposto.VrBase;
                        break;
                    case "ICMR":
                        // ICMR starts from the line value plus whatever IPI and ICMS its "+" flags
                        // add. Here only "+" counts, not "S".
                        imposto.VrBase = regra.Valor;
                        // A rule or table MVA of 0 falls back to the product's MVA.
                        if (imposto.MVA == 0)
                            imposto.MVA = regra.MVA;
                        if (imposto.FlagSomaIPI == "+")
                            imposto.VrBase += vrIPI;
                        if (imposto.FlagSomaICMS == "+")
                            imposto.VrBase += vrICMS;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            // The added value is applied before the rate and the reduction.
                            // Example: base 1000, MVA 40 gives 400 added and a base of 1400. At
                            // rate 18 that is 252. Line 1338 then takes off own ICMS of 180,
                            // leaving 72.
                            imposto.VrAgregado = decimal.Round(imposto.VrBase * imposto.MVA / 100, 2);
                            imposto.VrBase += imposto.VrAgregado;
                            vrAux = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedBase = decimal.Round(imposto.VrBase * imposto.PercReducao / 100, 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            // In truncation mode, base 999.99 with MVA 35 gives 34999.65. That
                            // truncates to 34999, so 349.99 is added.
                            imposto.VrAgregado = decimal.Truncate(imposto.VrBase * imposto.MVA) / 100;
                            imposto.VrBase += imposto.VrAgregado;
                            vrAux = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = decimal.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        // Own ICMS is subtracted only when there is an added value. The result
                        // never goes below zero.
                        if (imposto.MVA > 0)
                            imposto.Valor -= vrICMS;
                        // For example, base 100 with MVA 10 gives 110, and at rate 12 the tax is
                        // 13.20. If own ICMS were 18, the difference would be negative, and the
                        // result is set to 0.
                        if (imposto.Valor < 0)
                            imposto.Valor = 0;

                        // The rounding here goes to whole units before the division. For example,
                        // a reduced base of 1400.55 at reduction 10 gives 14005.5, which rounds to
                        // 14006 under the default to-even rule, so VrRedImposto is 140.06.
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            // VrRedImposto is overwritten here with the reduced base times the
                            // reduction rate over 100. This replaces the difference worked out
                            // above.
                            imposto.VrRedImposto = decimal.Round(imposto.VrBase * imposto.PercReducao) / 100;
                        }
                        else
                        {
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                        }

                        // fica salvo para o ICMS
                        vrICMR = imposto.Valor;
                        vrBICMR = imposto.VrBase;
                        // This CST is copied onto the ICMS entry after the loop.
                        CSTICMS = imposto.CodCST;
                        break;
                    case "ISS":
                        // ISS has only "+" flags, so IPI, ICMS or ICMR can raise its base but
                        // never lower it.
                        imposto.VrBase = regra.Valor;
                        if (imposto.FlagSomaIPI == "+")
                            imposto.VrBase += vrIPI;
                        if (imposto.FlagSomaICMS == "+")
                            imposto.VrBase += vrICMS;
                        if (imposto.FlagSomaICMR == "+")
                            imposto.VrBase += vrICMR;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            vrAux = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedBase = decimal.Round(imposto.VrBase * imposto.PercReducao / 100, 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            vrAux = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = decimal.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        vrISS = imposto.Valor;
                        break;
                    case "PIS":
                        // PIS and COFINS follow identical base rules. A change in one case must be
                        // copied to the other to keep them aligned.
                        imposto.VrBase = regra.Valor;
                        // With PISCOFINSDesconto set to "S", the discount is added back into the
                        // base.
                        if (RegraNegocio.PISCOFINSDesconto == "S")
                        {
                            imposto.VrBase += regra.Desconto;
                        }
                        if (imposto.FlagSomaIPI == "+")
                            imposto.VrBase += vrIPI;
                        if (imposto.FlagSomaICMS == "+")
                            imposto.VrBase += vrICMS;
                        if (imposto.FlagSomaICMR == "+")
                            imposto.VrBase += vrICMR;
                        // "-" flags take the given tax out of the PIS base. Each flag holds one
                        // value, so a tax is either added or subtracted, never both.
                        if (imposto.FlagSomaIPI == "-")
                            imposto.VrBase -= vrIPI;
                        if (imposto.FlagSomaICMS == "-")
                            imposto.VrBase -= vrICMS;
                        if (imposto.FlagSomaICMR == "-")
                            imposto.VrBase -= vrICMR;
                        // For example, a value of 1000 with ICMS 180 subtracted and rate 1.65
                        // gives a base of 820 and PIS of 13.53.
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            vrAux = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedBase = decimal.Round(imposto.VrBase * imposto.PercReducao / 100, 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            vrAux = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = decimal.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        // vrPIS is read only by II, which adds it to the ICMS base. PIS must come
                        // before II in the list to count.
                        vrPIS = imposto.Valor;
                        break;
                    case "COFINS":
                        imposto.VrBase = regra.Valor;
                        if (RegraNegocio.PISCOFINSDesconto == "S")
                        {
                            imposto.VrBase += regra.Desconto;
                        }
                        if (imposto.FlagSomaIPI == "+")
                            imposto.VrBase += vrIPI;
                        if (imposto.FlagSomaICMS == "+")
                            imposto.VrBase += vrICMS;
                        if (imposto.FlagSomaICMR == "+")
                            imposto.VrBase += vrICMR;
                        if (imposto.FlagSomaIPI == "-")
                            imposto.VrBase -= vrIPI;
                        if (imposto.FlagSomaICMS == "-")
                            imposto.VrBase -= vrICMS;
                        if (imposto.FlagSomaICMR == "-")
                            imposto.VrBase -= vrICMR;
                        // With the same base of 820, a rate of 7.6 gives COFINS of 62.32.
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            vrAux = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedBase = decimal.Round(imposto.VrBase * imposto.PercReducao / 100, 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            vrAux = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = decimal.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        vrCOFINS = imposto.Valor;
                        break;
                    case "II":
                        // II uses the same add and subtract flags as PIS and COFINS, but it has no
                        // discount add-back.
                        imposto.VrBase = regra.Valor;
                        if (imposto.FlagSomaIPI == "+")
                            imposto.VrBase += vrIPI;
                        if (imposto.FlagSomaICMS == "+")
                            imposto.VrBase += vrICMS;
                        if (imposto.FlagSomaICMR == "+")
                            imposto.VrBase += vrICMR;
                        if (imposto.FlagSomaIPI == "-")
                            imposto.VrBase -= vrIPI;
                        if (imposto.FlagSomaICMS == "-")
                            imposto.VrBase -= vrICMS;
                        if (imposto.FlagSomaICMR == "-")
                            imposto.VrBase -= vrICMR;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            vrAux = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedBase = decimal.Round(imposto.VrBase * imposto.PercReducao / 100, 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            vrAux = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = decimal.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        vrII = imposto.Valor;
                        // Agrega IPI, PIS e COFINS na base do ICMS
                        foreach (MVImposto agrega in regra.Impostos)
                        {
                            // Every ICMS entry in the list is recalculated, whether it sits before
                            // or after II. The comparison is untrimmed.
                            if (agrega.CodImposto == "ICMS")
                            {
                                // Adding VrRedBase back undoes the earlier reduction before the
                                // taxes are added. For example, a reduced base of 800 with 200
                                // reduced, IPI 100, PIS 16.50 and COFINS 76 gives 1192.50. The
                                // reduction is then taken again from that new total.
                                agrega.VrBase += agrega.VrRedBase + vrIPI + vrPIS + vrCOFINS;
                                if (RegraNegocio.ArredondaImpostos == "S")
                                {
                                    vrAux = decimal.Round(agrega.VrBase * agrega.Aliquota / 100, 2);
                                    agrega.VrRedBase = decimal.Round(agrega.VrBase * agrega.PercReducao / 100, 2);
                                    agrega.VrBase -= agrega.VrRedBase;
                                    agrega.Valor = decimal.Round(agrega.VrBase * agrega.Aliquota / 100, 2);
                                    agrega.VrRedImposto = vrAux - agrega.Valor;
                                    agrega.VrRedImposto = decimal.Truncate(agrega.VrRedImposto * 100) / 100;
                                }
                                else
                                {
                                    vrAux = decimal.Truncate(agrega.VrBase * agrega.Aliquota) / 100;
                                    agrega.VrRedBase = decimal.Truncate(agrega.VrBase * agrega.PercReducao) / 100;
                                    agrega.VrBase -= agrega.VrRedBase;
                                    agrega.Valor = decimal.Truncate(agrega.VrBase * agrega.Aliquota) / 100;
                                    agrega.VrRedImposto = vrAux - agrega.Valor;
                                    agrega.VrRedImposto = decimal.Truncate(agrega.VrRedImposto * 100) / 100;
                                }
                                // The running ICMS totals are replaced, so FCP, DIFAL and later
                                // "+" or "-" flags use the recalculated ICMS.
                                vrICMS = agrega.Valor;
                                vrBICMS = agrega.VrBase;
                            }
                        }
                        break;
                    case "FCP":
                        // FCP starts from the reduced ICMS base. It is zero if ICMS has not been
                        // worked out before FCP.
                        imposto.VrBase = vrBICMS;     // Base do ICMS
                        // FlagFCP "S" adds IPI on top of the ICMS base. Any other value leaves IPI
                        // out.
                        if (imposto.FlagFCP == "S")
                            imposto.VrBase += vrIPI;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            vrAux = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedBase = decimal.Round(imposto.VrBase * imposto.PercReducao / 100, 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            vrAux = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = decimal.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        vrFCP = imposto.Valor;
                        break;
                    case "DIFAL":
                        // DIFAL starts from the line value, not the ICMS base, and only IPI can be
                        // added to it.
                        imposto.VrBase = regra.Valor;
                        if (imposto.FlagSomaIPI == "S" || imposto.FlagSomaIPI == "+")
                            imposto.VrBase += vrIPI;
                        // The reduction is applied to the base directly, and VrRedBase and
                        // VrRedImposto are not set.
                        if (RegraNegocio.ArredondaImpostos == "S")
                            imposto.VrBase = decimal.Round(imposto.VrBase - imposto.VrBase *
                                                            imposto.PercReducao / 100, 2);
                        else
                            imposto.VrBase = decimal.Truncate((imposto.VrBase - imposto.VrBase *
                                                                imposto.PercReducao / 100) * 100) / 100;
                        // acm is the divisor for the "D" method, and only that branch uses it.
                        decimal acm;
                        acm = 0;
                        if (imposto.FlagDifal == "D")
                        {
                            // "D" grosses the base up by the rate. Example: base 1000, own ICMS
                            // 120, rate 18. The divisor is 0.82, the base becomes 880 / 0.82 =
                            // 1073.17, and the tax is 193.17 − 120 = 73.17. A rate of 100 would
                            // make the divisor 0, so it is set to 1.
                            acm = 1 - imposto.Aliquota / 100;
                            if (acm == 0)
                                acm = 1;
                            if (RegraNegocio.ArredondaImpostos == "S")
                            {
                                imposto.VrBase = decimal.Round((imposto.VrBase - vrICMS) / acm, 2);
                                imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100 -
                                                              vrICMS, 2);
                            }
                            else
                            {
                                imposto.VrBase = decimal.Truncate((imposto.VrBase - vrICMS) / acm * 100) / 100;
                                imposto.Valor = decimal.Truncate((imposto.VrBase * imposto.Aliquota / 100 -
                                                                  vrICMS) * 100) / 100;
                            }
                        }
                        // "F" applies the rate to the reduced base and takes off own ICMS. Any
                        // other FlagDifal leaves Valor as it was.
                        if (imposto.FlagDifal == "F")
                        {
                            // For example, with "F", base 1000 at rate 18 gives 180. Minus own
                            // ICMS of 120, DIFAL is 60.
                            if (RegraNegocio.ArredondaImpostos == "S")
                            {
                                imposto.Valor = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                                imposto.Valor = decimal.Round(imposto.Valor - vrICMS, 2);
                            }
                            else
                            {
                                imposto.Valor = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                                imposto.Valor = decimal.Truncate((imposto.Valor - vrICMS) * 100) / 100;
                            }
                        }
                        // A negative DIFAL is clamped to zero.
                        if (imposto.Valor < 0)
                            imposto.Valor = 0;
                        vrDIFAL = imposto.Valor;
                        break;
                    case "SIMPLES":
                        // The SIMPLES rate always comes from the branch and replaces any rule or
                        // table rate.
                        imposto.Aliquota = FilialDAL.GetAliquotaSimples(regra.CodFilial);
                        // SIMPLES may add IPI through "S" or "+", as ICMS does. With a branch rate
                        // of 4.5 and a base of 1000, the tax is 45.
                        imposto.VrBase = regra.Valor;
                        if (imposto.FlagSomaIPI == "S" || imposto.FlagSomaIPI == "+")
                            imposto.VrBase += vrIPI;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            vrAux = decimal.Round(imposto.VrBase * imposto.Aliquota / 100, 2);
                            imposto.VrRedBase = decimal.Round(imposto.VrBase *
                                                              imposto.PercReducao / 100, 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Round(imposto.VrBase *
                                                          imposto.Aliquota / 100, 2);
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            vrAux = decimal.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = decimal.Truncate(imposto.VrBase *
                                                                 imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = decimal.Truncate(imposto.VrBase *
                                                             imposto.Aliquota) / 100;
                            imposto.VrRedImposto = vrAux - imposto.Valor;
                            imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        vrSIMPLES = imposto.Valor;
                        break;
                    case "CBS":
                        // CBS starts from the line value with no IPI, ICMS or discount added.
                        imposto.VrBase = regra.Valor;

                        // For CBS, IBS, IS and IPIZF the reduction comes off the rate as a percentage,
                        // not off the base. For example, a rate of 8.8 with a reduction of 60
                        // becomes 3.52. The stored Aliquota is changed.
                        imposto.Aliquota = imposto.Aliquota - (imposto.Aliquota * (imposto.PercReducao / 100));

                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            // For example, base 1000 at a reduced rate of 3.52 gives 35.20.
                            imposto.Valor = decimal.Round(imposto.VrBase *
                                                          imposto.Aliquota / 100, 2);
                        }
                        else
                        {
                            imposto.Valor = decimal.Truncate(imposto.VrBase *
                                                             imposto.Aliquota) / 100;
                        }

                        // vrAux is never set for CBS, so it is still zero here and VrRedImposto
                        // comes out as minus the tax.
                        imposto.VrRedImposto = vrAux - imposto.Valor;
                        imposto.VrRedImposto = decimal.Truncate(imposto.VrRedImposto * 100) / 100;

                        vrCBS = imposto.Valor;
                        break;
                    case "IBS":
                        // IBS uses the same rate-reduction method as CBS, but it leaves
                        // VrRedImposto and VrRedBase as they were.
                        imposto.VrBase = regra.Valor;

                        // The stored rate is changed, so running Calcular twice on the same list
                        // reduces it twice. A rate of 8.8 at reduction 60 becomes 3.52 and then
                        // 1.408. Calcular must therefore run once on a freshly built list.
                        imposto.Aliquota = imposto.Aliquota - (imposto.Aliquota * (imposto.PercReducao / 100));

                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            imposto.Valor = decimal.Round(imposto.VrBase *
                                                          imposto.Aliquota / 100, 2);
                        }
                        else
                        {
                            imposto.Valor = decimal.Truncate(imposto.VrBase *
                                                             imposto.Aliquota) / 100;
                        }

                        vrIBS = imposto.Valor;
                        break;
                    case "IS":
                        // IS follows the IBS pattern exactly.
                        imposto.VrBase = regra.Valor;

                        imposto.Aliquota = imposto.Aliquota - (imposto.Aliquota * (imposto.PercReducao / 100));

                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            imposto.Valor = decimal.Round(imposto.VrBase *
                                                          imposto.Aliquota / 100, 2);
                        }
                        else
                        {
                            imposto.Valor = decimal.Truncate(imposto.VrBase *
                                                             imposto.Aliquota) / 100;
                        }

                        vrIS = imposto.Valor;
                        break;
                    case "IPIZF":
                        // IPIZF follows the IBS pattern exactly and plays no part in the IPI
                        // running total.
                        imposto.VrBase = regra.Valor;

                        imposto.Aliquota = imposto.Aliquota - (imposto.Aliquota * (imposto.PercReducao / 100));

                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            imposto.Valor = decimal.Round(imposto.VrBase *
                                                          imposto.Aliquota / 100, 2);
                        }
                        else
                        {
                            imposto.Valor = decimal.Truncate(imposto.VrBase *
                                                             imposto.Aliquota) / 100;
                        }

                        vrIPIZF = imposto.Valor;
                        break;
                }
            }

            // Grava o CST do ICMS nos campos do item da nota fiscal
            if (CSTICMS != "")
            {
                // Only the first two entries are checked for ICMS. An ICMS entry in a later
                // position keeps its own CST.
                if (regra.Impostos[0].CodImposto == "ICMS")
                    regra.Impostos[0].CodCST = CSTICMS;
                else if (regra.Impostos.Count > 1 && regra.Impostos[1].CodImposto == "ICMS")
                    regra.Impostos[1].CodCST = CSTICMS;
            }
            // True is returned whether or not any tax was computed. The ICMS CST copy above only
            // runs after an ICMR entry was processed, so the list has at least one entry and index
            // 0 exists.
            return true;
        }

        /// <summary>
        /// Same lookup as the overload above, but it opens its own connection. It also stamps
        /// CodRegra from regra.Codigo.
        /// </summary>
        public static void BuscarAliquota(RegraImposto regra, MVImposto imposto)
        {

            // Calcular uses this overload. It takes no command, and it opens and disposes its own
            // connection.
            string sql = "";
            try
            {
                sql = "select top 1 " +
                      "       Aliquota,\r\n" +
                      "       MVA,\r\n" +
                      "       PercReducaoBase,\r\n" +
                      "       AliquotaDestino,\r\n" +
                      "       PercReducaoDestino,\r\n" +
                      "       FormaCalculo,\r\n" +
                      "       ImpostoBase,\r\n" +
                      "       ModalidadeBC,\r\n" +
                      "       CST,\r\n" +
                      "       CSTEntrada,\r\n" +
                      "       CSTSaida,\r\n" +
                      "       Pauta,\r\n" +
                      "       VrMinimo,\r\n" +
                      "       VrMaximo,\r\n" +
                      "       IdTexto\r\n" +
                      "  from ProdutosAliquotas\r\n" +
                      " where @Imposto = ProdutosAliquotas.CodImposto\r\n" +
                      "   and @Data between ProdutosAliquotas.DataVigenciaInicial and ProdutosAliquotas.DataVigenciaFinal\r\n" +
                      "   and (@NCM in (select value from string_split(NCMsLista, ','))                            or (RTRIM(NCMsLista) = '*')) " +
                      "   and (@Cest in (select value from string_split(CestsLista, ','))                          or (RTRIM(CestsLista) = '*')) " +
                      "   and (@Produto in (select value from string_split(ProdutosLista, ','))                    or (RTRIM(ProdutosLista) = '*')) " +
                      "   and (@MunicipioOrigem in (select value from string_split(MunicipiosOrigemLista, ','))    or (RTRIM(MunicipiosOrigemLista) = '*')) " +
                      "   and (@EstadoOrigem in (select value from string_split(EstadosOrigemLista, ','))          or (RTRIM(EstadosOrigemLista) = '*')) " +
                      "   and (@EstadoDestino in (select value from string_split(EstadosDestinoLista, ','))        or (RTRIM(EstadosDestinoLista) = '*')) " +
                      "order by Id ";

                // The connection is opened inside the try, so open and query failures are
                // rewrapped with the rate-lookup message.
                using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
                {
                    c.Open();
                    SqlCommand cmd = c.CreateCommand();
                    cmd.Connection = c;
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Imposto", imposto.CodImposto));
                    cmd.Parameters.Add(new SqlParameter("@Data", regra.Data));
                    cmd.Parameters.Add(new SqlParameter("@NCM", regra.CodNCM.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Cest", regra.Cest.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Produto", regra.CodProduto.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@MunicipioOrigem", regra.MunicipioOrigem.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@EstadoOrigem", regra.EstadoOrigem.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@EstadoDestino", regra.EstadoDestino.Trim()));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            imposto.Aliquota = decimal.Parse(dr["Aliquota"].ToString());
                            imposto.MVA = decimal.Parse(dr["MVA"].ToString());
                            imposto.PercReducao = decimal.Parse(dr["PercReducaoBase"].ToString());
                            imposto.AliquotaDestino = decimal.Parse(dr["AliquotaDestino"].ToString());
                            imposto.PercRedDestino = decimal.Parse(dr["PercReducaoDestino"].ToString());
                            imposto.FormaCalculo = dr["FormaCalculo"].ToString();
                            imposto.ImpostoBase = dr["ImpostoBase"].ToString();
                            imposto.ModalidadeBC = dr["ModalidadeBC"].ToString();
                            imposto.CodCSTEntrada = dr["CSTEntrada"].ToString();
                            imposto.CodCSTSaida = dr["CSTSAIDA"].ToString();
                            imposto.Pauta = decimal.Parse(dr["Pauta"].ToString());
                            imposto.VrMinimo = decimal.Parse(dr["VrMinimo"].ToString());
                            imposto.VrMaximo = decimal.Parse(dr["VrMaximo"].ToString());
                            // After Regrar, regra.Codigo holds the last rule code read across all
                            // tax types, so this tax's CodRegra may change to that code here.
                            imposto.CodRegra = regra.Codigo.ToString();
                            imposto.CodTexto = dr["IdTexto"].ToString();
                            imposto.FlagCSTMandatoria = true;
                            if (imposto.CodCST.Trim() == "") // caso venha em branco coloca o que veio do imposto...
                            {
                                imposto.CodCST = dr["CST"].ToString();
                                imposto.FlagCSTMandatoria = false;
                            }
                        }
                    }
                }

                // The interstate ICMS override runs after the connection closes and applies even
                // when no table row matched.
                if (imposto.CodImposto == "ICMS")
                {
                    if (regra.EstadoOrigem != regra.EstadoDestino)
                    {
                        imposto.Aliquota = EstadoDAL.GetAliquota(regra.EstadoDestino);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RegraImpostoDAL - Falha na integração de imposto - busca da alíquota. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Lists every rule that matches the given line, ordered by tax, Ordem and Codigo, with
        /// each one fully loaded. Unlike Regrar it does not filter on tax type, CCT, PIS/COFINS CST
        /// or dentro/fora, and it always filters on group and profile.
        /// </summary>
        public static IList<RegraImposto> Simular(RegraImposto regra)
        {
            // Each returned rule is a separate object loaded by Ler, so changes to one do not
            // affect the others.
            IList<RegraImposto> r = new List<RegraImposto>();

            // There is no join with Impostos and no type filter, so every matching rule is listed
            // whatever its tax. Ordering by Imposto groups the rules of one tax together, with
            // lower Ordem first.
            string sql = "select " +
                         "   RegrasImpostos.Codigo as Regra\r\n" +
                         "   from RegrasImpostos\r\n" +
                         "   where " +
                         "         (@Fato in (select value from string_split(FatoLista, ','))                   or (RTRIM(FatoLista) = '*')) " +
                         "     and (@Agente in (select value from string_split(AgenteLista, ','))               or (RTRIM(AgenteLista) = '*')) " +
                         "     and (@TipoNota in (select value from string_split(TipoNotaLista, ','))           or (RTRIM(TipoNotaLista) = '*')) " +
                         "     and (@GrImpAgente in (select value from string_split(GrImpAgenteLista, ','))     or (RTRIM(GrImpAgenteLista) = '*')) " +
                         "     and (@CodTributacao in (select value from string_split(CodTributacaoLista, ',')) or (RTRIM(CodTributacaoLista) = '*')) " +
                         "     and (@NCM in (select value from string_split(NCMLista, ','))                     or (RTRIM(NCMLista) = '*')) " +
                         "     and (@CFOP in (select value from string_split(CFOPLista, ','))                   or (RTRIM(CFOPLista) = '*')) " +
                         "     and (@OrigemFiscal in (select value from string_split(OrigemFiscalLista, ','))   or (RTRIM(OrigemFiscalLista) = '*')) " +
                         "     and (@Destinacao in (select value from string_split(DestinacaoLista, ','))       or (RTRIM(DestinacaoLista) = '*')) " +
                         "     and (@Filial in (select value from string_split(FilialLista, ','))               or (RTRIM(FilialLista) = '*')) " +
                         "     and (@EstadoOrigem in (select value from string_split(EstadoOrigemLista, ','))   or (RTRIM(EstadoOrigemLista) = '*')) " +
                         "     and (@EstadoDestino in (select value from string_split(EstadoDestinoLista, ',')) or (RTRIM(EstadoDestinoLista) = '*')) " +
                         "     and (@Operacao in (select value from string_split(OperacaoLista, ','))           or (RTRIM(OperacaoLista) = '*')) " +
                         "     and (@Categoria in (select value from string_split(CategoriaLista, ','))         or (RTRIM(CategoriaLista) = '*')) " +
                         "     and (@Produto in (select value from string_split(ProdutoLista, ','))             or (RTRIM(ProdutoLista) = '*')) " +
                         "     and (@Natureza in (select value from string_split(NaturezaLista, ','))           or (RTRIM(NaturezaLista) = '*')) " +
                         "     and (@PerfilAgente in (select value from string_split(PerfilAgenteLista, ','))   or (RTRIM(PerfilAgenteLista) = '*')) " +
                         "     and (@Cest in (select value from string_split(CestLista, ','))                   or (RTRIM(CestLista) = '*')) " +
                         "     and (@TipoContribuinte in (select value from string_split(TipoContribuinteLista, ',')) or (RTRIM(TipoContribuinteLista) = '*')) " +
                         "   order by Imposto, Ordem, Codigo ";

            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                SqlCommand cmd = c.CreateCommand();
                cmd.Connection = c;

                try
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Fato", regra.Fato.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Imposto", regra.Imposto.TipoImposto.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Agente", regra.Agente.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@TipoNota", regra.TipoNota.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@GrImpAgente", regra.CodGrupoImposto.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@CodTributacao", regra.CodTributacao.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@NCM", regra.CodNCM.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@OrigemFiscal", regra.OrigemFiscal.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@CFOP", regra.CodCFOP.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Destinacao", regra.Destinacao.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Filial", regra.CodFilial.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@EstadoOrigem", regra.EstadoOrigem.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@EstadoDestino", regra.EstadoDestino.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Operacao", regra.Operacao.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Categoria", regra.Categoria.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Produto", regra.CodProduto.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Natureza", regra.Natureza.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@PerfilAgente", regra.PerfilAgente.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Cest", regra.Cest.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@TipoContribuinte", regra.TipoContribuinte.Trim()));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            RegraImposto o = new RegraImposto();
                            // Only the code is read here, and Ler fills in the rest.
                            o.Codigo = dr["Regra"].ToString();
                            // Each hit costs another query and connection through Ler.
                            RegraImpostoDAL.Ler(o);
                            r.Add(o);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ImpostoRegraDAL - Falha na simulação de imposto - regra. \n" + ex.Message);
                }
            }
            // An empty list means no rule matched the given line.
            return r;
        }
    }
}
