/*
 * Reads, validates and writes RPA rows in SQL Server, each public method opening its own
 * connection from Modelo.Configuracao.RegraNegocio.Conexao. Ler fills a caller's RPA object in
 * place, LerViaLancamento maps a cash entry sequence to an RPA number, and VerSeExiste counts rows
 * by number. Incluir and Alterar first run Consistir, which joins the messages of the Consistir*
 * checks, then check existence, bind values through Parametrizar and execute; Excluir checks
 * existence and deletes. Each write is logged through Cadastro.LoggDAL.Incluir, and failures are
 * rethrown as a new Exception whose message starts with "RPADAL - " and keeps only the inner
 * message.
 */
using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Financeiro
{
    /// <summary>
    /// Holds only static members and no fields, so calls share no state and need no particular
    /// order.
    /// </summary>
    public class RPADAL
    {
        /// <summary>
        /// Lê uma RPA a partir do número passado.
        /// </summary>
        /// <param name="rpa">RPA lida.</param>
        /// <returns>Variável de erro</returns>
        public static string Ler(Modelo.Financeiro.RPA rpa)
        {
            string retorno = "";
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // The connection is opened before the try block, so a failure to open propagates
                // without the "RPADAL -" prefix.
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    //==================================================================================
                    string strCmd = "";
                    // Because of top 1, the read loop below runs at most once.
                    strCmd += " select top 1  ";
                    strCmd += " RPA.Numero, ";
                    strCmd += " RPA.Fornecedor, ";
                    strCmd += " Clifor.Nome, ";
                    strCmd += " Clifor.CNPJ, ";
                    // A NULL cash entry number comes back as 0 so that int.Parse succeeds;
                    // Parametrizar does the reverse and stores 0 as NULL.
                    strCmd += " coalesce(RPA.NumLancamentoCaixa, 0) as NumLancamentoCaixa, ";
                    strCmd += " RPA.Situacao, ";
                    // Maps the four known situation codes to names; any other code is passed
                    // through unchanged as its own name.
                    strCmd += " case ";
                    strCmd += "   when RPA.Situacao = 'A' then 'Aberta' ";
                    strCmd += "   when RPA.Situacao = 'L' then 'Liquidada' ";
                    strCmd += "   when RPA.Situacao = 'C' then 'Cancelada' ";
                    strCmd += "   when RPA.Situacao = 'X' then 'Externa' ";
                    strCmd += " else RPA.Situacao ";
                    strCmd += " end as SituacaoNome, ";
                    strCmd += " RPA.Data, ";
                    strCmd += " RPA.VrServico, ";
                    strCmd += " RPA.VrIR, ";
                    strCmd += " RPA.VrINSS, ";
                    strCmd += " RPA.VrSEST, ";
                    strCmd += " RPA.Valor, ";
                    strCmd += " RPA.Dependentes, ";
                    strCmd += " RPA.VrDedDep, ";
                    strCmd += " RPA.PercBaseINSS, ";
                    strCmd += " RPA.AliqINSS, ";
                    strCmd += " RPA.PercBaseIR, ";
                    strCmd += " RPA.PercBaseSEST, ";
                    strCmd += " RPA.AliqSEST, ";
                    strCmd += " RPA.VrAP, ";
                    strCmd += " RPA.Adiantamento, ";
                    strCmd += " RPA.Autorizacao, ";
                    strCmd += " RPA.VrISS, ";
                    strCmd += " RPA.PercBaseISS, ";
                    strCmd += " RPA.AliqISS, ";
                    strCmd += " RPA.DataCompetencia, ";
                    strCmd += " RPA.DataPrevista, ";
                    strCmd += " RPA.BaseIR, ";
                    strCmd += " RPA.BaseAP ";
                    // Comma join filtered on Clifor.Codigo = RPA.Fornecedor, so an RPA whose
                    // supplier has no Clifor row is reported as not existing.
                    strCmd += "   from RPA, Clifor ";
                    strCmd += "  where Numero = @Numero ";
                    strCmd += "    and Clifor.Codigo = RPA.Fornecedor ";
                    cmd.CommandText = strCmd;
                    // The number is bound as a parameter, not concatenated into the SQL text.
                    cmd.Parameters.Add(new SqlParameter("@Numero", rpa.Numero));
                    bool achou = false;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achou = true;
                            // Values go through ToString and then Parse under the current culture.
                            // A NULL in any parsed column other than NumLancamentoCaixa yields an
                            // empty string, Parse throws, and the catch reports it as a read
                            // failure.
                            rpa.Numero = int.Parse(dr["Numero"].ToString());
                            rpa.CodFornecedor = dr["Fornecedor"].ToString();
                            rpa.Situacao = dr["Situacao"].ToString();
                            rpa.SituacaoNome = dr["SituacaoNome"].ToString();
                            rpa.NumLanCaixa = int.Parse(dr["NumLancamentoCaixa"].ToString());
                            rpa.Data = DateTime.Parse(dr["Data"].ToString());
                            rpa.VrServico = decimal.Parse(dr["VrServico"].ToString());
                            rpa.VrIR = decimal.Parse(dr["VrIR"].ToString());
                            rpa.VrINSS = decimal.Parse(dr["VrINSS"].ToString());
                            rpa.VrSEST = decimal.Parse(dr["VrSEST"].ToString());
                            rpa.Valor = decimal.Parse(dr["Valor"].ToString());
                            rpa.Dependentes = decimal.Parse(dr["Dependentes"].ToString());
                            rpa.VrDedDep = decimal.Parse(dr["VrDedDep"].ToString());
                            rpa.PercBaseINSS = decimal.Parse(dr["PercBaseINSS"].ToString());
                            rpa.AliqINSS = decimal.Parse(dr["AliqINSS"].ToString());
                            rpa.PercBaseIR = decimal.Parse(dr["PercBaseIR"].ToString());
                            rpa.PercBaseSEST = decimal.Parse(dr["PercBaseSEST"].ToString());
                            rpa.AliqSEST = decimal.Parse(dr["AliqSEST"].ToString());
                            rpa.VrAP = decimal.Parse(dr["VrAP"].ToString());
                            rpa.Adiantamento = decimal.Parse(dr["Adiantamento"].ToString());
                            rpa.Autorizacao = dr["Autorizacao"].ToString();
                            rpa.VrISS = decimal.Parse(dr["VrISS"].ToString());
                            rpa.PercBaseISS = decimal.Parse(dr["PercBaseISS"].ToString());
                            rpa.AliqISS = decimal.Parse(dr["AliqISS"].ToString());
                            rpa.DataCompetencia = DateTime.Parse(dr["DataCompetencia"].ToString());
                            rpa.DataPrevista = DateTime.Parse(dr["DataPrevista"].ToString());
                            rpa.BaseIR = decimal.Parse(dr["BaseIR"].ToString());
                            rpa.BaseAP = decimal.Parse(dr["BaseAP"].ToString());
                        }
                    }
                    // achou tells an empty result from a found row; when nothing is found, rpa
                    // keeps whatever values the caller had set.
                    if (!achou)
                    {
                        retorno = "Não existe RPA " + rpa.Numero.ToString();
                    }
                }
                catch (Exception ex)
                {
                    // Only the message text is carried over; the new exception has no inner
                    // exception, so the original type and stack trace are not kept.
                    throw new Exception("RPADAL - Falha na leitura de RPA. \n" + ex.Message);
                }
                return retorno;
            }
        }
        /// <summary>
        /// Lê uma RPA a partir do número do lançamento de caixa passado.
        /// </summary>
        /// <param name="seq">Número do lançamento de caixa do RPA lida.</param>
        /// <returns>Número da RPA</returns>
        public static int LerViaLancamento(int seq)
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                int retorno = 0;
                try
                {
                    //==========================================================================
                    string strCmd = "";
                    strCmd += " select top 1  ";
                    strCmd += " RPA.Numero ";
                    strCmd += "   from RPA ";
                    strCmd += "  where SeqLancamentoCaixa = @NumeroLanCaixa ";
                    cmd.CommandText = strCmd;
                    // Only the placeholder and the parameter name have to agree; neither needs to
                    // match the column name.
                    cmd.Parameters.Add(new SqlParameter("@NumeroLanCaixa", seq));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            retorno = int.Parse(dr["Numero"].ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RPADAL - Falha na leitura de RPA via lançamento de caixa. \n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Counts rows with the given number. existe starts true and only a zero count turns it
        /// false; a query error is thrown rather than reported as false.
        /// </summary>
        public static bool VerSeExiste(int numero)
        {
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    cmd.CommandText = "select count(*) from RPA where Numero = @Numero ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Numero", numero));
                    // count(*) yields an int in SQL Server, which is the type the direct cast
                    // expects.
                    int tem = (int)cmd.ExecuteScalar();
                    if (tem == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RPADAL - Falha em ver se existe de RPA. \n" + ex.Message);
                }
                return existe;
            }

        }
        /// <summary>
        /// Método que inclui uma RPA. 
        /// </summary>
        /// <param name="rpa">RPA a ser incluída.</param>
        /// <returns>Variável de erro.</returns>
        public static string Incluir(Modelo.Financeiro.RPA rpa)
        {
            int numero = rpa.Numero;
            string msgErro = Consistir(rpa);
            if (!msgErro.Equals(""))
            {
                throw new Exception("RPADAL - Erros detectados \n" + msgErro);
            }
            // VerSeExiste runs on its own connection, separate from the insert below, so the check
            // and the insert are two distinct database calls.
            if (VerSeExiste(numero))
            {
                throw new Exception("RPADAL - Já existe a RPA.");
            }

            //--------------------------------------------------------------
            // Aqui começa o ponto de gravação em banco de dados.
            //--------------------------------------------------------------
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    // CreateCommand already ties cmd to conn, so opening the connection here is
                    // all the command needs before executing.
                    conn.Open();
                    try
                    {
                        string strCmd = "";
                        // Column list and value placeholders must stay in the same order. Every
                        // placeholder needs a parameter of the same name added by Parametrizar.
                        strCmd += " insert into RPA (  ";
                        strCmd += " RPA.Numero, ";
                        strCmd += " RPA.Fornecedor, ";
                        strCmd += " RPA.NumLancamentoCaixa, ";
                        strCmd += " RPA.Situacao,  ";
                        strCmd += " RPA.Data,  ";
                        strCmd += " RPA.VrServico, ";
                        strCmd += " RPA.VrIR, ";
                        strCmd += " RPA.VrINSS, ";
                        strCmd += " RPA.VrSEST, ";
                        strCmd += " RPA.Valor, ";
                        strCmd += " RPA.Dependentes, ";
                        strCmd += " RPA.VrDedDep, ";
                        strCmd += " RPA.PercBaseINSS, ";
                        strCmd += " RPA.AliqINSS, ";
                        strCmd += " RPA.PercBaseIR, ";
                        strCmd += " RPA.PercBaseSEST, ";
                        strCmd += " RPA.AliqSEST, ";
                        strCmd += " RPA.VrAP, ";
                        strCmd += " RPA.Adiantamento, ";
                        strCmd += " RPA.Autorizacao, ";
                        strCmd += " RPA.VrISS, ";
                        strCmd += " RPA.PercBaseISS, ";
                        strCmd += " RPA.AliqISS, ";
                        strCmd += " RPA.DataCompetencia, ";
                        strCmd += " RPA.DataPrevista, ";
                        strCmd += " RPA.BaseIR, ";
                        strCmd += " RPA.BaseAP  ";
                        strCmd += " ) values ( ";
                        strCmd += " @Numero, ";
                        strCmd += " @Fornecedor, ";
                        strCmd += " @NumLancamentoCaixa, ";
                        strCmd += " @Situacao,  ";
                        strCmd += " @Data,  ";
                        strCmd += " @VrServico, ";
                        strCmd += " @VrIR, ";
                        strCmd += " @VrINSS, ";
                        strCmd += " @VrSEST, ";
                        strCmd += " @Valor, ";
                        strCmd += " @Dependentes, ";
                        strCmd += " @VrDedDep, ";
                        strCmd += " @PercBaseINSS, ";
                        strCmd += " @AliqINSS, ";
                        strCmd += " @PercBaseIR, ";
                        strCmd += " @PercBaseSEST, ";
                        strCmd += " @AliqSEST, ";
                        strCmd += " @VrAP, ";
                        strCmd += " @Adiantamento, ";
                        strCmd += " @Autorizacao, ";
                        strCmd += " @VrISS, ";
                        strCmd += " @PercBaseISS, ";
                        strCmd += " @AliqISS, ";
                        strCmd += " @DataCompetencia, ";
                        strCmd += " @DataPrevista, ";
                        strCmd += " @BaseIR, ";
                        strCmd += " @BaseAP  ";
                        strCmd += " ) ";

                        cmd.CommandText = strCmd;
                        // Parametrizar clears the collection and adds 27 parameters, one per
                        // placeholder, including @NumLancamentoCaixa as NULL when the number is 0.
                        Parametrizar(cmd, rpa);
                        cmd.ExecuteNonQuery();
                        // The log entry is written after the insert has run. If logging throws,
                        // the row stays written but the caller receives an inclusion failure.
                        Cadastro.LoggDAL.Incluir("RPA", numero.ToString(), "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RPADAL - Falha na inclusão de RPA. \n" + ex.Message);
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Método que altera uma RPA
        /// </summary>
        /// <param name="rpa">RPA a ser alterada/.</param>
        /// <returns>Variável de erro.</returns>
        public static string Alterar(Modelo.Financeiro.RPA rpa)
        {
            int numero = rpa.Numero;
            string msgErro = Consistir(rpa);
            if (!msgErro.Equals(""))
            {
                throw new Exception("RPADAL - Erros detectados \n" + msgErro);
            }
            if (!VerSeExiste(numero))
            {
                throw new Exception("RPADAL - Não existe a RPA.");
            }
            //--------------------------------------------------------------
            // Aqui começa o ponto de gravação em banco de dados.
            //--------------------------------------------------------------
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string strCmd = "";
                        strCmd += " update RPA set  ";
                        // Numero is set from the same parameter the where clause matches on, so an
                        // update never renumbers an RPA.
                        strCmd += " Numero = @Numero, ";
                        strCmd += " Fornecedor = @Fornecedor, ";
                        strCmd += " NumLancamentoCaixa = @NumLancamentoCaixa, ";
                        strCmd += " Situacao = @Situacao,  ";
                        strCmd += " Data = @Data,  ";
                        strCmd += " VrServico = @VrServico, ";
                        strCmd += " VrIR = @VrIR, ";
                        strCmd += " VrINSS = @VrINSS, ";
                        strCmd += " VrSEST = @VrSEST, ";
                        strCmd += " Valor = @Valor, ";
                        strCmd += " Dependentes = @Dependentes, ";
                        strCmd += " VrDedDep = @VrDedDep, ";
                        strCmd += " PercBaseINSS = @PercBaseINSS, ";
                        strCmd += " AliqINSS = @AliqINSS, ";
                        strCmd += " PercBaseIR = @PercBaseIR, ";
                        strCmd += " PercBaseSEST = @PercBaseSEST, ";
                        strCmd += " AliqSEST = @AliqSEST, ";
                        strCmd += " VrAP = @VrAP, ";
                        strCmd += " Adiantamento = @Adiantamento, ";
                        strCmd += " Autorizacao = @Autorizacao, ";
                        strCmd += " VrISS = @VrISS, ";
                        strCmd += " PercBaseISS = @PercBaseISS, ";
                        strCmd += " AliqISS = @AliqISS, ";
                        strCmd += " DataCompetencia = @DataCompetencia, ";
                        strCmd += " DataPrevista = @DataPrevista, ";
                        strCmd += " BaseIR = @BaseIR, ";
                        strCmd += " BaseAP = @BaseAP  ";
                        strCmd += " where Numero = @Numero  ";
                        cmd.CommandText = strCmd;
                        // Binds the current values of rpa; the single @Numero parameter serves
                        // both the set list and the where clause.
                        Parametrizar(cmd, rpa);

                        cmd.CommandText = strCmd;
                        cmd.Connection = conn;
                        cmd.ExecuteNonQuery();
                        // As in Incluir, logging follows the update, so a logging error is
                        // reported as an update failure after the row has already changed.
                        Cadastro.LoggDAL.Incluir("RPA", numero.ToString(), "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RPADAL - Falha na alteração de RPA. \n" + ex.Message);
                    }
                    // msgErro is always empty at this point, because a non-empty validation result
                    // threw earlier.
                    return msgErro;
                }
            }
        }
        /// <summary>
        /// Método que exclui uma RPA.
        /// </summary>
        /// <param name="rpa">RPA a ser excluída.</param>
        /// <returns>Variável de erro.</returns>
        public static string Excluir(Modelo.Financeiro.RPA rpa)
        {
            string msgErro = "";
            if (!VerSeExiste(rpa.Numero))
            {
                throw new Exception("RPADAL - Não existe a RPA.");
            }
            //--------------------------------------------------------
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        // Binds the one parameter by hand rather than through Parametrizar, since
                        // only the number is needed.
                        cmd.CommandText = " delete from RPA where Numero = @NumeroEX ";
                        cmd.Parameters.Add(new SqlParameter("@NumeroEX", rpa.Numero));
                        cmd.ExecuteNonQuery();
                        // Logged with the EXCL action after the delete has run.
                        Cadastro.LoggDAL.Incluir("RPA", rpa.Numero.ToString(), "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RPADAL - Falha na exclusão de RPA. \n" + ex.Message);
                    }
                    return msgErro;
                }
            }
        }
        /// <summary>
        /// Método que consiste uma RPA.
        /// </summary>
        /// <param name="local">RPA a ser consistida.</param>
        /// <returns>Variável de erro.</returns>
        public static string Consistir(Modelo.Financeiro.RPA local)
        {
            string msgErro = "";
            try
            {
                msgErro += ConsistirNumero(local.Numero.ToString());
                msgErro += ConsistirFornecedor(local.CodFornecedor);
                // A NumLanCaixa of 0, which Parametrizar writes as NULL, is still checked here, so
                // it passes only if CaixaLancamentoDAL.Existe(0) returns true.
                msgErro += ConsistirLanCaixa(local.NumLanCaixa.ToString());
                msgErro += ConsistirSituacao(local.Situacao);
                // The three dates go through the same check with the same arguments.
                msgErro += ConsistirData(local.Data.ToString());
                msgErro += ConsistirData(local.DataPrevista.ToString());
                msgErro += ConsistirData(local.DataCompetencia.ToString());
                msgErro += ConsistirValor(local.Valor.ToString());
                msgErro += ConsistirBase(local.VrServico.ToString());
                msgErro += ConsistirBase(local.VrIR.ToString());
                msgErro += ConsistirBase(local.VrINSS.ToString());
                msgErro += ConsistirBase(local.VrSEST.ToString());
                msgErro += ConsistirBase(local.VrDedDep.ToString());
                msgErro += ConsistirBase(local.VrAP.ToString());
                msgErro += ConsistirBase(local.Adiantamento.ToString());
                msgErro += ConsistirBase(local.VrISS.ToString());
                msgErro += ConsistirBase(local.BaseIR.ToString());
                msgErro += ConsistirBase(local.BaseAP.ToString());
                msgErro += ConsistirAliq(local.PercBaseINSS.ToString());
                msgErro += ConsistirAliq(local.AliqINSS.ToString());
                msgErro += ConsistirAliq(local.PercBaseIR.ToString());
                msgErro += ConsistirAliq(local.PercBaseSEST.ToString());
                msgErro += ConsistirAliq(local.AliqSEST.ToString());
                msgErro += ConsistirAliq(local.PercBaseAP.ToString());
                msgErro += ConsistirAliq(local.AliqAP.ToString());
                msgErro += ConsistirAliq(local.PercBaseISS.ToString());
                msgErro += ConsistirAliq(local.AliqISS.ToString());
                msgErro += ConsistirDependentes(local.Dependentes.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("RPADAL - Falha na consistência de RPA. \n" + ex.Message);
            }
            return msgErro;
        }
        /// <summary>
        /// Each Consistir* helper follows one pattern: a Modelo._Util.Util result of empty text
        /// means accepted. Any other result becomes the helper's own message ending in
        /// Environment.NewLine, and the utility's text is discarded.
        /// </summary>
        public static string ConsistirNumero(string Numero)
        {

            string msgErro = "";
            if (!Modelo._Util.Util.ConsistirNum(Numero, 0).Equals(""))
            {
                msgErro = " Número inválido. " + Numero + Environment.NewLine;
            }
            return msgErro;
        }
        public static string ConsistirFornecedor(string valor)
        {
            string msgErro = "";
            // Delegates to Cadastro.CliforDAL.Existe, so this check reads the database.
            if (!Cadastro.CliforDAL.Existe(valor))
            {
                msgErro = " Fornecedor Inválido " + valor + Environment.NewLine;
            }
            return msgErro;
        }
        public static string ConsistirLanCaixa(string numero)
        {
            string msgErro = "";
            // Returns early so that text rejected by ConsistirNum never reaches int.Parse below.
            if (!Modelo._Util.Util.ConsistirNum(numero, 0).Equals(""))
            {
                return "Lançamento de Caixa Inválido " + numero + Environment.NewLine;
            }
            // Existence is checked in the database through CaixaLancamentoDAL.Existe.
            if (!CaixaLancamentoDAL.Existe(int.Parse(numero)))
            {
                msgErro = " Lançamento de Caixa Inválido " + numero + Environment.NewLine;
            }
            return msgErro;
        }
        public static string ConsistirSituacao(string valor)
        {
            string msgErro = "";
            // The allowed list matches the four codes that Ler's query maps to names.
            if (!Modelo._Util.Util.ConsistirFaixa(valor, "A|L|C|X").Equals("")) msgErro = "Situação inválida.  " + valor + Environment.NewLine;
            return msgErro;
        }
        public static string ConsistirData(string valor)
        {
            string msgErro = "";
            if (!Modelo._Util.Util.ConsistirData(valor, 7200, 7200).Equals("")) return " Data inválida. " + valor + Environment.NewLine;
            return msgErro;
        }
        public static string ConsistirValor(string valor)
        {
            string msgErro = "";
            // Differs from ConsistirBase only in passing 0.01m instead of 0 as the third argument.
            // The total Valor therefore has its own rule, while the amounts and bases share one.
            if (!Modelo._Util.Util.ConsistirNum(valor, 2, 0.01m, 999999999).Equals(""))
                msgErro = " Valor inválido.  " + valor + Environment.NewLine;
            return msgErro;
        }
        public static string ConsistirAliq(string valor)
        {
            string msgErro = "";
            // Shared by every PercBase* and Aliq* field; it passes 4 as the second argument where
            // the money checks pass 2.
            if (!Modelo._Util.Util.ConsistirNum(valor, 4, 0, 999).Equals("")) msgErro = " Alíquota inválida.  " + valor + Environment.NewLine;
            return msgErro;
        }
        public static string ConsistirBase(string valor)
        {
            string msgErro = "";
            if (!Modelo._Util.Util.ConsistirNum(valor, 2, 0, 999999999).Equals("")) msgErro = " Valor inválido.  " + valor + Environment.NewLine;
            return msgErro;
        }
        public static string ConsistirDependentes(string valor)
        {
            string msgErro = "";
            // Ler parses Dependentes with decimal.Parse, so its text may carry a fractional part,
            // which ConsistirNum receives here with 0 as the second argument.
            if (!Modelo._Util.Util.ConsistirNum(valor, 0, 0, 30).Equals("")) msgErro = " Número de dependentes inválido.  " + valor + Environment.NewLine;
            return msgErro;
        }
        /// <summary>
        /// Parametriza um comando sql com os valores de uma RPA.
        /// </summary>
        /// <param name="command">Comando a ser parametrizado.</param>
        /// <param name="rpa">RPA a ser parametrizada.</param>
        public static void Parametrizar(SqlCommand command, Modelo.Financeiro.RPA rpa)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Numero", rpa.Numero));
            command.Parameters.Add(new SqlParameter("@Fornecedor", rpa.CodFornecedor));
            command.Parameters.Add(new SqlParameter("@Situacao", rpa.Situacao));
            command.Parameters.Add(new SqlParameter("@Data", rpa.Data));
            command.Parameters.Add(new SqlParameter("@VrServico", rpa.VrServico));
            command.Parameters.Add(new SqlParameter("@VrIR", rpa.VrIR));
            command.Parameters.Add(new SqlParameter("@VrINSS", rpa.VrINSS));
            command.Parameters.Add(new SqlParameter("@VrSEST", rpa.VrSEST));
            command.Parameters.Add(new SqlParameter("@Valor", rpa.Valor));
            command.Parameters.Add(new SqlParameter("@Dependentes", rpa.Dependentes));
            command.Parameters.Add(new SqlParameter("@VrDedDep", rpa.VrDedDep));
            command.Parameters.Add(new SqlParameter("@PercBaseINSS", rpa.PercBaseINSS));
            command.Parameters.Add(new SqlParameter("@AliqINSS", rpa.AliqINSS));
            command.Parameters.Add(new SqlParameter("@PercBaseIR", rpa.PercBaseIR));
            command.Parameters.Add(new SqlParameter("@PercBaseSEST", rpa.PercBaseSEST));
            command.Parameters.Add(new SqlParameter("@AliqSEST", rpa.AliqSEST));
            command.Parameters.Add(new SqlParameter("@VrAP", rpa.VrAP));
            command.Parameters.Add(new SqlParameter("@Adiantamento", rpa.Adiantamento));
            command.Parameters.Add(new SqlParameter("@Autorizacao", rpa.Autorizacao));
            command.Parameters.Add(new SqlParameter("@VrISS", rpa.VrISS));
            command.Parameters.Add(new SqlParameter("@PercBaseISS", rpa.PercBaseISS));
            command.Parameters.Add(new SqlParameter("@AliqISS", rpa.AliqISS));
            command.Parameters.Add(new SqlParameter("@DataCompetencia", rpa.DataCompetencia));
            command.Parameters.Add(new SqlParameter("@DataPrevista", rpa.DataPrevista));
            command.Parameters.Add(new SqlParameter("@BaseIR", rpa.BaseIR));
            command.Parameters.Add(new SqlParameter("@BaseAP", rpa.BaseAP));

            // 0 stands for no cash entry and is stored as NULL; Ler's coalesce turns it back into
            // 0. Example: NumLanCaixa 0 is written as NULL and read back as 0, while 1234 is
            // written and read as 1234.
            if (rpa.NumLanCaixa == 0)
            {
                command.Parameters.Add(new SqlParameter("@NumLancamentoCaixa", DBNull.Value));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@NumLancamentoCaixa", rpa.NumLanCaixa));
            }
        }
    }

}
