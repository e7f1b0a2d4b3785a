/*
 * Stores tax rules with their per-tax formulas in SQL Server and applies them to invoice and order
 * items. Ler, Incluir, Alterar and Excluir handle a header row in RegrasTributacoes and its child
 * rows in RegrasTributacoesFormulas. Writes put the header and formulas in one transaction and log
 * after the commit. Integrar builds a RegraTributacao from an item, and Regrar picks the lowest-Id
 * rule whose comma lists match and turns its formulas into MVImposto entries. BuscarAliquota fills
 * rates from ProdutosAliquotas, Calcular computes values in list order carrying running totals
 * forward, and AjustarCST sets CST and fiscal rule codes.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// All members are static. Ler, Existe, Incluir, Alterar, Excluir, ExisteConvenio and Regrar
    /// each open their own connection from RegraNegocio.Conexao. Gravar and BuscarAliquota instead
    /// run on a command the caller passes in, so they share its connection and, for Gravar, its
    /// transaction. Where a method catches an error, it throws a new Exception whose message joins
    /// a class prefix with the inner message, so callers lose the original exception type and stack
    /// trace.
    /// </summary>
    public class RegraTributacaoDAL
    {
        #region Query

        /// <summary>
        /// Fills the given rule in place from its Id and returns an empty string when the rule is
        /// found, or a not-found message otherwise; a missing Id does not throw. Formulas is always
        /// replaced with a new list, so a missing rule leaves it empty rather than keeping earlier
        /// entries. A database or parse failure is wrapped twice, once by the inner catch and again
        /// by the outer one, so the message carries both prefixes.
        /// </summary>
        public static string Ler(Modelo.Configuracao.RegraTributacao regra)
        {
            string msg = "";
            string st = "";
            try
            {
                // The using block disposes the connection on every path, including when the catch
                // blocks below throw.
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    conn.Open();
                    // One command serves both queries. The first reader has to be disposed before
                    // the second ExecuteReader, because SQL Server allows only one open reader per
                    // connection unless MARS is on, and the nested using blocks guarantee that.
                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;
                    try
                    {
                        // The header query filters on the key with top 1, so the read loop below
                        // assigns the fields at most once.
                        st = "select top 1\r\n" +
                             "     Id,\r\n" +
                             "     Descricao,\r\n" +
                             "     FilialLista,\r\n" +
                             "     CFOPLista,\r\n" +
                             "     NCMLista,\r\n" +
                             "     CestLista,\r\n" +
                             "     GrupoImpostoLista,\r\n" +
                             "     DestinacaoLista\r\n" +
                             " from RegrasTributacoes\r\n" +
                             "where Id = @Id";

                        command.CommandText = st;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", regra.Id));
                        {
                            // achou records whether the header row was read; it decides whether
                            // the formula query runs and whether the not-found message is set.
                            bool achou = false;
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    achou = true;
                                    // Text columns go through ToString and Trim, so a NULL column
                                    // arrives as an empty string, because DBNull converts to an
                                    // empty string, rather than as null.
                                    regra.Descricao = reader["Descricao"].ToString().Trim();
                                    regra.FilialLista = reader["FilialLista"].ToString().Trim();
                                    regra.CFOPLista = reader["CFOPLista"].ToString().Trim();
                                    regra.NCMLista = reader["NCMLista"].ToString().Trim();
                                    regra.CestLista = reader["CestLista"].ToString().Trim();
                                    regra.GrupoImpostoLista = reader["GrupoImpostoLista"].ToString().Trim();
                                    regra.DestinacaoLista = reader["DestinacaoLista"].ToString().Trim();
                                }
                            }

                            regra.Formulas = new System.Collections.Generic.List<Imposto>();
                            if (achou)
                            {
                                // Each CASE expression returns a readable label next to its
                                // one-character flag. Codes not listed pass through unchanged as
                                // their own label, so a FlagCredDeb of 'X' would come back with
                                // the label 'X'. ModalidadeBC codes 0 and 4 map to the same label,
                                // as do 1 and 5.
                                st = @"    select 
       TipoImposto,
       Aliquota,
       PercRedBase,
       PercAgregado,
       CST,
       DestacaNF,
       case    
          when DestacaNF = 'N' then 'Não'    
          when DestacaNF = 'S' then 'Sim'    
        else DestacaNF    
       end as DestacaNFNome,  
       FlagSomaNota, 
       case
         when FlagSomaNota = 'N' then 'Neutro' 
         when FlagSomaNota = '+' then 'Soma na Nota' 
         when FlagSomaNota = '-' then 'Subtrai da Nota' 
        else FlagSomaNota 
      end as FlagSomaNotaNome, 
      FlagCredDeb, 
      case 
         when FlagCredDeb = 'N' then 'Neutro' 
         when FlagCredDeb = 'C' then 'Crédito' 
         when FlagCredDeb = 'D' then 'Débito' 
         else FlagCredDeb 
      end as FlagCredDebNome, 
      FlagSomaICMS, 
      case
         when FlagSomaICMS = '+' then 'Soma' 
         when FlagSomaICMS = 'N' then 'Não Soma' 
         else FlagSomaICMS 
       end as FlagSomaICMSNome, 
      FlagSomaICMR, 
      case
         when FlagSomaICMR = '+' then 'Soma' 
         when FlagSomaICMR = 'N' then 'Não Soma' 
         else FlagSomaICMR 
       end as FlagSomaICMRNome, 
      FlagSomaIPI, 
      case
         when FlagSomaIPI = '+' then 'Soma' 
         when FlagSomaIPI = 'N' then 'Não Soma' 
         else FlagSomaIPI 
       end as FlagSomaIPINome, 
      FlagSomaISS, 
      case
         when FlagSomaISS = '+' then 'Soma' 
         when FlagSomaISS = 'N' then 'Não Soma' 
         else FlagSomaISS 
       end as FlagSomaISSNome, 
      FlagSomaRed, 
      case
         when FlagSomaRed = 'N' then 'Neutro' 
         when FlagSomaRed = '+' then 'Soma' 
         when FlagSomaRed = '-' then 'Subtrai' 
         else FlagSomaRed 
       end as FlagSomaRedNome, 
      RegraFiscal, 
      PercAproveitamento, 
      ModalidadeBC, 
      case
         when ModalidadeBC = '0' then 'M V Agregado' 
         when ModalidadeBC = '1' then 'Pauta' 
         when ModalidadeBC = '2' then 'Preço Tab Máx' 
         when ModalidadeBC = '3' then 'Vr Operação' 
         when ModalidadeBC = '4' then 'M V Agregado' 
         when ModalidadeBC = '5' then 'Pauta' 
         else ModalidadeBC 
       end as ModalidadeBCNome, 
      FlagDifal, 
      FlagFCP, 
      CodEnquadramentoIPI, 
      MotivoDesoneraICMS, 
      FlagSomaDescBaseST 
 from RegrasTributacoesFormulas
where Regra = @Regra 
";
                                command.CommandText = st;
                                command.Parameters.Clear();
                                // Formula rows are tied to the header through the Regra column.
                                // They come back in no guaranteed order because the query has no
                                // ORDER BY; Regrar later reorders them by tax type.
                                command.Parameters.Add(new SqlParameter("@Regra", regra.Id));
                                using (SqlDataReader reader = command.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        Imposto i = new Imposto();
                                        // TipoImposto is upper-cased and trimmed here. Regrar
                                        // later matches it against Imposto.Tipos[i].C1 by exact
                                        // string equality.
                                        i.TipoImposto = reader["TipoImposto"].ToString().ToUpper().Trim();
                                        i.Descricao = "";
                                        // Numeric columns are parsed from their text form under
                                        // the current culture. A NULL becomes an empty string,
                                        // which makes decimal.Parse throw a FormatException that
                                        // surfaces as the wrapped read failure.
                                        i.Aliquota = decimal.Parse(reader["Aliquota"].ToString());
                                        i.PercRedBase = decimal.Parse(reader["PercRedBase"].ToString());
                                        i.PercAgregado = decimal.Parse(reader["PercAgregado"].ToString());
                                        i.CodCST = reader["CST"].ToString().Trim();
                                        i.DestacaNF = reader["DestacaNF"].ToString();
                                        i.DestacaNFNome = reader["DestacaNFNome"].ToString().Trim();
                                        i.FlagSomaNota = reader["FlagSomaNota"].ToString().Trim();
                                        i.FlagSomaNotaNome = reader["FlagSomaNotaNome"].ToString().Trim();
                                        i.FlagCredDeb = reader["FlagCredDeb"].ToString().Trim();
                                        i.FlagCredDebNome = reader["FlagCredDebNome"].ToString().Trim();
                                        i.FlagSomaICMS = reader["FlagSomaICMS"].ToString().Trim();
                                        i.FlagSomaICMSNome = reader["FlagSomaICMSNome"].ToString().Trim();
                                        i.FlagSomaICMR = reader["FlagSomaICMR"].ToString().Trim();
                                        i.FlagSomaICMRNome = reader["FlagSomaICMRNome"].ToString().Trim();
                                        i.FlagSomaIPI = reader["FlagSomaIPI"].ToString().Trim();
                                        i.FlagSomaIPINome = reader["FlagSomaIPINome"].ToString().Trim();
                                        i.FlagSomaISS = reader["FlagSomaISS"].ToString().Trim();
                                        i.FlagSomaISSNome = reader["FlagSomaISSNome"].ToString().Trim();
                                        i.FlagSomaRed = reader["FlagSomaRed"].ToString().Trim();
                                        i.FlagSomaRedNome = reader["FlagSomaRedNome"].ToString().Trim();
                                        i.CodRegraFiscal = reader["RegraFiscal"].ToString().Trim();
                                        i.PercAproveitamento = decimal.Parse(reader["PercAproveitamento"].ToString());
                                        i.ModalidadeBC = reader["ModalidadeBC"].ToString().Trim();
                                        i.ModalidadeBCNome = reader["ModalidadeBCNome"].ToString().Trim();
                                        i.FlagDifal = reader["FlagDifal"].ToString().Trim();
                                        i.FlagFCP = reader["FlagFCP"].ToString().Trim();
                                        i.CodEnquadramentoIPI = reader["CodEnquadramentoIPI"].ToString().Trim();
                                        i.MotivoDesoneraICMS = reader["MotivoDesoneraICMS"].ToString().Trim();
                                        i.FlagSomaDescBaseST = reader["FlagSomaDescBaseST"].ToString().Trim();
                                        regra.Formulas.Add(i);
                                    }
                                }
                            }

                            // The message is set only when no header was found. A rule that exists
                            // but has no formulas still returns an empty string with an empty
                            // Formulas list.
                            if (!achou)
                            {
                                msg = "Não existe a regra de tributação.";
                            }
                        }

                    }
                    catch (Exception erro)
                    {
                        throw new Exception("RegraTributacaoDAL - Falha na leitura de regra de tributação. " + erro.Message);
                    }

                    return msg;
                }
            }
            catch (Exception erro)
            {
                throw new Exception("RegraTributacaoDAL - Falha na leitura de regra de tributação ampla. \n" + erro.Message);
            }
        }

        #endregion

        #region DMLs

        /// <summary>
        /// Returns whether a header row with this Id exists. resp starts true and becomes false
        /// only on a zero count. The check runs on its own connection outside any transaction, so
        /// the answer can change before a later insert or update by the caller runs.
        /// </summary>
        public static bool Existe(int id)
        {
            bool resp = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    command.CommandText = "select count(*) from RegrasTributacoes where Id = @Id ";
                    command.Parameters.Clear();
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", id));
                    // In SQL Server count(*) returns an int, so the boxed scalar can be unboxed
                    // straight to int.
                    Int32 rows = (int)command.ExecuteScalar();
                    if (rows == 0)
                    {
                        resp = false;
                    }

                }
                catch (Exception erro)
                {
                    throw new Exception("RegraTributacaoDAL - Falha em ver se existe de regra de tributação. \n" + erro.Message);
                }
                return resp;
            }
        }

        /// <summary>
        /// Validates the rule, refuses an Id that already exists, writes the header and all
        /// formulas in one transaction, and then logs an INCL entry. Validation problems are
        /// thrown, not returned, so a successful call always returns an empty string. If any
        /// statement fails before Commit, disposing the uncommitted transaction rolls it back, so
        /// neither the header nor any formula is saved.
        /// </summary>
        public static String Incluir(Modelo.Configuracao.RegraTributacao regra)
        {
            string msg = Consistir(regra);
            if (!msg.Equals(""))
            {
                throw new Exception("RegraTributacaoDAL - Erros detectados. \n" + msg);
            }

            if (Existe(regra.Id))
            {
                throw new Exception("RegraTributacaoDAL - Já existe a regra.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction transaction = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // The command has to be enlisted in the transaction; SqlClient refuses to
                        // execute a command on a connection with a pending local transaction
                        // unless the command's Transaction property is set to it.
                        command.Transaction = transaction;
                        try
                        {
                            string st = "insert into RegrasTributacoes (\r\n" +
                                        "    Id,\r\n" +
                                        "    Descricao,\r\n" +
                                        "    FilialLista,\r\n" +
                                        "    CFOPLista,\r\n" +
                                        "    NCMLista,\r\n" +
                                        "    CestLista,\r\n" +
                                        "    GrupoImpostoLista,\r\n" +
                                        "    DestinacaoLista\r\n" +
                                        ") values (\r\n" +
                                        "    @Id,\r\n" +
                                        "    @Descricao,\r\n" +
                                        "    @FilialLista,\r\n" +
                                        "    @CFOPLista,\r\n" +
                                        "    @NCMLista,\r\n" +
                                        "    @CestLista,\r\n" +
                                        "    @GrupoImpostoLista,\r\n" +
                                        "    @DestinacaoLista\r\n" +
                                        ")";
                            command.CommandText = st;
                            // Parametrizar clears any earlier parameters and binds the eight
                            // header values by name, matching the placeholders in this insert.
                            Parametrizar(command, regra);
                            command.ExecuteNonQuery();
                            // Gravar reuses this same command, so the formula inserts belong to
                            // the same transaction. Gravar replaces CommandText and the parameters
                            // for each formula.
                            Gravar(regra, command);

                            transaction.Commit();
                            // The log call runs after Commit. If logging fails, the error is
                            // reported as an inclusion failure even though the rule is already
                            // saved.
                            Cadastro.LoggDAL.Incluir("RegraTributacao", regra.Id.ToString(), "INCL", "");
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("RegraTributacaoDAL - Falha na inclusão de regra de tributação. " + erro.Message);
                        }
                        return msg;
                    }
                }

            }
        }

        /// <summary>
        /// Replaces an existing rule. It validates the rule, requires the Id to exist, updates the
        /// header, deletes every formula row of the rule and inserts the current Formulas list, all
        /// in one transaction, then logs ALTE. Because formulas are deleted and reinserted instead
        /// of matched row by row, the stored rows mirror regra.Formulas after the commit; an empty
        /// list leaves the rule with no formulas.
        /// </summary>
        public static string Alterar(Modelo.Configuracao.RegraTributacao regra)
        {
            String msg = Consistir(regra);

            if (!msg.Equals(""))
            {
                throw new Exception("RegraTributacaoDAL - Erros detectados. \n" + msg);
            }

            if (!Existe(regra.Id))
            {
                throw new Exception("RegraTributacaoDAL - Não existe a regra.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction transaction = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = transaction;
                        try
                        {
                            string st = "update RegrasTributacoes set\r\n" +
                                        "    id = @Id,\r\n" +
                                        "    Descricao = @Descricao,\r\n" +
                                        "    FilialLista = @FilialLista,\r\n" +
                                        "    CFOPLista = @CFOPLista,\r\n" +
                                        "    NCMLista = @NCMLista,\r\n" +
                                        "    CestLista = @CestLista,\r\n" +
                                        "    GrupoImpostoLista = @GrupoImpostoLista,\r\n" +
                                        "    DestinacaoLista = @DestinacaoLista\r\n" +
                                        "where Id = @Id";
                            command.CommandText = st;
                            command.Connection = conn;
                            Parametrizar(command, regra);
                            command.ExecuteNonQuery();


                            // The delete has to come after the header update and before Gravar.
                            // Running Gravar first would let this delete remove the rows it had
                            // just inserted.
                            command.CommandText = " delete from RegrasTributacoesFormulas where Regra = @Id  ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", regra.Id));
                            command.ExecuteNonQuery();


                            Gravar(regra, command);

                            transaction.Commit();
                            Cadastro.LoggDAL.Incluir("RegraTributacao", regra.Id.ToString(), "ALTE", "");
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("RegraTributacaoDAL - Falha na alteração de regra de tributação. " + erro.Message);
                        }
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a rule without running Consistir; only existence is checked, so a rule is
        /// removed whatever its field values. Formula rows and the header go in one transaction and
        /// EXCL is logged after the commit. The returned message is always empty; failures are
        /// thrown.
        /// </summary>
        public static string Excluir(Modelo.Configuracao.RegraTributacao regra)
        {
            string msg = "";
            if (!Existe(regra.Id))
            {
                throw new Exception("RegraTributacaoDAL - Não existe a regra.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction transaction = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = transaction;
                        try
                        {
                            // Formula rows are deleted before the header, so no formula row ever
                            // refers to a header that has already been removed.
                            command.CommandText = " delete from RegrasTributacoesFormulas where Regra = @Id  ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", regra.Id));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from RegrasTributacoes where Id = @Id  ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", regra.Id));
                            command.ExecuteNonQuery();

                            transaction.Commit();
                            Cadastro.LoggDAL.Incluir("RegraTributacao", regra.Id.ToString(), "EXCL", "");
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("RegraTributacaoDAL - Falha na exclusão de regra de tributação. " + erro.Message);
                        }
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one RegrasTributacoesFormulas row for each entry in regra.Formulas, using the
        /// caller's command and so its connection and transaction. Each pass replaces CommandText
        /// and clears the parameters, so when the method returns the command holds the last insert.
        /// An empty Formulas list inserts nothing. A failure on any row stops the loop and is
        /// rethrown, and the caller's transaction is then left uncommitted.
        /// </summary>
        public static void Gravar(Modelo.Configuracao.RegraTributacao regra, SqlCommand command)
        {
            try
            {
                foreach (Imposto i in regra.Formulas)
                {
                    string st = @"  insert into RegrasTributacoesFormulas (
           Regra,
           TipoImposto,
           Descricao, 
           Aliquota, 
           PercRedBase, 
           PercAgregado, 
           CST, 
           DestacaNF,    
           FlagSomaNota, 
           FlagCredDeb, 
           FlagSomaICMS, 
           FlagSomaICMR, 
           FlagSomaIPI, 
           FlagSomaISS, 
           FlagSomaRed, 
           RegraFiscal, 
           PercAproveitamento, 
           ModalidadeBC, 
           FlagDifal, 
           FlagFCP, 
           CodEnquadramentoIPI, 
           MotivoDesoneraICMS, 
           FlagSomaDescBaseST,
           CodTexto
       ) values ( 
           @Regra, 
           @TipoImposto, 
           @Descricao, 
           @Aliquota, 
           @PercRedBase, 
           @PercAgregado, 
           @CST, 
           @DestacaNF, 
           @FlagSomaNota, 
           @FlagCredDeb, 
           @FlagSomaICMS, 
           @FlagSomaICMR, 
           @FlagSomaIPI, 
           @FlagSomaISS, 
           @FlagSomaRed, 
           @RegraFiscal, 
           @PercAproveitamento, 
           @ModalidadeBC, 
           @FlagDifal, 
           @FlagFCP, 
           @CodEnquadramentoIPI, 
           @MotivoDesoneraICMS, 
           @FlagSomaDescBaseST,
           @CodTexto
       )";
                    command.CommandText = st;
                    command.Parameters.Clear();
                    // Regra links each row to the header Id; the remaining values come from the
                    // Imposto. Descricao and MotivoDesoneraICMS are trimmed, so both must be
                    // non-null, or Trim throws before the insert runs.
                    command.Parameters.Add(new SqlParameter("@Regra", regra.Id));
                    command.Parameters.Add(new SqlParameter("@TipoImposto", i.TipoImposto));
                    command.Parameters.Add(new SqlParameter("@Descricao", i.Descricao.Trim()));
                    command.Parameters.Add(new SqlParameter("@Aliquota", i.Aliquota));
                    command.Parameters.Add(new SqlParameter("@PercRedBase", i.PercRedBase));
                    command.Parameters.Add(new SqlParameter("@PercAgregado", i.PercAgregado));
                    command.Parameters.Add(new SqlParameter("@CST", i.CodCST));
                    command.Parameters.Add(new SqlParameter("@DestacaNF", i.DestacaNF));
                    command.Parameters.Add(new SqlParameter("@FlagSomaNota", i.FlagSomaNota));
                    command.Parameters.Add(new SqlParameter("@FlagCredDeb", i.FlagCredDeb));
                    command.Parameters.Add(new SqlParameter("@FlagSomaICMS", i.FlagSomaICMS));
                    command.Parameters.Add(new SqlParameter("@FlagSomaICMR", i.FlagSomaICMR));
                    command.Parameters.Add(new SqlParameter("@FlagSomaIPI", i.FlagSomaIPI));
                    command.Parameters.Add(new SqlParameter("@FlagSomaISS", i.FlagSomaISS));
                    command.Parameters.Add(new SqlParameter("@FlagSomaRed", i.FlagSomaRed));
                    command.Parameters.Add(new SqlParameter("@RegraFiscal", i.CodRegraFiscal));
                    command.Parameters.Add(new SqlParameter("@PercAproveitamento", i.PercAproveitamento));
                    command.Parameters.Add(new SqlParameter("@ModalidadeBC", i.ModalidadeBC));
                    command.Parameters.Add(new SqlParameter("@FlagDifal", i.FlagDifal));
                    command.Parameters.Add(new SqlParameter("@FlagFCP", i.FlagFCP));
                    command.Parameters.Add(new SqlParameter("@CodEnquadramentoIPI", i.CodEnquadramentoIPI));
                    command.Parameters.Add(new SqlParameter("@MotivoDesoneraICMS", i.MotivoDesoneraICMS.Trim()));
                    command.Parameters.Add(new SqlParameter("@FlagSomaDescBaseST", i.FlagSomaDescBaseST));
                    command.Parameters.Add(new SqlParameter("@CodTexto", i.CodTexto));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception erro)
            {
                throw new Exception("RegraTributacaoDAL - Falha na gravação de fórmulas de regra de tributação. " + erro.Message);
            }
        }

        #endregion

        #region Consistir

        /// <summary>
        /// Collects every validation message instead of stopping at the first. Each helper returns
        /// an empty string when its value passes, or one line ending in Environment.NewLine when it
        /// fails, so an empty result means the whole rule passed, formulas included. Each formula
        /// is checked in turn by ImpostoDAL.Consistir. Incluir and Alterar treat any non-empty
        /// result as fatal.
        /// </summary>
        public static String Consistir(Modelo.Configuracao.RegraTributacao regra)
        {
            string msg = "";
            try
            {
                msg = msg + ConsistirId(regra.Id.ToString());
                msg = msg + ConsistirDescricao(regra.Descricao);
                msg = msg + ConsistirFilialLista(regra.FilialLista);
                msg = msg + ConsistirCFOPLista(regra.CFOPLista);
                msg = msg + ConsistirNCMLista(regra.NCMLista);
                msg = msg + ConsistirCestLista(regra.CestLista);
                msg = msg + ConsistirGrupoImpostoLista(regra.GrupoImpostoLista);
                msg = msg + ConsistirDestinacaoLista(regra.DestinacaoLista);

                // Formulas must be non-null here, because the foreach reads it directly.
                foreach (Imposto i in regra.Formulas)
                {
                    msg += ImpostoDAL.Consistir(i);
                }
            }
            catch (Exception erro)
            {
                throw new Exception("RegraTributacaoDAL - Falha na consistência de regra de tributação. " + erro.Message);
            }
            return msg;
        }

        /// <summary>
        /// The Id is converted to text and passed to Util.ConsistirNum with 0, 1 and 99999999. Any
        /// non-empty reply from Util marks the Id invalid, and the message repeats the raw text
        /// followed by a newline.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 0, 1, 99999999).Equals(""))
            {
                msg = "Id inválido. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Descricao is checked with Util.ConsistirAlfa and 60, while each list field below uses
        /// 512. The failing value is trimmed only for the message.
        /// </summary>
        public static string ConsistirDescricao(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 60).Equals("")) msg = "Descrição inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Each list checker has the same shape and differs only in its label. None of them looks
        /// at the comma-separated items; those are matched one by one only by the string_split
        /// conditions in the Regrar query.
        /// </summary>
        public static string ConsistirFilialLista(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 512).Equals("")) msg = "Lista de filiais inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// A '*' entry in the CFOP list acts as a wildcard only in the Regrar query; this check
        /// treats it as plain text.
        /// </summary>
        public static string ConsistirCFOPLista(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 512).Equals("")) msg = "Lista de CFOP inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirNCMLista(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 512).Equals("")) msg = "Lista de NCM inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirCestLista(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 512).Equals("")) msg = "Lista de Cest inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirGrupoImpostoLista(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 512).Equals("")) msg = "Lista de grupo de imposto inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// The destination list is checked the same way and is matched in Regrar against the
        /// Destinacao of the note or order.
        /// </summary>
        public static string ConsistirDestinacaoLista(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 512).Equals("")) msg = "Lista de destinações inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        #endregion

        #region Parametrizar

        /// <summary>
        /// Clears the command's parameters and binds the eight header values by name. SqlClient
        /// matches parameters by name, so the order here, with NCM before CFOP, does not have to
        /// follow the column order in the insert or update text. Values are bound as given, without
        /// trimming.
        /// </summary>
        public static void Parametrizar(SqlCommand command, RegraTributacao regra)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Id", regra.Id));
            command.Parameters.Add(new SqlParameter("@Descricao", regra.Descricao));
            command.Parameters.Add(new SqlParameter("@FilialLista", regra.FilialLista));
            command.Parameters.Add(new SqlParameter("@NCMLista", regra.NCMLista));
            command.Parameters.Add(new SqlParameter("@CFOPLista", regra.CFOPLista));
            command.Parameters.Add(new SqlParameter("@CestLista", regra.CestLista));
            command.Parameters.Add(new SqlParameter("@GrupoImpostoLista", regra.GrupoImpostoLista));
            command.Parameters.Add(new SqlParameter("@DestinacaoLista", regra.DestinacaoLista));
        }

        #endregion

        #region GetLista

        public static DataSet GetLista()
        {
            DataSet ds = new DataSet();
            string st = @" select  
   Id, 
   Descricao,
   rtrim(FilialLista) as Filiais,
   RTRIM(CFOPLista) as CFOPs,
   RTRIM(NCMLista) as NCMs,
   RTRIM(CestLista) as Cests,
   RTRIM(DestinacaoLista) as Destinacoes
 from RegrasTributacoes 
 order by Id ";
            Cadastro.PesquisaDAL.Pesquisar(st, ds);
            return ds;
        }

        /// <summary>
        /// Returns only the SQL text of an Id and Descricao listing sorted by Id. Nothing runs
        /// here, so the caller decides where and how the query is executed.
        /// </summary>
        public static string GetQuery()
        {
            string st = " select  \r\n" +
                        "   Id, \r\n" +
                        "   Descricao \r\n" +
                        " from RegrasTributacoes \r\n" +
                        " order by Id";
            return st;
        }

        #endregion

        #region Regra / Integrar

        /// <summary>
        /// Checks for a ProdutosAliquotas row that matches this rule context by running
        /// BuscarAliquota for a scratch MVImposto with code ICMR. The result is true when CodRegra
        /// is non-empty after the call, and BuscarAliquota assigns CodRegra only when it reads a
        /// row. Because the code is ICMR, the ICMS interstate rate override does not apply.
        /// </summary>
        public static Boolean ExisteConvenio(Modelo.Configuracao.RegraTributacao regra)
        {
            bool resp = false;
            MVImposto imposto = new MVImposto();
            try
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;

                    // The regra passed in must already carry Data, NCM, Cest, product,
                    // municipality and both states, because BuscarAliquota trims each of these and
                    // a null value would throw.
                    imposto.CodImposto = "ICMR";
                    BuscarAliquota(regra, imposto, command);
                    if (!imposto.CodRegra.Equals(""))
                    {
                        resp = true;
                    }

                }
            }
            catch (Exception erro)
            {
                throw new Exception("ImpostoTributacaoDAL - Falha na verificação de existência de convênio. \n" + erro.Message);
            }

            return resp;
        }

        /// <summary>
        /// Runs the per-item overload for each item of the invoice in order. Every item gets its
        /// own rule lookup and rate queries, so the number of database round trips grows with the
        /// number of items.
        /// </summary>
        public static void Integrar(MV nota)
        {
            foreach (MVItem item in nota.Itens)
            {
                Integrar(nota, item);
            }
        }

        /// <summary>
        /// Recomputes the taxes of one invoice item unless FlagImpostoManual is set; in that case
        /// item.Impostos is left exactly as it was. Otherwise the item, product, branch and partner
        /// data are copied into a new RegraTributacao. Regrar uses it to pick the rule and rates,
        /// Calcular computes the values, and the result is filtered and passed to AjustarCST.
        /// </summary>
        public static void Integrar(MV nota, MVItem item)
        {
            if (item.FlagImpostoManual)
            {
                // Não faz nada, impostos são manuais.
            }
            else
            {
                // Clearing the list first means an item that matches no rule ends with an empty
                // tax list instead of the taxes it had before.
                item.Impostos.Clear();
                Modelo.Configuracao.RegraTributacao regra = new Modelo.Configuracao.RegraTributacao();
                regra.Fato = nota.Fato;
                regra.CodFilial = nota.Filial.Codigo;
                regra.CodCFOP = item.CFOP.Codigo;
                regra.CodNCM = item.Produto.NCM.Codigo;
                regra.CodGrupoImposto = nota.Agente.CodGrupoImposto;
                regra.CodCest = item.Produto.CodCest;
                regra.OrigemFiscal = item.Produto.OrigemFiscal;
                regra.TipoContribuinte = nota.Agente.TipoContribuinte;
                regra.Valor = item.Valor;
                // Expenses flagged "D" are added up and then shared out by this item's share of
                // the note value. For example, D expenses of 10.00 on a note worth 200.00 give an
                // item worth 50.00 a share of 10 / 200 × 50 = 2.50, taken to two places by
                // Util.Truncar and added to the item value. When the note value is zero the
                // proration is skipped, so the whole expense total is added to the item.
                decimal frete = 0;
                foreach (MVDespesa despesa in nota.Despesas)
                {
                    if (despesa.FlagDentroFora == "D")
                    {
                        frete += despesa.Valor;
                    }
                }

                if (nota.Valor != 0)
                {
                    frete = Util.Truncar((frete / nota.Valor) * item.Valor, 2);
                }

                regra.Valor += frete;
                regra.Desconto = item.Desconto;
                // Origin and destination start as branch then partner. An entry (Fato starting
                // with "E") swaps them unless the transaction, upper-cased and trimmed, is
                // VENDADEV; an exit ("S") swaps them only for COMPRADEV. So an entry with
                // transaction "vendadev " keeps the branch as origin.
                regra.EstadoOrigem = nota.Filial.Estado;
                regra.EstadoDestino = nota.Agente.Estado;
                if (nota.Fato.StartsWith("E"))
                {
                    if (nota.Operacao.Transacao.ToUpper().Trim() != "VENDADEV")
                    {
                        regra.EstadoOrigem = nota.Agente.Estado;
                        regra.EstadoDestino = nota.Filial.Estado;
                    }
                }
                if (nota.Fato.StartsWith("S"))
                {
                    if (nota.Operacao.Transacao.ToUpper().Trim() == "COMPRADEV")
                    {
                        regra.EstadoOrigem = nota.Agente.Estado;
                        regra.EstadoDestino = nota.Filial.Estado;
                    }
                }

                // CodClifor is assigned twice; the second assignment, the partner variant Id, is
                // the value left on the rule.
                regra.CodClifor = nota.Agente.Codigo;
                regra.CodProduto = item.Produto.Codigo;
                regra.CodClifor = nota.Agente.Variante.Id;
                regra.Data = nota.DataEmissao;
                regra.Destinacao = nota.Destinacao;
                // Regrar has to run before Calcular. It fills regra.Impostos and their rates, and
                // Calcular only computes values for entries already in that list.
                Regrar(regra);
                Calcular(regra);

                // When the rule yields a SIMPLES entry, every ICMS entry is left out of the item.
                // Calcular has still computed that ICMS, and it may already have fed other taxes'
                // bases through the running ICMS total.
                Boolean simples = false;
                foreach (MVImposto imposto in regra.Impostos)
                {
                    if (imposto.CodImposto.Trim() == "SIMPLES")
                    {
                        simples = true;
                        break;
                    }
                }
                foreach (MVImposto imposto in regra.Impostos)
                {
                    if ((imposto.CodImposto.Trim() == "ICMS") & (simples))
                    {
                        // Não grava o ICMS se usar o SIMPLES.
                    }
                    else
                        item.Impostos.Add(imposto);
                }
                // AjustarCST receives the item's filtered list, not regra.Impostos, so ICMS
                // entries dropped because of SIMPLES get no CST adjustment.
                AjustarCST(regra, item.Impostos);
            }
        }

        /// <summary>
        /// Order counterpart of the invoice loop; it runs the per-item overload for each order item
        /// in turn.
        /// </summary>
        public static void Integrar(Pedido pedido)
        {
            foreach (PedidoItem item in pedido.Itens)
            {
                Integrar(pedido, item);
            }
        }

        /// <summary>
        /// Follows the invoice item overload with these differences: there is no manual-tax flag,
        /// so taxes are always rebuilt; origin and destination are swapped for every entry Fato
        /// whatever the operation; CodClifor is set once from the partner code; and the rule date
        /// is DataPedido.
        /// </summary>
        public static void Integrar(Pedido pedido, PedidoItem item)
        {
            item.Impostos.Clear();
            Modelo.Configuracao.RegraTributacao regra = new Modelo.Configuracao.RegraTributacao();
            regra.Fato = pedido.Fato;
            regra.CodFilial = pedido.Filial.Codigo;
            regra.CodCFOP = item.CFOP.Codigo;
            regra.CodNCM = item.Produto.NCM.Codigo;
            regra.CodGrupoImposto = pedido.Agente.CodGrupoImposto;
            regra.CodCest = item.Produto.CodCest;
            regra.OrigemFiscal = item.Produto.OrigemFiscal;
            regra.TipoContribuinte = pedido.Agente.TipoContribuinte;
            regra.Valor = item.Valor;
            decimal frete = 0;
            foreach (MVDespesa despesa in pedido.Despesas)
            {
                if (despesa.FlagDentroFora == "D")
                {
                    frete += despesa.Valor;
                }
            }

            // As with invoices, a zero order value skips the proration, so the full "D" expense
            // total is added to the item value.
            if (pedido.Valor != 0)
            {
                frete = Util.Truncar((frete / pedido.Valor) * item.Valor, 2);
            }

            regra.Valor += frete;
            regra.Desconto = item.Desconto;
            regra.EstadoOrigem = pedido.Filial.Estado;
            regra.EstadoDestino = pedido.Agente.Estado;
            if (pedido.Fato.StartsWith("E"))
            {
                regra.EstadoOrigem = pedido.Agente.Estado;
                regra.EstadoDestino = pedido.Filial.Estado;
            }
            regra.CodClifor = pedido.Agente.Codigo;
            regra.CodProduto = item.Produto.Codigo;
            regra.Data = pedido.DataPedido;
            regra.Destinacao = pedido.Destinacao;
            Regrar(regra);
            Calcular(regra);

            Boolean simples = false;
            foreach (MVImposto imposto in regra.Impostos)
            {
                if (imposto.CodImposto.Trim() == "SIMPLES")
                {
                    simples = true;
                    break;
                }
            }
            foreach (MVImposto imposto in regra.Impostos)
            {
                if ((imposto.CodImposto.Trim() == "ICMS") & (simples))
                {
                    // Não grava o ICMS se usar o SIMPLES.
                }
                else
                    item.Impostos.Add(imposto);
            }
            // As in the invoice overload, the CST step works on the item's filtered list.
            AjustarCST(regra, item.Impostos);
        }

        /// <summary>
        /// Chooses the rule that fits the values in regra and, when one matches, loads its formulas
        /// and builds one MVImposto per tax type into regra.Impostos. Returns whether a rule was
        /// found. When none matches, regra.Impostos is left untouched and Id keeps whatever it held
        /// before.
        /// </summary>
        public static Boolean Regrar(Modelo.Configuracao.RegraTributacao regra)
        {
            bool achou = false;
            string st = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // The rule table is cross-joined with the CFOP row for @CFOP, so an unknown
                    // CFOP code returns nothing even when every rule list is '*'. Each list column
                    // is split on commas and must contain the parameter as an exact element, or be
                    // '*' after right-trim. string_split does not trim, so an element written
                    // after a comma and a space does not match. With top 1 and order by Id the
                    // lowest matching Id wins; if rules 3 and 7 both match, 3 is used.
                    st = "   select top 1 \r\n" +
                         "       RegrasTributacoes.Id,\r\n" +
                         "       CFOP.Tributavel\r\n" +
                         "   from RegrasTributacoes, CFOP\r\n" +
                         " where CFOP.Codigo = @CFOP\r\n" +
                         "   and (@Filial in (select value from string_split(FilialLista, ','))         or (RTRIM(FilialLista) = '*')) \r\n" +
                         "   and (@CFOP in (select value from string_split(CFOPLista, ','))             or (RTRIM(CFOPLista) = '*')) \r\n" +
                         "   and (@NCM in (select value from string_split(NCMLista, ','))               or (RTRIM(NCMLista) = '*')) \r\n" +
                         "   and (@Cest in (select value from string_split(CestLista, ','))             or (RTRIM(CestLista) = '*')) \r\n" +
                         "   and (@GrupoImposto in (select value from string_split(GrupoImpostoLista, ',')) or (RTRIM(GrupoImpostoLista) = '*')) \r\n" +
                         "   and (@Destinacao in (select value from string_split(DestinacaoLista, ',')) or (RTRIM(DestinacaoLista) = '*')) \r\n" +
                         " order by Id ";
                    command.CommandText = st;
                    command.Parameters.Clear();
                    // All six inputs are trimmed before binding, so each must be non-null; a null
                    // code makes Trim throw, and the error is reported as a rule read failure.
                    command.Parameters.Add(new SqlParameter("@Filial", regra.CodFilial.Trim()));
                    command.Parameters.Add(new SqlParameter("@CFOP", regra.CodCFOP.Trim()));
                    command.Parameters.Add(new SqlParameter("@NCM", regra.CodNCM.Trim()));
                    command.Parameters.Add(new SqlParameter("@Cest", regra.CodCest.Trim()));
                    command.Parameters.Add(new SqlParameter("@GrupoImposto", regra.CodGrupoImposto.Trim()));
                    command.Parameters.Add(new SqlParameter("@Destinacao", regra.Destinacao.Trim()));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Because of top 1, this loop runs at most once and sets the rule Id and
                        // the CFOP Tributavel flag.
                        while (reader.Read())
                        {
                            achou = true;
                            regra.Id = int.Parse(reader["Id"].ToString());
                            regra.CFOPTributavel = reader["Tributavel"].ToString();
                        }
                    }

                    if (achou)
                    {
                        // Rates are looked up in ProdutosAliquotas only when the CFOP's Tributavel
                        // value is exactly "S". Otherwise each MVImposto keeps what its
                        // constructor took from the formula.
                        Boolean buscaAliquota = false;
                        if (regra.CFOPTributavel.Equals("S"))
                        {
                            buscaAliquota = true;
                        }
                        // Ler reloads the header fields and replaces Formulas on its own
                        // connection, so this method's command stays free for the BuscarAliquota
                        // calls below.
                        Ler(regra);
                        // The outer loop follows Imposto.Tipos, so regra.Impostos is built in that
                        // order no matter how the formula rows were stored, and Calcular relies on
                        // this order for the IPI, ICMS and ICMR totals that feed later taxes. The
                        // break keeps only the first formula of each type, and a type with no
                        // formula is skipped.
                        for (int i = 0; i < Imposto.Tipos.Length; i++)
                        {
                            foreach (Imposto f in regra.Formulas)
                            {
                                string st2 = Imposto.Tipos[i].C1;
                                if (st2 == f.TipoImposto)
                                {
                                    MVImposto imp = new MVImposto(f);
                                    imp.TipoContribuinte = regra.TipoContribuinte;
                                    imp.CodRegra = regra.Id.ToString();
                                    if (buscaAliquota)
                                    {
                                        BuscarAliquota(regra, imp, command);
                                    }
                                    regra.Impostos.Add(imp);
                                    break;
                                }
                            }

                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("ImpostoTributacaoDAL - Falha na integração de imposto - leitura da regra. \n" + erro.Message);
                }
            }
            return achou;
        }

        /// <summary>
        /// Fills one tax's rate, MVA, reductions, destination rate, calculation form, base tax,
        /// modality, CSTs, pauta, limits and text code from the lowest-Id ProdutosAliquotas row
        /// that is in force on regra.Data and whose lists match. It runs on the caller's command
        /// and replaces its text and parameters. If no row matches, the imposto fields stay as they
        /// were, apart from the ICMS interstate rate below.
        /// </summary>
        public static void BuscarAliquota(Modelo.Configuracao.RegraTributacao regra, MVImposto imposto, SqlCommand command)
        {
            string st = "";
            try
            {
                // Each list column accepts either an exact comma-separated element or '*', as in
                // the rule query. BETWEEN makes both ends of the validity range inclusive, so a
                // rule in force until a given day still applies on that day.
                st = "select top 1 \r\n" +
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
                     "   and (@NCM in (select value from string_split(NCMsLista, ','))                            or (RTRIM(NCMsLista) = '*')) \r\n" +
                     "   and (@Cest in (select value from string_split(CestsLista, ','))                          or (RTRIM(CestsLista) = '*')) \r\n" +
                     "   and (@Produto in (select value from string_split(ProdutosLista, ','))                    or (RTRIM(ProdutosLista) = '*')) \r\n" +
                     "   and (@MunicipioOrigem in (select value from string_split(MunicipiosOrigemLista, ','))    or (RTRIM(MunicipiosOrigemLista) = '*')) \r\n" +
                     "   and (@EstadoOrigem in (select value from string_split(EstadosOrigemLista, ','))          or (RTRIM(EstadosOrigemLista) = '*')) \r\n" +
                     "   and (@EstadoDestino in (select value from string_split(EstadosDestinoLista, ','))        or (RTRIM(EstadosDestinoLista) = '*')) \r\n" +
                     "order by Id ";
                command.CommandText = st;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Imposto", imposto.CodImposto));
                command.Parameters.Add(new SqlParameter("@Data", regra.Data));
                command.Parameters.Add(new SqlParameter("@NCM", regra.CodNCM.Trim()));
                command.Parameters.Add(new SqlParameter("@Cest", regra.CodCest.Trim()));
                command.Parameters.Add(new SqlParameter("@Produto", regra.CodProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@MunicipioOrigem", regra.CodMunicipio.Trim()));
                command.Parameters.Add(new SqlParameter("@EstadoOrigem", regra.EstadoOrigem.Trim()));
                // Every bound string is trimmed, so each of these regra fields must be non-null
                // when this runs.
                command.Parameters.Add(new SqlParameter("@EstadoDestino", regra.EstadoDestino.Trim()));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Numeric columns are parsed from text, so a NULL in any of them raises a
                        // FormatException, which is reported as a rate lookup failure.
                        imposto.Aliquota = decimal.Parse(reader["Aliquota"].ToString());
                        imposto.MVA = decimal.Parse(reader["MVA"].ToString());
                        imposto.PercReducao = decimal.Parse(reader["PercReducaoBase"].ToString());
                        imposto.AliquotaDestino = decimal.Parse(reader["AliquotaDestino"].ToString());
                        imposto.PercRedDestino = decimal.Parse(reader["PercReducaoDestino"].ToString());
                        imposto.FormaCalculo = reader["FormaCalculo"].ToString();
                        imposto.ImpostoBase = reader["ImpostoBase"].ToString();
                        imposto.ModalidadeBC = reader["ModalidadeBC"].ToString();
                        imposto.CodCSTEntrada = reader["CSTEntrada"].ToString();
                        imposto.CodCSTSaida = reader["CSTSAIDA"].ToString();
                        imposto.Pauta = decimal.Parse(reader["Pauta"].ToString());
                        imposto.VrMinimo = decimal.Parse(reader["VrMinimo"].ToString());
                        imposto.VrMaximo = decimal.Parse(reader["VrMaximo"].ToString());
                        imposto.CodRegra = regra.Id.ToString();
                        imposto.CodTexto = reader["IdTexto"].ToString();
                        // FlagCSTMandatoria stays true when the formula already carried a CST, and
                        // AjustarCST then keeps that code for IPI. A blank formula CST is replaced
                        // by the table's CST and the flag is set to false.
                        imposto.FlagCSTMandatoria = true;
                        if (imposto.CodCST.Trim().Equals(""))
                        {
                            imposto.CodCST = reader["CST"].ToString();
                            imposto.FlagCSTMandatoria = false;
                        }

                    }
                }
                // Condições especiais.
                if (imposto.CodImposto.Equals("ICMS"))
                {
                    // For ICMS between two different states, the rate is replaced by
                    // EstadoDAL.GetAliquota for the destination state, even when no
                    // ProdutosAliquotas row matched. The comparison is an exact string match on
                    // the state codes as stored on regra.
                    if (!(regra.EstadoOrigem.Equals(regra.EstadoDestino)))
                    {
                        imposto.Aliquota = Cadastro.EstadoDAL.GetAliquota(regra.EstadoDestino);
                    }
                }
            }
            catch (Exception erro)
            {
                throw new Exception("RegraTributacaoDAL - Falha na integração de imposto - busca da alíquota. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Sets CST codes on the given taxes from the CFOP and the contributor type, then gives
        /// every tax a fiscal rule code taken from its CST. The SIMPLES presence test upper-cases
        /// and trims the code, while the switch compares CodImposto exactly as stored. CFOP codes
        /// are compared untrimmed.
        /// </summary>
        public static void AjustarCST(Modelo.Configuracao.RegraTributacao regra, System.Collections.Generic.List<MVImposto> impostos)
        {
            try
            {
                Boolean simples = false;
                foreach (MVImposto imposto in impostos)
                {
                    if (imposto.CodImposto.ToUpper().Trim().Equals("SIMPLES"))
                    {
                        simples = true;
                        break;
                    }
                }

                foreach (MVImposto imposto in impostos)
                {
                    switch (imposto.CodImposto)
                    {
                        // Contributor type "1" gets 101 for CFOP 5101, 5102, 6101 and 6102, and
                        // 201 for 5401 and 6401; any other type gets 102 or 202 for the same
                        // CFOPs. The seven CFOPs in the last test set 500 whatever the type. For
                        // example, CFOP 6102 with type "2" gives 102, and a CFOP outside all the
                        // lists keeps the CST it had.
                        case "SIMPLES":
                            if ((regra.CodCFOP.Equals("5101")) || (regra.CodCFOP.Equals("5102")) || (regra.CodCFOP.Equals("6101")) || (regra.CodCFOP.Equals("6102")))
                            {
                                if (imposto.TipoContribuinte.Equals("1"))
                                {
                                    imposto.CodCST = "101";
                                }
                            }
                            if ((regra.CodCFOP.Equals("5101")) || (regra.CodCFOP.Equals("5102")) || (regra.CodCFOP.Equals("6101")) || (regra.CodCFOP.Equals("6102")))
                            {
                                if (!(imposto.TipoContribuinte.Equals("1")))
                                {
                                    imposto.CodCST = "102";
                                }
                            }
                            if ((regra.CodCFOP.Equals("5401")) || (regra.CodCFOP.Equals("6401")))
                            {
                                if (imposto.TipoContribuinte.Equals("1"))
                                {
                                    imposto.CodCST = "201";
                                }
                            }
                            if ((regra.CodCFOP.Equals("5401")) || (regra.CodCFOP.Equals("6401")))
                            {
                                if (!(imposto.TipoContribuinte.Equals("1")))
                                {
                                    imposto.CodCST = "202";
                                }
                            }
                            if ((regra.CodCFOP.Equals("5403")) || (regra.CodCFOP.Equals("5405")) || (regra.CodCFOP.Equals("5656")) || (regra.CodCFOP.Equals("5667")) ||
                                (regra.CodCFOP.Equals("6403")) || (regra.CodCFOP.Equals("6656")) || (regra.CodCFOP.Equals("6667")))
                            {
                                imposto.CodCST = "500";
                            }
                            break;
                        // ICMR and ST entries change only when the list also holds SIMPLES, using
                        // the same 201/202/500 mapping as above. The two type tests read
                        // regra.TipoContribuinte and imposto.TipoContribuinte, which Regrar sets
                        // to the same value.
                        case "ICMR":
                        case "ST":
                            if (simples)
                            {
                                if ((regra.CodCFOP.Equals("5401")) || (regra.CodCFOP.Equals("6401")))
                                {
                                    if (regra.TipoContribuinte.Equals("1"))
                                    {
                                        imposto.CodCST = "201";
                                    }
                                }
                                if ((regra.CodCFOP.Equals("5401")) || (regra.CodCFOP.Equals("6401")))
                                {
                                    if (!(imposto.TipoContribuinte.Equals("1")))
                                    {
                                        imposto.CodCST = "202";
                                    }
                                }
                                if ((regra.CodCFOP.Equals("5403")) || (regra.CodCFOP.Equals("5405")) || (regra.CodCFOP.Equals("5656")) || (regra.CodCFOP.Equals("5667")) ||
                                    (regra.CodCFOP.Equals("6403")) || (regra.CodCFOP.Equals("6656")) || (regra.CodCFOP.Equals("6667")))
                                {
                                    imposto.CodCST = "500";
                                }
                            }
                            break;
                        // IPI keeps a CST that came from its formula. Otherwise it takes the exit
                        // or entry CST loaded by BuscarAliquota, based on the first letter of
                        // Fato; a Fato starting with neither letter leaves the CST as it was.
                        case "IPI":
                            if (!imposto.FlagCSTMandatoria)
                            {
                                if (regra.Fato.StartsWith("S"))
                                {
                                    imposto.CodCST = imposto.CodCSTSaida;
                                }
                                if (regra.Fato.StartsWith("E"))
                                {
                                    imposto.CodCST = imposto.CodCSTEntrada;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    // Every tax, adjusted or not, gets a fiscal rule: LF01 by default, replaced by
                    // the CST record's rule when CSTDAL.Ler returns an empty string. This costs
                    // one CST read per tax.
                    CST cst = new CST();
                    cst.Codigo = imposto.CodCST;
                    var erro2 = Cadastro.CSTDAL.Ler(cst);
                    imposto.CodRegraFiscal = "LF01";
                    if (erro2.Equals(""))
                        imposto.CodRegraFiscal = cst.RegraFiscal.Codigo;
                }

            }
            catch (Exception erro)
            {
                throw new Exception("RegraTributacaoDAL - Falha no ajuste de CST. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Computes base, reductions and value for each entry of regra.Impostos in list order and
        /// always returns true. Local totals of IPI, ICMS, ICMS base and ICMR carry earlier results
        /// into later taxes, so a tax sees one of these amounts only if that tax came earlier in
        /// the list. The totals start at zero, so an absent IPI adds nothing.
        /// RegraNegocio.ArredondaImpostos selects rounding to two places when "S" and truncation to
        /// cents otherwise.
        /// </summary>
        public static Boolean Calcular(Modelo.Configuracao.RegraTributacao regra)
        {
            decimal ipi = 0;
            decimal icms = 0;
            decimal baseICMS = 0;
            decimal icmr = 0;
            decimal iss = 0;
            decimal pis = 0;
            decimal cofins = 0;
            decimal ii = 0;
            decimal fcp = 0;
            decimal difal = 0;

            // The item value is brought to cents first; 100.129 becomes 100.13 with rounding and
            // 100.12 with truncation. Math.Round on a decimal rounds halves to even, so 100.125
            // becomes 100.12.
            if (RegraNegocio.ArredondaImpostos == "S")
            {
                regra.Valor = Math.Round(regra.Valor, 2);
            }
            else
            {
                regra.Valor = Math.Truncate(regra.Valor * 100) / 100;
            }
            foreach (MVImposto imposto in regra.Impostos)
            {
                // MVA is set to zero for every code except ICMR. An ST entry therefore starts at
                // zero and then takes regra.MVA in its case below, while ICMR keeps the MVA from
                // BuscarAliquota unless that is zero.
                if (imposto.CodImposto.Trim() != "ICMR")
                {
                    imposto.MVA = 0;
                }
                imposto.OrigemFiscal = regra.OrigemFiscal;

                switch (imposto.CodImposto.Trim())
                {
                    // The IPI base is the item value, plus the discount when IPIDesconto is "S".
                    // In both modes o1 or o3 is the tax on the full base; the reduction is then
                    // taken off the base, the tax is recomputed, and VrRedImposto is the
                    // difference. Truncation example: base 100, rate 10 and reduction 20 give o3
                    // 10.00, VrRedBase 20.00, base 80.00, Valor 8.00 and VrRedImposto 2.00.
                    case "IPI":
                        imposto.VrBase = regra.Valor;
                        if (RegraNegocio.IPIDesconto == "S")
                        {
                            imposto.VrBase += regra.Desconto;
                        }
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            decimal o1 = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedBase = Math.Round((imposto.VrBase * imposto.PercReducao / 100), 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedImposto = o1 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            decimal o3 = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = o3 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        // ipi is added to later bases according to each tax's flag, or to FlagFCP
                        // for FCP.
                        ipi = imposto.Valor;
                        break;
                    // ICMS adds IPI to its base when FlagSomaIPI is "S" or "+", while ICMR, ISS,
                    // PIS, COFINS and II accept only "+". Its value and reduced base become the
                    // running icms and baseICMS used by the later taxes.
                    case "ICMS":
                        imposto.VrBase = regra.Valor;
                        if (imposto.FlagSomaIPI == "S" || imposto.FlagSomaIPI == "+") imposto.VrBase += ipi;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            decimal o1 = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedBase = Math.Round((imposto.VrBase * imposto.PercReducao / 100), 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedImposto = o1 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            decimal o3 = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = o3 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }

                        icms = imposto.Valor;
                        baseICMS = imposto.VrBase;
                        break;
                    // The MVA margin is added to the base before the reduction. Rounded example:
                    // value 100 with no IPI or ICMS added, MVA 40, rate 18, no reduction and
                    // earlier ICMS 18 give VrAgregado 40.00, base 140.00 and tax 25.20. Since MVA
                    // is positive, the earlier ICMS is subtracted, leaving 7.20, and 18 is kept in
                    // VrICMSFicticio. A negative result is set to zero.
                    case "ICMR":
                    case "ST":
                        imposto.VrBase = regra.Valor;
                        if (imposto.MVA == 0) imposto.MVA = regra.MVA;
                        if (imposto.FlagSomaIPI == "+") imposto.VrBase += ipi;
                        if (imposto.FlagSomaICMS == "+") imposto.VrBase += icms;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            imposto.VrAgregado = Math.Round((imposto.VrBase * imposto.MVA) / 100, 2);
                            imposto.VrBase += imposto.VrAgregado;
                            decimal o1 = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedBase = Math.Round((imposto.VrBase * imposto.PercReducao / 100), 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedImposto = o1 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            imposto.VrAgregado = Math.Truncate(imposto.VrBase * imposto.MVA) / 100;
                            imposto.VrBase += imposto.VrAgregado;
                            decimal o3 = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = o3 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        if (imposto.MVA > 0)
                        {
                            imposto.Valor -= icms;
                            imposto.VrICMSFicticio = icms;
                        }
                        if (imposto.Valor < 0) imposto.Valor = 0;
                        // VrRedImposto is recomputed here from the reduced base and PercReducao,
                        // replacing the value from the block above. In the rounding mode
                        // Math.Round has no place count, so the product is rounded to a whole
                        // number before being divided by 100.
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            imposto.VrRedImposto = Math.Round(imposto.VrBase * imposto.PercReducao) / 100;
                        }
                        else
                        {
                            imposto.VrRedImposto = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                        }

                        icmr = imposto.Valor;
                        break;
                    // ISS can add IPI, ICMS and ICMR to its base, each only on a "+" flag; unlike
                    // PIS, COFINS and II, it has no subtract option.
                    case "ISS":
                        imposto.VrBase = regra.Valor;
                        if (imposto.FlagSomaIPI == "+") imposto.VrBase += ipi;
                        if (imposto.FlagSomaICMS == "+") imposto.VrBase += icms;
                        if (imposto.FlagSomaICMR == "+") imposto.VrBase += icmr;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            decimal o1 = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedBase = Math.Round((imposto.VrBase * imposto.PercReducao / 100), 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedImposto = o1 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            decimal o3 = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = o3 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        iss = imposto.Valor;
                        break;
                    // PIS adds the discount back when PISCOFINSDesconto is "S", then applies each
                    // flag: "+" adds and "-" subtracts that running total. For example, value 1000
                    // with ICMS 180 under FlagSomaICMS "-" and rate 1.65 gives a base of 820 and,
                    // with truncation, a value of 13.53.
                    case "PIS":
                        imposto.VrBase = regra.Valor;
                        if (RegraNegocio.PISCOFINSDesconto == "S")
                        {
                            imposto.VrBase += regra.Desconto;
                        }
                        if (imposto.FlagSomaIPI == "+") imposto.VrBase += ipi;
                        if (imposto.FlagSomaICMS == "+") imposto.VrBase += icms;
                        if (imposto.FlagSomaICMR == "+") imposto.VrBase += icmr;
                        if (imposto.FlagSomaIPI == "-") imposto.VrBase -= ipi;
                        if (imposto.FlagSomaICMS == "-") imposto.VrBase -= icms;
                        if (imposto.FlagSomaICMR == "-") imposto.VrBase -= icmr;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            decimal o1 = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedBase = Math.Round((imposto.VrBase * imposto.PercReducao / 100), 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedImposto = o1 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            decimal o3 = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = o3 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        pis = imposto.Valor;
                        break;
                    // COFINS builds its base with the same rules as PIS, using its own flags and
                    // rate. Both read the ICMS total as it stands when they run, so an II entry
                    // later in the list can change ICMS without changing them.
                    case "COFINS":
                        imposto.VrBase = regra.Valor;
                        if (RegraNegocio.PISCOFINSDesconto == "S")
                        {
                            imposto.VrBase += regra.Desconto;
                        }
                        if (imposto.FlagSomaIPI == "+") imposto.VrBase += ipi;
                        if (imposto.FlagSomaICMS == "+") imposto.VrBase += icms;
                        if (imposto.FlagSomaICMR == "+") imposto.VrBase += icmr;
                        if (imposto.FlagSomaIPI == "-") imposto.VrBase -= ipi;
                        if (imposto.FlagSomaICMS == "-") imposto.VrBase -= icms;
                        if (imposto.FlagSomaICMR == "-") imposto.VrBase -= icmr;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            decimal o1 = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedBase = Math.Round((imposto.VrBase * imposto.PercReducao / 100), 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedImposto = o1 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            decimal o3 = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = o3 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        cofins = imposto.Valor;
                        break;
                    // II builds its base like PIS but has no discount option, and its value is
                    // kept in ii.
                    case "II":
                        imposto.VrBase = regra.Valor;
                        if (imposto.FlagSomaIPI == "+") imposto.VrBase += ipi;
                        if (imposto.FlagSomaICMS == "+") imposto.VrBase += icms;
                        if (imposto.FlagSomaICMR == "+") imposto.VrBase += icmr;
                        if (imposto.FlagSomaIPI == "-") imposto.VrBase -= ipi;
                        if (imposto.FlagSomaICMS == "-") imposto.VrBase -= icms;
                        if (imposto.FlagSomaICMR == "-") imposto.VrBase -= icmr;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            decimal o1 = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedBase = Math.Round((imposto.VrBase * imposto.PercReducao / 100), 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedImposto = o1 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            decimal o3 = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = o3 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        ii = imposto.Valor;
                        // After II, every ICMS entry already in the list has IPI, PIS and COFINS
                        // added to its base, and its value is recalculated. This only includes
                        // those amounts if they were calculated before II. The reduction taken
                        // off the ICMS base is added back first, so it is reduced only once.
                        foreach (MVImposto ic in regra.Impostos)
                        {
                            // The code match here is exact, without the Trim used by the switch.
                            // The running icms and baseICMS are overwritten, so FCP, DIFAL and
                            // later entries see the new figures while earlier taxes keep the old
                            // ones. Truncation example: ICMS base 80 after a reduction of 20, with
                            // IPI 10, PIS 1.65 and COFINS 7.60, becomes 119.25, and a 20 percent
                            // reduction then brings it to 95.40.
                            if (ic.CodImposto == "ICMS")
                            {
                                ic.VrBase += ic.VrRedBase + ipi + pis + cofins;
                                if (RegraNegocio.ArredondaImpostos == "S")
                                {
                                    decimal o1 = Math.Round((ic.VrBase * ic.Aliquota / 100), 2);
                                    ic.VrRedBase = Math.Round((ic.VrBase * ic.PercReducao / 100), 2);
                                    ic.VrBase -= ic.VrRedBase;
                                    ic.Valor = Math.Round((ic.VrBase * ic.Aliquota / 100), 2);
                                    ic.VrRedImposto = o1 - ic.Valor;
                                    ic.VrRedImposto = Math.Truncate(ic.VrRedImposto * 100) / 100;
                                }
                                else
                                {
                                    decimal o3 = Math.Truncate(ic.VrBase * ic.Aliquota) / 100;
                                    ic.VrRedBase = Math.Truncate(ic.VrBase * ic.PercReducao) / 100;
                                    ic.VrBase -= ic.VrRedBase;
                                    ic.Valor = Math.Truncate(ic.VrBase * ic.Aliquota) / 100;
                                    ic.VrRedImposto = o3 - ic.Valor;
                                    ic.VrRedImposto = Math.Truncate(ic.VrRedImposto * 100) / 100;
                                }
                                icms = ic.Valor;
                                baseICMS = ic.VrBase;
                            }
                        }
                        break;
                    // FCP takes the current ICMS base, which is zero if no ICMS entry came
                    // earlier, and adds IPI only when FlagFCP is "S". Rate and reduction then
                    // apply as for the other taxes.
                    case "FCP":
                        imposto.VrBase = baseICMS;
                        if (imposto.FlagFCP == "S") imposto.VrBase += ipi;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            decimal o1 = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedBase = Math.Round((imposto.VrBase * imposto.PercReducao / 100), 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedImposto = o1 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            decimal o3 = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = o3 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        fcp = imposto.Valor;
                        break;
                    // DIFAL starts from the item value, plus IPI on an "S" or "+" flag. With
                    // FlagDifal "D" the base is grossed up by dividing by 1 minus the rate, and
                    // frac falls back to 1 for a 100 percent rate to avoid dividing by zero.
                    // Example: base 100 with Valor 0 and rate 20 gives frac 0.80 and base 125.00.
                    // The value line subtracts a term that depends on the contributor type before
                    // dividing by 100.
                    case "DIFAL":
                        imposto.VrBase = regra.Valor;
                        if (imposto.FlagSomaIPI.Equals("S") || imposto.FlagSomaIPI.Equals("+")) imposto.VrBase += ipi;
                        string st = "1";
                        decimal frac = 0;
                        st = regra.TipoContribuinte;
                        if (imposto.FlagDifal == "D")
                        {
                            frac = 1 - (imposto.Aliquota / 100);
                            if (frac == 0) frac = 1;
                            if (RegraNegocio.ArredondaImpostos == "S")
                            {
                                if (st.Equals("1"))
                                {
                                    imposto.VrBase = Math.Round((((imposto.VrBase - imposto.Valor) / frac) * 100) / 100, 2);
                                    imposto.Valor = Math.Round((((imposto.VrBase * imposto.Aliquota / 100) - (imposto.Valor * 100)) / 100), 2);
                                }
                                else
                                {
                                    imposto.VrBase = Math.Round(((((imposto.VrBase - imposto.Valor) / frac) * 100) / 100), 2);
                                    imposto.Valor = Math.Round((((imposto.VrBase * imposto.Aliquota / 100) - ((imposto.VrBase * imposto.Aliquota) / 100 * 100)) / 100), 2);
                                }
                            }
                            else
                            {
                                if (st.Equals("1"))
                                {
                                    imposto.VrBase = Math.Truncate(((imposto.VrBase - imposto.Valor) / frac) * 100) / 100;
                                    imposto.Valor = Math.Truncate((imposto.VrBase * imposto.Aliquota / 100) - (imposto.Valor * 100)) / 100;
                                }
                                else
                                {
                                    imposto.VrBase = Math.Truncate(((imposto.VrBase - imposto.Valor) / frac) * 100) / 100;
                                    imposto.Valor = Math.Truncate((imposto.VrBase * imposto.Aliquota / 100) - ((imposto.VrBase * imposto.Aliquota) / 100 * 100)) / 100;
                                }
                            }
                        }
                        // With FlagDifal "F" the rate is applied to the base and the running ICMS
                        // is subtracted; base 100, rate 12 and ICMS 7 give 5.00. In every case a
                        // negative result is then set to zero, and any other flag leaves Valor as
                        // it was on entry apart from that floor.
                        if (imposto.FlagDifal == "F")
                        {
                            if (RegraNegocio.ArredondaImpostos == "S")
                            {
                                imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota) / 100, 2);
                                imposto.Valor = Math.Round(((imposto.Valor - icms) * 100) / 100, 2);
                            }
                            else
                            {
                                imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                                imposto.Valor = Math.Truncate(((imposto.Valor - icms) * 100)) / 100;
                            }
                        }
                        if (imposto.Valor < 0) imposto.Valor = 0;
                        difal = imposto.Valor;
                        break;
                    // The SIMPLES rate always comes from the branch through
                    // FilialDAL.GetAliquotaSimples, overriding anything from the formula or
                    // ProdutosAliquotas. Base, IPI addition and reduction then follow the same
                    // steps as the other taxes.
                    case "SIMPLES":
                        imposto.Aliquota = Cadastro.FilialDAL.GetAliquotaSimples(regra.CodFilial);
                        imposto.VrBase = regra.Valor;
                        if (imposto.FlagSomaIPI.Equals("S") || imposto.FlagSomaIPI.Equals("+")) imposto.VrBase += ipi;
                        if (RegraNegocio.ArredondaImpostos == "S")
                        {
                            decimal o1 = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedBase = Math.Round((imposto.VrBase * imposto.PercReducao / 100), 2);
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Round((imposto.VrBase * imposto.Aliquota / 100), 2);
                            imposto.VrRedImposto = o1 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        else
                        {
                            decimal o3 = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedBase = Math.Truncate(imposto.VrBase * imposto.PercReducao) / 100;
                            imposto.VrBase -= imposto.VrRedBase;
                            imposto.Valor = Math.Truncate(imposto.VrBase * imposto.Aliquota) / 100;
                            imposto.VrRedImposto = o3 - imposto.Valor;
                            imposto.VrRedImposto = Math.Truncate(imposto.VrRedImposto * 100) / 100;
                        }
                        difal = imposto.Valor;
                        break;
                }
            }
            // The result is always true; a failure reaches the caller only as an exception from a
            // lookup made during the loop.
            return true;
        }

        #endregion
    }
}
