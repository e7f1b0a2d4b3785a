/*
 * Data access for Conta records in SQL Server. It binds a Conta's fields as command parameters and
 * counts or purges liquidated accounts older than a date. The purge first detaches or deletes
 * every row in other tables that points at those accounts, all inside one transaction. Other
 * methods load annotation rows from ContasApontamentos for one account or for a list of accounts,
 * check whether any account refers to a given SeqNota, and find an account number by Fantasma or
 * NumExterno before handing the filled Conta back through Ler. Each public method opens its own
 * connection from RegraNegocio.Conexao, and most failures are rethrown as a new Exception whose
 * message starts with "ContaDAL - " followed by the inner message.
 */
using Modelo._Util;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Persistencia.Configuracao;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;

namespace Persistencia.Financeiro
{
    public partial class ContaDAL
    {
        /// <summary>
        /// Fills a command with every Conta column for an insert or update. Parameters are cleared
        /// first, so one command can be reused for many accounts without names clashing. Every
        /// string field, and the nested Clifor, Especie, Natureza, Filial and CCusto objects, must
        /// be non-null, because Trim and member access run on them unconditionally. Strings are
        /// sent trimmed, so "ABC  " is stored as "ABC".
        /// </summary>
        private static void Parametrizar(SqlCommand command, Conta conta)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Numero", conta.Numero));
            command.Parameters.Add(new SqlParameter("@Essencia", conta.Essencia.Trim()));
            command.Parameters.Add(new SqlParameter("@Clifor", conta.Clifor.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Carteira", conta.CodCarteira.Trim()));
            command.Parameters.Add(new SqlParameter("@Vendedor", conta.CodVendedor.Trim()));
            command.Parameters.Add(new SqlParameter("@Especie", conta.Especie.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Natureza", conta.Natureza.Id.Trim()));
            command.Parameters.Add(new SqlParameter("@CodFilial", conta.Filial.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Parcela", conta.Parcela));
            command.Parameters.Add(new SqlParameter("@Situacao", conta.Situacao.Trim()));
            command.Parameters.Add(new SqlParameter("@Motivo", conta.Motivo.Trim()));
            command.Parameters.Add(new SqlParameter("@Posicao", conta.Posicao.Trim()));
            command.Parameters.Add(new SqlParameter("@DataVencimento", conta.DataVencimento));
            command.Parameters.Add(new SqlParameter("@Prazo", conta.Prazo));
            command.Parameters.Add(new SqlParameter("@Valor", conta.Valor));
            command.Parameters.Add(new SqlParameter("@VrPago", conta.VrPago));
            command.Parameters.Add(new SqlParameter("@VrCancelado", conta.VrCancelado));
            command.Parameters.Add(new SqlParameter("@VrDesconto", conta.VrDesconto));
            command.Parameters.Add(new SqlParameter("@VrAcrescimo", conta.VrAcrescimo));
            command.Parameters.Add(new SqlParameter("@VrVariacao", conta.VrVariacao));
            command.Parameters.Add(new SqlParameter("@Comissao", conta.Comissao));
            command.Parameters.Add(new SqlParameter("@NumInterno", conta.NumInterno.Trim()));
            command.Parameters.Add(new SqlParameter("@NumExterno", conta.NumExterno.Trim()));
            command.Parameters.Add(new SqlParameter("@Documento", conta.Documento.Trim()));
            command.Parameters.Add(new SqlParameter("@DescIncondicional", conta.DescIncondicional));
            // The SQL parameter name differs from the property: the rate in PercJuros is sent as
            // @TaxaPermanencia.
            command.Parameters.Add(new SqlParameter("@TaxaPermanencia", conta.PercJuros));
            command.Parameters.Add(new SqlParameter("@DiasPermanencia", conta.DiasPermanencia));
            command.Parameters.Add(new SqlParameter("@TaxaAdminist", conta.TaxaAdminist));
            command.Parameters.Add(new SqlParameter("@FlagEmitido", conta.FlagEmitido.Trim()));
            command.Parameters.Add(new SqlParameter("@Tic", conta.Tic.Trim()));
            command.Parameters.Add(new SqlParameter("@Bordero", conta.Bordero.Trim()));
            command.Parameters.Add(new SqlParameter("@Texto", conta.Texto.Trim()));
            command.Parameters.Add(new SqlParameter("@Liberacao", conta.Liberacao.Trim()));
            command.Parameters.Add(new SqlParameter("@LiberacaoUsuario", conta.LiberacaoUsuario.Trim()));
            command.Parameters.Add(new SqlParameter("@DataEmissao", conta.DataEmissao));
            command.Parameters.Add(new SqlParameter("@DataCompetencia", conta.DataCompetencia));
            command.Parameters.Add(new SqlParameter("@DataEmissaoBoleto", conta.DataEmissaoBoleto));
            command.Parameters.Add(new SqlParameter("@FormaReajuste", conta.FormaReajuste.Trim()));
            command.Parameters.Add(new SqlParameter("@VrIndexado", conta.VrIndexado));
            // DataVencOriginal is bound to @DataVencimentoOriginal, another case where the
            // property and parameter names differ.
            command.Parameters.Add(new SqlParameter("@DataVencimentoOriginal", conta.DataVencOriginal));
            command.Parameters.Add(new SqlParameter("@ValorOriginal", conta.ValorOriginal));
            command.Parameters.Add(new SqlParameter("@VrDespesas", conta.VrDespesas));
            command.Parameters.Add(new SqlParameter("@CCusto", conta.CCusto.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@PercMulta", conta.PercMulta));
            command.Parameters.Add(new SqlParameter("@CodigoBarra", conta.CodigoBarra.Trim()));
            // SeqNota and Indice pass through Util.GetDBNull, unlike the other fields, so that
            // helper decides what is sent for them. SeqNota takes its value from SeqMV.
            command.Parameters.Add(new SqlParameter("@SeqNota", Util.GetDBNull<int>(conta.SeqMV)));
            command.Parameters.Add(new SqlParameter("@Indice", Util.GetDBNull<string>(conta.Indice.Trim())));

            // An account whose trimmed Situacao is exactly "A" always gets null payment and
            // compensation dates, whatever the object holds. For example, "A " trims to "A" and
            // clears both dates, while "L" sends conta.DataPagamento and conta.DataCompensacao
            // unchanged.
            if (conta.Situacao.Trim().Equals("A") == true)
            {
                command.Parameters.Add(new SqlParameter("@DataPagamento", DBNull.Value));
                command.Parameters.Add(new SqlParameter("@DataCompensacao", DBNull.Value));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@DataPagamento", conta.DataPagamento));
                command.Parameters.Add(new SqlParameter("@DataCompensacao", conta.DataCompensacao));
            }

            // Remessa and PixQRCode are passed as they are, without trimming.
            command.Parameters.Add(new SqlParameter("@Remessa", conta.Remessa));
            command.Parameters.Add(new SqlParameter("@PixQRCode", conta.PixQRCode));
            // The user column comes from the static Modelo.Cadastro.Comum.CodUsuario, not from the
            // Conta, so it records whoever is logged in when the command is built.
            command.Parameters.Add(new SqlParameter("@Usuario", Modelo.Cadastro.Comum.CodUsuario));
        }

        /// <summary>
        /// Counts accounts with Situacao 'L' whose DataPagamento falls before the given day. It
        /// uses the same criteria as Limpar, so it can report how many Contas rows a purge with the
        /// same date would delete.
        /// </summary>
        public static int Contar(DateTime data)
        {
            int result = 0;
            using (var cnn = new SqlConnection(RegraNegocio.Conexao))
            using (var cmd = cnn.CreateCommand())
            {
                try
                {
                    cnn.Open();
                    string s = "select count(*)\r\n" +
                            "  from Contas (ReadUncommitted)\r\n" +
                            "where Contas.Situacao = 'L'";
                    // The comparison is strict and data.Date drops the time of day. An account
                    // paid at any moment on the given day is therefore not counted; only payments
                    // up to the previous day qualify.
                    s += " and DataPagamento < @Data ";
                    cmd.CommandText = s;
                    cmd.Parameters.Add(new SqlParameter("@Data", data.Date));
                    // count(*) comes back from SQL Server as an int, so the direct cast matches
                    // the scalar type.
                    result = (int)cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {

                    throw new Exception("ContaDAL - Falha na contagem de Contas liquidadas. " + "\n" + ex.Message);
                }
                return result;
            }
        }

        /// <summary>
        /// Deletes liquidated accounts paid before the given day, using the same criteria as
        /// Contar. Every step runs in one transaction on one connection. Rows that refer to the
        /// accounts are handled first: Comissoes, Cheques and both ContratosNotasTerceirosParcelas
        /// columns get their references set to null, and ContasApontamentos and
        /// ContasCorrentesContas rows are deleted. Only then are the Contas rows removed, so no
        /// surviving row is left pointing at a deleted account. Returns an empty string on success.
        /// </summary>
        public static string Limpar(DateTime data)
        {
            // result is only a buffer for each SQL statement in turn; its last contents are never
            // returned.
            string result = "";
            using (var cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                cnn.Open();
                using (var trans = cnn.BeginTransaction())
                using (var cmd = cnn.CreateCommand())
                {
                    // The command must be enlisted in the transaction before any statement runs;
                    // without this, SqlClient refuses to execute on a connection that has a
                    // pending transaction.
                    cmd.Transaction = trans;
                    // The @Data parameter is added once and shared by all seven statements,
                    // because only CommandText changes between executions.
                    cmd.Parameters.Add(new SqlParameter("@Data", data.Date));

                    try
                    {

                        result = " update Comissoes ";
                        result += "    set IdConta = null ";
                        result += "   where Comissoes.IdConta in ( ";
                        // Each subquery re-selects the accounts with the same Situacao and
                        // DataPagamento filter. Inside the transaction, the set stays the same for
                        // every step until the final delete.
                        result += "         select Contas.Numero from Contas where Situacao = 'L' and DataPagamento < @Data) ";
                        cmd.CommandText = result;
                        cmd.ExecuteNonQuery();

                        result = " update Cheques ";
                        result += "    set NumFinanceiro = null ";
                        result += "   where Cheques.NumFinanceiro in ( ";
                        result += "         select Contas.Numero from Contas where Situacao = 'L' and DataPagamento < @Data) ";
                        cmd.CommandText = result;
                        cmd.ExecuteNonQuery();

                        result = " update ContratosNotasTerceirosParcelas ";
                        result += "    set ContaReceber = null ";
                        result += "   where ContratosNotasTerceirosParcelas.ContaReceber in ( ";
                        result += "         select Contas.Numero from Contas where Situacao = 'L' and DataPagamento < @Data) ";
                        cmd.CommandText = result;
                        cmd.ExecuteNonQuery();

                        result = " update ContratosNotasTerceirosParcelas ";
                        result += "    set ContaPagar = null ";
                        result += "   where ContratosNotasTerceirosParcelas.ContaPagar in ( ";
                        result += "         select Contas.Numero from Contas where Situacao = 'L' and DataPagamento < @Data) ";
                        cmd.CommandText = result;
                        cmd.ExecuteNonQuery();

                        result = " delete from ContasApontamentos ";
                        result += "   where ContasApontamentos.NumeroConta in ( ";
                        result += "         select Contas.Numero from Contas where Situacao = 'L' and DataPagamento < @Data) ";
                        cmd.CommandText = result; cmd.ExecuteNonQuery();

                        result = " delete from ContasCorrentesContas ";
                        result += "   where ContasCorrentesContas.Conta in ( ";
                        result += "         select Contas.Numero from Contas where Situacao = 'L' and DataPagamento < @Data) ";
                        cmd.CommandText = result; cmd.ExecuteNonQuery();

                        // The accounts themselves are deleted last. Running this earlier would
                        // empty the subqueries above, and the dependent rows would be left behind,
                        // still pointing at removed numbers.
                        cmd.CommandText = " delete from Contas " +
                                               " where Situacao = 'L' and DataPagamento < @Data ";
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // When the exception leaves the using block, the transaction is disposed
                        // without a commit, so SqlTransaction rolls back every earlier update and
                        // delete.
                        throw new Exception("ContaDAL - Falha na limpeza de contas. " + "\n" + ex.Message);
                    }

                    // Commit is reached only after all seven statements have succeeded.
                    trans.Commit();

                    // Loggar
                    Cadastro.LoggDAL.Incluir("Contas", "Coleção", "LIMPEZA", "Limpeza de contas liquidadas anteriores a " + data.ToString("dd/MM/yyyy"));

                    return "";
                }
            }
        }

        /// <summary>
        /// Appends the annotation rows of one account, in Numero order, to conta.Anotacoes. The
        /// list is not cleared first, so calling this twice on the same object adds each row twice.
        /// conta.Anotacoes must exist, and every new ContaAnotacao must already have a Clifor
        /// object, because Clifor.Codigo is assigned directly.
        /// </summary>
        public static void AgregarAnotacoes(Conta conta)
        {
            using (var cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                cnn.Open();

                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;

                try
                {
                    var qry = " select \r\n" +
                                      "     Numero,\r\n" +
                                      "     NumeroConta,\r\n" +
                                      "     Data,\r\n" +
                                      "     Responsavel,\r\n" +
                                      "     Evento,\r\n" +
                                      "     Observacao,\r\n" +
                                      "     SituacaoAnterior,\r\n" +
                                      "     SituacaoAtual,\r\n" +
                                      "     MotivoAnterior,\r\n" +
                                      "     MotivoAtual,\r\n" +
                                      "     DataVencimentoAnterior,\r\n" +
                                      "     DataVencimentoAtual,\r\n" +
                                      "     ValorAnterior,\r\n" +
                                      "     ValorAtual,\r\n" +
                                      "     Clifor\r\n" +
                                    " from ContasApontamentos (ReadUncommitted)";
                    qry += " where NumeroConta = @Id ";
                    qry += " order by Numero ";

                    cmd.CommandText = qry;
                    cmd.Parameters.Clear();
                    // Only conta.Numero is read from the Conta to filter the rows.
                    cmd.Parameters.Add(new SqlParameter("@Id", conta.Numero));

                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // A new object is created for each row, so every entry added to the
                            // list is independent of the others.
                            var cAnotacoes = new ContaAnotacao();

                            cAnotacoes.Id = Modelo._Util.Util.ConverteParaInteiro(dr["Numero"]);
                            cAnotacoes.IdConta = Modelo._Util.Util.ConverteParaInteiro(dr["NumeroConta"]);
                            cAnotacoes.Data = Modelo._Util.Util.ConverteParaData(dr["Data"]);
                            cAnotacoes.IdResponsavel = Modelo._Util.Util.ConverteParaString(dr["Responsavel"]);
                            cAnotacoes.IdEvento = Modelo._Util.Util.ConverteParaString(dr["Evento"]);
                            cAnotacoes.Observacao = Modelo._Util.Util.ConverteParaString(dr["Observacao"]);
                            cAnotacoes.SituacaoAnterior = Modelo._Util.Util.ConverteParaString(dr["SituacaoAnterior"]);
                            cAnotacoes.SituacaoAtual = Modelo._Util.Util.ConverteParaString(dr["SituacaoAtual"]);
                            cAnotacoes.MotivoAnterior = Modelo._Util.Util.ConverteParaString(dr["MotivoAnterior"]);
                            cAnotacoes.MotivoAtual = Modelo._Util.Util.ConverteParaString(dr["MotivoAtual"]);
                            cAnotacoes.DataVencimentoAnterior = Modelo._Util.Util.ConverteParaData(dr["DataVencimentoAnterior"]);
                            cAnotacoes.DataVencimentoAtual = Modelo._Util.Util.ConverteParaData(dr["DataVencimentoAtual"]);
                            cAnotacoes.ValorAnterior = Modelo._Util.Util.ConverteParaDecimal(dr["ValorAnterior"]);
                            cAnotacoes.ValorAtual = Modelo._Util.Util.ConverteParaDecimal(dr["ValorAtual"]);
                            cAnotacoes.Clifor.Codigo = Modelo._Util.Util.ConverteParaString(dr["Clifor"]);

                            conta.Anotacoes.Add(cAnotacoes);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha na agregação de apontamentos. " + "\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads annotations for many accounts in a single query and returns them as one flat list.
        /// Nothing is attached to any Conta here. Rows are ordered by NumeroConta and then Numero,
        /// so each account's annotations arrive together and in sequence. Callers can group them by
        /// IdConta.
        /// </summary>
        public static List<ContaAnotacao> AgregarAnotacoes(List<int> listaContasNumeros)
        {
            // The using declaration keeps the connection open until the method returns, which
            // covers both the reader loop and the return.
            using var cnn = new SqlConnection(RegraNegocio.Conexao);
            SqlCommand cmd = cnn.CreateCommand();
            cmd.Connection = cnn;

            try
            {
                // The IN list is built by joining the integers as text rather than passing
                // parameters, so its length grows with the list. For example, [3, 7, 9] becomes
                // "in (3, 7, 9)". An empty list produces "in ()", which SQL Server rejects, and
                // the call then ends in the wrapped exception.
                var qry = " select \r\n" +
                                  "     Numero,\r\n" +
                                  "     NumeroConta,\r\n" +
                                  "     Data,\r\n" +
                                  "     Responsavel,\r\n" +
                                  "     Evento,\r\n" +
                                  "     Observacao,\r\n" +
                                  "     SituacaoAnterior,\r\n" +
                                  "     SituacaoAtual,\r\n" +
                                  "     MotivoAnterior,\r\n" +
                                  "     MotivoAtual,\r\n" +
                                  "     DataVencimentoAnterior,\r\n" +
                                  "     DataVencimentoAtual,\r\n" +
                                  "     ValorAnterior,\r\n" +
                                  "     ValorAtual,\r\n" +
                                  "     Clifor\r\n" +
                                  " from ContasApontamentos (ReadUncommitted)\r\n" +
                                  " where NumeroConta in (" + string.Join(", ", listaContasNumeros) + ")";
                qry += " order by NumeroConta, Numero ";

                cmd.CommandText = qry;
                cmd.Parameters.Clear();

                // The connection opens inside the try, so a failure to connect is also wrapped
                // with the ContaDAL message.
                cnn.Open();

                List<ContaAnotacao> listaContasAnotacoes = new List<ContaAnotacao>();

                using (var dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        var cAnotacoes = new ContaAnotacao();

                        cAnotacoes.Id = Modelo._Util.Util.ConverteParaInteiro(dr["Numero"]);
                        cAnotacoes.IdConta = Modelo._Util.Util.ConverteParaInteiro(dr["NumeroConta"]);
                        cAnotacoes.Data = Modelo._Util.Util.ConverteParaData(dr["Data"]);
                        cAnotacoes.IdResponsavel = Modelo._Util.Util.ConverteParaString(dr["Responsavel"]);
                        cAnotacoes.IdEvento = Modelo._Util.Util.ConverteParaString(dr["Evento"]);
                        cAnotacoes.Observacao = Modelo._Util.Util.ConverteParaString(dr["Observacao"]);
                        cAnotacoes.SituacaoAnterior = Modelo._Util.Util.ConverteParaString(dr["SituacaoAnterior"]);
                        cAnotacoes.SituacaoAtual = Modelo._Util.Util.ConverteParaString(dr["SituacaoAtual"]);
                        cAnotacoes.MotivoAnterior = Modelo._Util.Util.ConverteParaString(dr["MotivoAnterior"]);
                        cAnotacoes.MotivoAtual = Modelo._Util.Util.ConverteParaString(dr["MotivoAtual"]);
                        cAnotacoes.DataVencimentoAnterior = Modelo._Util.Util.ConverteParaData(dr["DataVencimentoAnterior"]);
                        cAnotacoes.DataVencimentoAtual = Modelo._Util.Util.ConverteParaData(dr["DataVencimentoAtual"]);
                        cAnotacoes.ValorAnterior = Modelo._Util.Util.ConverteParaDecimal(dr["ValorAnterior"]);
                        cAnotacoes.ValorAtual = Modelo._Util.Util.ConverteParaDecimal(dr["ValorAtual"]);
                        cAnotacoes.Clifor.Codigo = Modelo._Util.Util.ConverteParaString(dr["Clifor"]);

                        listaContasAnotacoes.Add(cAnotacoes);
                    }
                }

                return listaContasAnotacoes;

            }
            catch (Exception ex)
            {
                throw new Exception("ContaDAL - Falha na agregação de apontamentos. " + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Returns true when at least one account has SeqNota equal to the given number, and false
        /// when the count is zero.
        /// </summary>
        public static bool ExisteFinanceiro(int numero)
        {
            // The method starts from true and switches to false only when the count is exactly
            // zero.
            bool result = true;
            using (var cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                cnn.Open();

                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;

                try
                {
                    var qry = "select count(*) from Contas (ReadUncommitted) where SeqNota = @Numero ";
                    cmd.CommandText = qry;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Numero", numero));
                    int iReg = (int)cmd.ExecuteScalar();
                    if (iReg == 0)
                    {
                        result = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha em ver se existe financeiro de uma nota. " + "\n" + ex.Message);
                }
                return result;
            }
        }

        /// <summary>
        /// Finds an account by its Fantasma number and returns it fully loaded through Ler, or null
        /// when no account matches.
        /// </summary>
        public static Conta LerPorFantasma(string numeroFantasma)
        {
            try
            {
                // Pegar o Código
                long numConta = 0;

                using (var cnn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    cnn.Open();

                    Microsoft.Data.SqlClient.SqlCommand cmd = cnn.CreateCommand();
                    cmd.Connection = cnn;

                    // Fantasma matches either exactly or with its leading zeros removed. Zeros are
                    // turned into spaces, the leading spaces are trimmed, and the remaining spaces
                    // go back to zeros. For example, "001020" becomes "  1 2 ", then "1 2 ", then
                    // "1020". This keeps inner and trailing zeros while dropping the leading ones.
                    var qry = "select numero as Numero\r\n" +
                                        "from contas                        \r\n" +
                                        "where REPLACE(LTRIM(REPLACE( Contas.Fantasma, '0', ' ')),' ', '0') = @Fantasma  or Contas.Fantasma = @Fantasma";

                    cmd.CommandText = qry;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Fantasma", numeroFantasma));

                    using (var dr = cmd.ExecuteReader())
                    {
                        // If several rows match, each read overwrites numConta. The last row
                        // returned wins, and with no order by clause, which row comes last is not
                        // fixed.
                        while (dr.Read())
                        {
                            numConta = Modelo._Util.Util.ConverteParaInteiro64(dr["Numero"]);
                        }
                    }
                }

                // 0 is the "not found" value: numConta keeps it when the reader returns no rows.
                if (numConta == 0) return null;

                // Ler a conta
                Conta conta = new Conta();

                // The number is read as a 64-bit value but stored in the int Numero. A value
                // outside the int range would not survive this unchecked cast unchanged.
                conta.Numero = (int)numConta;

                // Ler reports failure by returning a non-blank message instead of throwing. That
                // message is turned into an exception here, and the outer catch then wraps it a
                // second time with its own prefix.
                string erro = Ler(conta);
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(erro) == false)
                    throw new Exception("ContaDAL - Falha na leitura da conta. " + "\n" + erro);

                return conta;
            }
            catch (Exception ex)
            {
                throw new Exception("ContaDAL - Falha na consulta de conta por numero fantasma. " + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Works like LerPorFantasma, but matches NumExterno exactly, with no zero stripping. It
        /// returns null when nothing matches, and the last matching row wins if there are several.
        /// </summary>
        public static Conta LerPorNossoNumero(string nossoNumero)
        {
            try
            {
                // Pegar o Código
                long numConta = 0;

                using (var cnn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    cnn.Open();

                    Microsoft.Data.SqlClient.SqlCommand cmd = cnn.CreateCommand();
                    cmd.Connection = cnn;

                    var qry = "select Numero as Numero\r\n" +
                                        "from Contas                        \r\n" +
                                        "where Contas.NumExterno = @NumExterno";
                    cmd.CommandText = qry;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@NumExterno", nossoNumero));

                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            numConta = Modelo._Util.Util.ConverteParaInteiro64(dr["Numero"]);
                        }
                    }
                }

                // As in LerPorFantasma, a numConta still at 0 means no row was found.
                if (numConta == 0) return null;

                // Ler a conta
                var conta = new Conta();

                conta.Numero = (int)numConta;

                // Any non-blank text returned by Ler is treated as an error and rethrown inside
                // the outer wrapper.
                string erro = Ler(conta);
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(erro) == false)
                    throw new Exception("ContaDAL - Falha na leitura da conta. " + "\n" + erro);

                return conta;
            }
            catch (Exception ex)
            {
                throw new Exception("ContaDAL - Falha na consulta de conta por numero fantasma. " + "\n" + ex.Message);
            }
        }
    }
}
