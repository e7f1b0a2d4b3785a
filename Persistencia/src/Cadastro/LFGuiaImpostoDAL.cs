/*
 * Reads, lists, inserts, updates and deletes tax guide rows in the SQL Server table
 * LFGuiasImpostos, and each method opens and disposes its own connection. A guide is identified by
 * five columns: Filial, TipoImposto, CodObrigacoes, UF and MesRef. Ler, Incluir, Alterar and
 * Excluir first move MesRef to day 1 of its month, so the exact-match key lookups line up with
 * stored rows. Writes check existence with VerSeExiste, validate with the Consistir family, bind
 * values with Parametrizar, execute, and then record a LoggDAL entry. Validation problems come
 * back as message text, while database failures are rethrown as a plain Exception whose message
 * carries a method-specific prefix. GetCombo separately loads the tax adjustments of one note's
 * items into a DataSet.
 */
using FiscalBr.EFDFiscal;
using Microsoft.Data.SqlClient;
using Modelo._Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Cadastro
{
    public class LFGuiaImpostoDAL
    {
        // Ler o(a) LFGuiaImposto
        public static string Ler(Modelo.Fiscal.LFGuiaImposto local)
        {
            // Stays empty when a row is found. The caller therefore treats "" as success and any
            // other text as the not-found message.
            var retorno = "";


            // Transformar a data da guia para o primeiro dia do mês
            local.MesRef = new DateTime(year: local.MesRef.Year, month: local.MesRef.Month, day: 1);

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                // Errors from the query or from parsing are caught below and rethrown with only
                // the inner message text, so the original exception type does not reach the
                // caller.
                try
                {
                    // Builds a single-row query keyed by all five identifying columns, with each
                    // value passed as a parameter.
                    var texto = "";
                    texto += "Select top 1 ";
                    texto += " Filial, ";
                    texto += " TipoImposto, ";
                    texto += " CodObrigacoes, ";
                    texto += " UF,";
                    texto += " MesRef, ";
                    texto += " DataVencto, ";
                    texto += " CodReceita, ";
                    texto += " NumProcesso, ";
                    texto += " IndProcesso, ";
                    texto += " ValorObrig, ";
                    texto += " DescProcesso, ";
                    texto += " TxtComplementar ";
                    texto += "From LFGuiasImpostos ";
                    texto += "Where Filial = @Filial";
                    texto += " and  TipoImposto = @TipoImposto";
                    texto += " and  CodObrigacoes = @CodObrigacoes";
                    texto += " and  UF = @UF";
                    texto += " and  MesRef = @MesRef";

                    command.CommandText = texto;

                    command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
                    command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
                    command.Parameters.Add(new SqlParameter("@CodObrigacoes", local.CodObrigacoes));
                    command.Parameters.Add(new SqlParameter("@UF", local.UF));
                    command.Parameters.Add(new SqlParameter("@MesRef", local.MesRef));


                    // "top 1" yields at most one row, so the loop body runs zero times or once.
                    // The flag records which of those happened.
                    bool achou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            achou = true;

                            // Each column overwrites the matching property on the object the
                            // caller passed in, including the key columns it was searched by. On
                            // success, the same instance now holds the full stored guide.
                            local.Filial = reader["Filial"].ToString();
                            local.TipoImposto = reader["TipoImposto"].ToString();
                            local.CodObrigacoes = reader["CodObrigacoes"].ToString();
                            local.UF = reader["UF"].ToString();
                            // The date and decimal columns go through ToString and then Parse. A
                            // NULL there becomes an empty string, Parse throws, and the error
                            // surfaces through the wrapped "Falha na leitura" exception.
                            local.MesRef = DateTime.Parse(reader["MesRef"].ToString());
                            local.DataVencto = DateTime.Parse(reader["DataVencto"].ToString());
                            local.CodReceita = reader["CodReceita"].ToString();
                            local.NumProcesso = reader["NumProcesso"].ToString();
                            local.IndProcesso = reader["IndProcesso"].ToString();
                            local.ValorObrig = decimal.Parse(reader["ValorObrig"].ToString());
                            local.DescProcesso = reader["DescProcesso"].ToString();
                            local.TxtComplementar = reader["TxtComplementar"].ToString();

                        }
                    }
                    // When no row matches, the object is left as passed in, except for MesRef
                    // already being normalized. The message lists the five key values separated by
                    // slashes.
                    if (!achou)
                    {
                        retorno = "Não existe Guia de Imposto:" + local.Filial + "/" + local.TipoImposto + "/" +
                            local.CodObrigacoes + "/" + local.UF + "/" + local.MesRef.ToString();
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("LFGuiaImpostoDAL - Falha na leitura . \n" + e.Message);
                }


                return retorno;
            }
        }

        /// <summary>
        /// Metodo para carregar o cabecalho da tabela modal
        /// recuperar as guias correspondes a filial e data escolhida
        /// </summary>
        /// <param name="dataRef"></param>
        /// <param name="filial"></param>
        /// <returns></returns>
        public static List<Modelo.Fiscal.LFGuiaImposto> Listar(DateTime? dataRef = null, string filial = "", string tipoImposto = "")
        {
            List<Modelo.Fiscal.LFGuiaImposto> listaLocal = new List<Modelo.Fiscal.LFGuiaImposto>();

            // Normalizes the optional month filter to day 1, so a filter date anywhere within a
            // month selects that month's guides.
            if (dataRef.HasValue)
            {
                // Obtém o valor de DateTime
                var dataReferencia = dataRef.Value;

                // Calcula o primeiro dia do mesmo mês
                dataRef = new DateTime(dataReferencia.Year, dataReferencia.Month, 1);


            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    // Each filter is optional. A null dataRef or an empty filial or tipoImposto
                    // leaves that column unfiltered, and with no filters at all every row of the
                    // table is returned.
                    var texto = "";
                    texto += "Select  ";
                    texto += " Filial, ";
                    texto += " TipoImposto, ";
                    texto += " CodObrigacoes, ";
                    texto += " UF,";
                    texto += " MesRef, ";
                    texto += " DataVencto, ";
                    texto += " CodReceita, ";
                    texto += " NumProcesso, ";
                    texto += " IndProcesso, ";
                    texto += " ValorObrig, ";
                    texto += " DescProcesso, ";
                    texto += " TxtComplementar ";
                    texto += "From LFGuiasImpostos ";
                    // "1 = 1" lets each optional condition be appended uniformly with " and ...",
                    // whichever subset of filters is present.
                    texto += "Where 1 = 1 ";
                    if (dataRef.HasValue) texto += " and MesRef = @MesRef ";
                    if (filial != "") texto += " and Filial = @Filial ";
                    if (tipoImposto != "") texto += " and  TipoImposto = @TipoImposto ";
                    // Rows come back grouped by branch, then month, then tax type, then state.
                    texto += "Order by Filial, MesRef, TipoImposto, UF";
                    command.CommandText = texto;

                    // Parameters are added only for the filters whose conditions were appended
                    // above. The SQL placeholders and the parameter collection therefore always
                    // match.
                    if (dataRef.HasValue) texto += command.Parameters.Add(new SqlParameter("@MesRef", dataRef))?.ToString();
                    if (filial != "") command.Parameters.Add(new SqlParameter("@Filial", filial));
                    if (tipoImposto != "") command.Parameters.Add(new SqlParameter("@TipoImposto", tipoImposto));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A fresh model object is created per row, so each list entry is
                            // independent of the others.
                            var local = new Modelo.Fiscal.LFGuiaImposto();


                            local.Filial = reader["Filial"].ToString();
                            local.TipoImposto = reader["TipoImposto"].ToString();
                            local.CodObrigacoes = reader["CodObrigacoes"].ToString();
                            local.UF = reader["UF"].ToString();
                            local.MesRef = DateTime.Parse(reader["MesRef"].ToString());
                            local.DataVencto = DateTime.Parse(reader["DataVencto"].ToString());
                            local.CodReceita = reader["CodReceita"].ToString();
                            local.NumProcesso = reader["NumProcesso"].ToString();
                            local.IndProcesso = reader["IndProcesso"].ToString();
                            local.ValorObrig = decimal.Parse(reader["ValorObrig"].ToString());
                            local.DescProcesso = reader["DescProcesso"].ToString();
                            local.TxtComplementar = reader["TxtComplementar"].ToString();


                            listaLocal.Add(local);
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("LFGuiaImpostoDAL - Falha ao listar. \n" + e.Message);
                }
                // Returns an empty list, not null, when nothing matches.
                return listaLocal;
            }
        }

        // Inclusão Geral
        public static string Incluir(Modelo.Fiscal.LFGuiaImposto local)
        {
            // The existence check runs after MesRef is moved to day 1, as it is stored.
            local.MesRef = new DateTime(year: local.MesRef.Year, month: local.MesRef.Month, day: 1);
            // A duplicate key raises an exception rather than returning a message, unlike the
            // validation failures just below.
            if (VerSeExiste(local) > 0) throw new Exception("LFGuiaImpostoDAL - Já existe.");

            // Consistir concatenates one line per failed rule. Any non-empty text stops the
            // insert, and that text is returned to the caller.
            var retorno = Consistir(local);

            if (retorno != "")
                return retorno;

            // Transformar a data da guia para o primeiro dia do mês
            local.MesRef = new DateTime(year: local.MesRef.Year, month: local.MesRef.Month, day: 1);

            // Reached only after the existence check and the validation have both passed.
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();

                    try
                    {
                        command.CommandText = "insert into LFGuiasImpostos (Filial, TipoImposto, CodObrigacoes, UF, " +
                            "MesRef, DataVencto, CodReceita, " +
                            " NumProcesso, IndProcesso, ValorObrig, DescProcesso, TxtComplementar ) Values " +
                            "(@Filial, @TipoImposto, @CodObrigacoes, @UF, " +
                            "@MesRef, @DataVencto, @CodReceita, " +
                            " @NumProcesso, @IndProcesso, @ValorObrig," +
                            " @DescProcesso, @TxtComplementar ) ";

                        // Binds all twelve values. The names must match the @ placeholders in the
                        // insert text above.
                        Parametrizar(command, local);

                        command.ExecuteNonQuery();

                        // The log key uses only Filial, TipoImposto and MesRef.
                        var texto = local.Filial + "/" + local.TipoImposto + "/" + local.MesRef.ToString();
                        LoggDAL.Incluir("LFGuiaImposto", texto, "INCL", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("LFGuiaImposto - Falha na inclusão. \n" + e.Message);
                    }
                }
                // "" signals success to the caller.
                return "";
            }
        }


        public static string Alterar(Modelo.Fiscal.LFGuiaImposto local)
        {
            var retorno = "";

            local.MesRef = new DateTime(year: local.MesRef.Year, month: local.MesRef.Month, day: 1);
            // A missing guide is reported as text rather than an exception, which is the reverse
            // of Incluir's duplicate handling.
            if (VerSeExiste(local) == 0)
                return "Não existe.";

            retorno = Consistir(local);

            if (retorno != "")
                return retorno;



            // Transformar a data da guia para o primeiro dia do mês
            local.MesRef = new DateTime(year: local.MesRef.Year, month: local.MesRef.Month, day: 1);


            // The update uses the same five-column key in its Where clause and can change only the
            // non-key columns. Changing a key value therefore targets a different row and is never
            // carried out here.
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();

                    try
                    {

                        command.CommandText = "Update LFGuiasImpostos set " +
                            " DataVencto = @DataVencto, " +
                            " CodReceita = @CodReceita, " +
                            " NumProcesso = @NumProcesso, " +
                            " IndProcesso = @IndProcesso, " +
                            " ValorObrig = @ValorObrig, " +
                            " DescProcesso = @DescProcesso, " +
                            " TxtComplementar = @TxtComplementar " +
                            "Where Filial = @Filial" +
                            " and  TipoImposto = @TipoImposto" +
                            " and  CodObrigacoes = @CodObrigacoes" +
                            " and  UF = @UF" +
                            " and  MesRef = @MesRef";

                        command.Connection = conn;

                        // Parametrizar supplies all twelve parameters. The key ones feed the Where
                        // clause and the rest feed the set list.
                        Parametrizar(command, local);

                        var r = command.ExecuteNonQuery();

                        var texto = local.Filial + "/" + local.TipoImposto + "/" + local.MesRef.ToString();
                        // Logged with action code "ALTE" once the statement has run.
                        LoggDAL.Incluir("LFGuiaImposto", texto, "ALTE", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("LFGuiaImpostoDAL- Falha na alteração. \n" + e.Message);
                    }
                }
                // Still "" here, because the non-empty cases returned earlier.
                return retorno;
            }
        }


        /// <summary>
        /// Deletes by the five key columns and logs "EXCL". Returns "Não existe." when nothing
        /// matches the key, with MesRef moved to the first day of its month.
        /// </summary>
        public static string Excluir(Modelo.Fiscal.LFGuiaImposto local)
        {
            var retorno = "";

            // Normalizing before VerSeExiste and before the delete keeps both statements matching
            // the stored day-1 month.
            local.MesRef = new DateTime(year: local.MesRef.Year, month: local.MesRef.Month, day: 1);
            if (VerSeExiste(local) == 0)
                return "Não existe.";


            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        command.CommandText = "Delete from LFGuiasImpostos " +
                            " Where Filial = @Filial" +
                            " and  TipoImposto = @TipoImposto" +
                            " and  CodObrigacoes = @CodObrigacoes" +
                            " and  UF = @UF" +
                            " and  MesRef = @MesRef";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
                        command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
                        command.Parameters.Add(new SqlParameter("@CodObrigacoes", local.CodObrigacoes));
                        command.Parameters.Add(new SqlParameter("@UF", local.UF));
                        command.Parameters.Add(new SqlParameter("@MesRef", local.MesRef));

                        // Only the five key parameters are bound here, because the delete needs no
                        // other columns.
                        command.ExecuteNonQuery();

                        var texto = local.Filial + "/" + local.TipoImposto + "/" + local.MesRef.ToString();
                        // Logged with action code "EXCL", using the same key text format as the
                        // insert and update logs.
                        LoggDAL.Incluir("LFGuiaImposto", texto, "EXCL", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("LFGuiaImpostoDAL - Falha na exclusão. \n" + e.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Runs every check, without stopping at the first failure, and concatenates their outputs.
        /// Each failing check ends its message with a newline, so bad tax type and bad state
        /// together yield two lines. An empty result means every rule passed.
        /// </summary>
        public static string Consistir(Modelo.Fiscal.LFGuiaImposto local)
        {
            var retorno = "";

            retorno += ConsistirFilial(local.Filial);
            retorno += ConsistirCodImposto(local.TipoImposto);
            retorno += ConsistirCodObrigacao(local.CodObrigacoes);
            // Both dates are validated through their default string form, so the check depends on
            // how DateTime.ToString formats under the current culture.
            retorno += ConsistirData(local.MesRef.ToString());
            retorno += ConsistirEstado(local.UF);
            retorno += ConsistirData(local.DataVencto.ToString());
            retorno += ConsistirValor(local.ValorObrig.ToString());
            return retorno;
        }
        /// <summary>
        /// Both checks always run. If the branch both does not exist and lacks permission, the
        /// second assignment replaces the first, and only "Filial restrita." is returned.
        /// </summary>
        public static string ConsistirFilial(string x)
        {
            string retorno = "";
            if (!FilialDAL.Existe(x))
            {
                retorno = "Filial inválida. " + x + Environment.NewLine;
            }
            if (!FilialDAL.GetPermissao(x))
            {
                retorno = "Filial restrita. " + x + Environment.NewLine;
            }
            return retorno;
        }
        /// <summary>
        /// Blank input is accepted without a check. Otherwise, any non-empty answer from
        /// Util.ConsistirData with the arguments 72000 and 7200 counts as invalid.
        /// </summary>
        public static string ConsistirDataRef(string x)
        {
            string retorno = "";
            if (!x.Trim().Equals(""))
            {

                if (!Util.ConsistirData(x, 72000, 7200).Equals("")) retorno = "Data de emissão inválida. " + x + Environment.NewLine;
            }
            return retorno;
        }
        /// <summary>
        /// Same rule as ConsistirDataRef: blank input passes, and any text returned by
        /// Util.ConsistirData marks the date invalid.
        /// </summary>
        public static string ConsistirData(string x)
        {
            string retorno = "";
            if (!x.Trim().Equals(""))
            {

                if (!Util.ConsistirData(x, 72000, 7200).Equals("")) retorno = "Data de emissão inválida. " + x + Environment.NewLine;
            }
            return retorno;
        }


        /// <summary>
        /// Accepts only ICMS, IPI, ICMR, DIFAL or RET after trimming. The comparison is
        /// case-sensitive, so "icms" is rejected, and a null value throws at Trim.
        /// </summary>
        public static string ConsistirCodImposto(string x)
        {
            string retorno = "";
            if ((x.Trim() != "ICMS") && (x.Trim() != "IPI") && (x.Trim() != "ICMR") && (x.Trim() != "DIFAL") && (x.Trim() != "RET"))
                retorno = "Tipo de imposto inválido.  " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// The decision rests entirely on Util.IsEstado.
        /// </summary>
        public static string ConsistirEstado(string x)
        {
            var retorno = "";
            if (!Util.IsEstado(x))
                retorno = "Estado inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Passes the text to Util.ConsistirNum with the arguments 0, 0 and 999. Any non-empty
        /// answer marks the code invalid.
        /// </summary>
        public static string ConsistirCodObrigacao(string x)
        {
            string retorno = "";

            if (Util.ConsistirNum(x, 0, 0m, 999m) != "")
                retorno = "Codigo da obrigação inválido. " + x + System.Environment.NewLine;

            return retorno;
        }

        /// <summary>
        /// Uses Util.ConsistirNum with the arguments 2, 0.00 and 999999999. Any non-empty answer
        /// rejects the value.
        /// </summary>
        public static string ConsistirValor(string x)
        {
            string retorno = "";

            if (Util.ConsistirNum(x, 2, 0.00m, 999999999m) != "")
            {
                retorno = "Valor da guia inválido. " + x + System.Environment.NewLine;
            }

            return retorno;
        }


        // Verifica se LFGuiaImposto existe
        public static int VerSeExiste(Modelo.Fiscal.LFGuiaImposto local)
        {
            var retorno = 0;
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    var texto = "";
                    texto += "select count(*) ";
                    texto += "From LFGuiasImpostos ";
                    texto += "Where Filial = @Filial";
                    texto += " and  TipoImposto = @TipoImposto";
                    texto += " and  CodObrigacoes = @CodObrigacoes";
                    texto += " and  UF = @UF";
                    texto += " and  MesRef = @MesRef";

                    command.CommandText = texto;

                    command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
                    command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
                    command.Parameters.Add(new SqlParameter("@CodObrigacoes", local.CodObrigacoes));
                    command.Parameters.Add(new SqlParameter("@UF", local.UF));
                    command.Parameters.Add(new SqlParameter("@MesRef", local.MesRef));


                    // COUNT(*) comes back as a boxed int, which the cast unboxes.
                    retorno = (int)command.ExecuteScalar();
                }
                catch (Exception e)
                {
                    // Failures are rethrown with a fixed prefix followed by the inner message.
                    throw new Exception("LFGuiaImposto - Falha de Verificação de existencia de MVImpostoAjuste.\n" + e.Message);
                }


                return retorno;
            }
        }
        // Parametrizar consulta sql
        private static void Parametrizar(SqlCommand command, Modelo.Fiscal.LFGuiaImposto local)
        {
            command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
            command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
            command.Parameters.Add(new SqlParameter("@CodObrigacoes", local.CodObrigacoes));
            command.Parameters.Add(new SqlParameter("@UF", local.UF));
            command.Parameters.Add(new SqlParameter("@MesRef", local.MesRef));
            command.Parameters.Add(new SqlParameter("@DataVencto", local.DataVencto));
            command.Parameters.Add(new SqlParameter("@CodReceita", local.CodReceita));
            command.Parameters.Add(new SqlParameter("@NumProcesso", local.NumProcesso));
            command.Parameters.Add(new SqlParameter("@IndProcesso", local.IndProcesso));
            command.Parameters.Add(new SqlParameter("@ValorObrig", local.ValorObrig));
            command.Parameters.Add(new SqlParameter("@DescProcesso", local.DescProcesso));
            command.Parameters.Add(new SqlParameter("@TxtComplementar", local.TxtComplementar));


        }

        /// <summary>
        /// Preencher o cabecalho do modal
        /// </summary>
        /// <param name="idNota">id da nota no respectivo mv</param>
        /// <returns></returns>
        public static DataSet GetCombo(int idNota)
        {
            // The query walks from the note (Mv) to its items, to their taxes, and to each tax's
            // adjustments. The inner joins drop any item or tax that has no adjustment row, so
            // each result row is one adjustment.
            var sql = "";

            #region SQL carregar tudo


            // Coalesce turns missing adjustment fields into '' or 0 for the code, base, rate,
            // value, other and description columns. CodObs is returned as stored.
            sql += $@"Select Mvi.Item, Mvi.Produto, Mvi.Nome, Mvimp.Imposto, Coalesce(Mviaj.CodAjFiscal, '') as CodAjFiscal ,
				  Coalesce(Mviaj.Base, 0) as VrBase, Coalesce(Mviaj.Aliquota, 0) as Aliquota, Coalesce(Mviaj.Valor, 0) as VrImposto,
				  Coalesce(Mviaj.Outros, 0) as VrOutro, Coalesce(Mviaj.DescricaoCompl, '') as Descricao, Mviaj.CodObs from Mv inner join mvitens Mvi on Mv.seq = Mvi.SeqNota
				  inner join MVImpostos Mvimp  on Mvimp.SeqItem = Mvi.Seq inner join MVImpostosAjustes Mviaj on Mviaj.SeqMVImposto = Mvimp.Seq
				  where Mv.Seq = '{idNota}'"; 
            #endregion

            // PesquisaDAL.Pesquisar runs the SQL and fills this DataSet, which is returned to the
            // caller.
            DataSet comboDS = new DataSet();

            PesquisaDAL.Pesquisar(sql, comboDS);

            return comboDS;

        }

    }
}
