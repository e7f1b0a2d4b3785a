/*
 * Settles, reverses and validates financial titles (Conta) against cash entries (CaixaLancamento),
 * using a SqlCommand and transaction that the caller supplies. The single-title Quitacao builds
 * one cash entry from the title and updates the title's state through Alterar. It may also add a
 * pair of automatic transfer entries between cash boxes, and it may create a new title for an
 * unsettled difference. The CaixaLancamento overloads settle a list of titles from one entry: the
 * connection-owning overload validates, opens a transaction, delegates to the command overload and
 * logs only after commit. Anotacao writes rows into ContasApontamentos, and the Consistir family
 * returns concatenated, newline-terminated error text that is empty when valid.
 */
using System;
using Modelo;
using Modelo.Financeiro;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;

namespace Persistencia.Financeiro
{
    public partial class ContaDAL
    {
        #region	Métodos Auxiliares.
        /// <summary>
        /// Settles or reverses one title, with operacao choosing the branch. For a receivable
        /// (Essencia "R"), "REC" and "DCA" post a deposit and mark it settled, while "EST" posts a
        /// withdrawal and reopens it. For a payable ("P"), "REC" posts a withdrawal and any other
        /// operation reverses. The conta passed in is changed and written back, and when a
        /// difference title is created the same object ends up holding that new title. Nothing is
        /// committed here; every failure surfaces as an exception.
        /// </summary>
        public static String Quitacao(Conta conta, String operacao, SqlCommand command)
        {
            // m only carries the results of DAL calls, and every non-empty result throws, so a
            // normal return is always the empty string.
            String m = "";
            try
            {
                var cliforAtual = Cadastro.CliforDAL.Ler(conta.Clifor);
                CaixaLancamento Lan = new CaixaLancamento();
                Lan.Data = conta.DataPagamento;
                Lan.DataCompetencia = conta.DataCompetencia;
                Lan.DataCompensacao = conta.DataCompensacao;
                Lan.Caixa.Codigo = conta.Caixa.Codigo;
                // The species comes from EspecieQuitacao and falls back to the title's own Especie
                // when that code is blank.
                Lan.CodEspecie = conta.EspecieQuitacao.Codigo;
                if (Lan.CodEspecie.Trim() == "")
                {
                    Lan.CodEspecie = conta.Especie.Codigo;
                }
                Lan.Especie.Codigo = Lan.CodEspecie;
                Lan.CodNatureza = conta.Natureza.Id;
                Lan.CodCCusto = conta.CCusto.Codigo;
                // Valor is copied from VrPago here, before the reversal branches zero VrPago, so a
                // reversal entry still carries the amount that was paid.
                Lan.Valor = conta.VrPago;
                // SeqOrigem, together with the CodOrigem set below, ties the cash entry to this
                // title's number and to its receivable or payable side.
                Lan.SeqOrigem = conta.Numero;
                // dif stays zero unless FlagDiferenca is "NT" on a settling branch; a non-zero
                // value later spawns a new title for the difference.
                decimal dif = 0;

                // Each side sets a generic history and origin code first; the matching operation
                // branch then overwrites the history with a detailed one.
                if (conta.Essencia == "R")
                {
                    Lan.Historico = "Recebimento " + conta.Numero.ToString().Trim();
                    Lan.CodOrigem = "CRECEBER";
                    if (operacao == "REC")
                    {
                        Lan.Fato = "DEP";
                        Lan.Historico = "Recebimento da conta " + conta.Numero.ToString().Trim() + " de " + conta.Clifor.Nome.Trim() + " pelo Caixa " + conta.Caixa.Nome.Trim();
                        if (conta.Nota.Trim() != "")
                        {
                            Lan.Historico += " da Nota " + conta.Nota.Trim();
                        }
                        // Every detailed history ends with the current user's name taken from
                        // Comum.
                        Lan.Historico += " por " + Comum.UsuarioNome;

                        conta.Situacao = "L";
                        conta.Motivo = "P";
                        // With "AD", the gap between Valor and VrPago is absorbed into the title
                        // itself. Valor 100 paid 80 gives VrDesconto 20, paid 120 gives
                        // VrAcrescimo 20, and paid exactly 100 leaves both fields as they were.
                        if (conta.FlagDiferenca == "AD")
                        {
                            if (conta.Valor > conta.VrPago)
                            {
                                conta.VrDesconto = conta.Valor - conta.VrPago;
                            }
                            if (conta.Valor < conta.VrPago)
                            {
                                conta.VrAcrescimo = conta.VrPago - conta.Valor;
                            }
                        }
                        // With "NT", the gap is carried forward instead. Valor 100 paid 80 gives
                        // dif 20, which later becomes a new receivable of 20; paid 120 gives dif
                        // -20, which later becomes a new payable of 20.
                        if (conta.FlagDiferenca == "NT")
                        {
                            dif = conta.Valor - conta.VrPago;
                        }
                        conta.Evento = "RECEBIMENTO";
                    }

                    // DCA settles exactly like REC, but its history leaves out the cash box and
                    // the invoice.
                    if (operacao == "DCA")
                    {
                        Lan.Fato = "DEP";
                        Lan.Historico = "Recebimento da conta " + conta.Numero.ToString().Trim() + " de " + conta.Clifor.Nome.Trim() + " por " + Modelo.Cadastro.Comum.UsuarioNome;
                        conta.Situacao = "L";
                        conta.Motivo = "P";
                        if (conta.FlagDiferenca == "AD")
                        {
                            if (conta.Valor > conta.VrPago)
                            {
                                conta.VrDesconto = conta.Valor - conta.VrPago;
                            }
                            if (conta.Valor < conta.VrPago)
                            {
                                conta.VrAcrescimo = conta.VrPago - conta.Valor;
                            }
                        }
                        if (conta.FlagDiferenca == "NT")
                        {
                            dif = conta.Valor - conta.VrPago;
                        }
                        conta.Evento = "RECEBIMENTO";
                    }

                    // Reversing a receipt withdraws from the same cash box and reopens the title
                    // with situation and reason "A".
                    if (operacao == "EST")
                    {
                        Lan.Fato = "SAQ";
                        Lan.Historico = "Estorno de recebimento da conta " + conta.Numero.ToString().Trim() + " de " + conta.Clifor.Nome.Trim() + " pelo Caixa " + conta.Caixa.Nome.Trim();
                        if (conta.Nota.Trim() != "")
                        {
                            Lan.Historico += " da Nota " + conta.Nota.Trim();
                        }
                        Lan.Historico += " por " + Comum.UsuarioNome;
                        conta.Situacao = "A";
                        conta.Motivo = "A";
                        conta.Evento = "ESTORNO";
                        // Valor is rebuilt from the payment fields before they are zeroed, so this
                        // order is required. Paid 80 with VrDesconto 20 gives 80 + 20 - 0 = 100,
                        // and paid 120 with VrAcrescimo 20 gives 120 + 0 - 20 = 100.
                        conta.Valor = conta.VrPago + conta.VrDesconto - conta.VrAcrescimo;
                        conta.VrPago = 0;
                        conta.VrAcrescimo = 0;
                        conta.VrDesconto = 0;
                        conta.Evento = "ESTORNO";
                    }
                }
                if (conta.Essencia == "P")
                {
                    Lan.Historico = "Pagamento " + conta.Numero.ToString().Trim();
                    Lan.CodOrigem = "CPAGAR";
                    // Paying a payable withdraws from the cash box; the difference handling
                    // mirrors the receivable branch.
                    if (operacao == "REC")
                    {
                        Lan.Fato = "SAQ";
                        Lan.Historico = "Pagamento da conta " + conta.Numero.ToString().Trim() + " de " + conta.Clifor.Nome.Trim() + " pelo Caixa " + conta.Caixa.Nome.Trim();
                        if (conta.Nota.Trim() != "")
                        {
                            Lan.Historico += " da Nota " + conta.Nota.Trim();
                        }
                        Lan.Historico += " por " + Comum.UsuarioNome;
                        conta.Situacao = "L";
                        conta.Motivo = "P";
                        if (conta.FlagDiferenca == "AD")
                        {
                            if (conta.Valor > conta.VrPago)
                            {
                                conta.VrDesconto = conta.Valor - conta.VrPago;
                            }
                            if (conta.Valor < conta.VrPago)
                            {
                                conta.VrAcrescimo = conta.VrPago - conta.Valor;
                            }
                        }
                        if (conta.FlagDiferenca == "NT")
                        {
                            dif = conta.Valor - conta.VrPago;
                        }
                        conta.Evento = "PAGAMENTO";
                    }
                    else
                    {
                        // Every operation other than REC on a payable is handled as a reversal: a
                        // deposit back into the cash box and a reopened title with zeroed payment
                        // fields. Unlike the receivable reversal, Valor is left as stored.
                        Lan.Fato = "DEP";
                        Lan.Historico = "Estorno do pagamento da conta " + conta.Numero.ToString().Trim() + " de " + conta.Clifor.Nome.Trim() + " pelo Caixa " + conta.Caixa.Nome.Trim();
                        if (conta.Nota.Trim() != "")
                        {
                            Lan.Historico += " da Nota " + conta.Nota.Trim();
                        }
                        Lan.Historico += " por " + Comum.UsuarioNome;
                        conta.Situacao = "A";
                        conta.Motivo = "A";
                        conta.VrPago = 0;
                        conta.VrAcrescimo = 0;
                        conta.VrDesconto = 0;
                        conta.Evento = "ESTORNO";
                    }
                }
                // The cash entry is written before the title so that its Id is available for the
                // title update.
                m = CaixaLancamentoDAL.Incluir(Lan, command);
                if (m != "")
                {
                    throw new Exception("ContaDAL - Falha na gravação de lançamento de caixa na quitação.");
                }
                // The title points to this first entry only; the transfer entries written below
                // are not referenced from the title.
                conta.UltimoLancamento = Lan.Id;
                // Alterar persists the situation, reason, event and amounts set by the branch
                // above.
                m = ContaDAL.Alterar(conta, command);
                if (m != "")
                {
                    throw new Exception("ContaDAL - Falha na atualização de conta na quitação.");
                }
                // An automatic transfer runs only when all of these hold: the destination cash box
                // differs from the source, the title is a receivable, MeioPagamento is one of the
                // four listed codes, the destination code is not blank, and the entry is a
                // deposit. Because of the last condition, reversals never transfer.
                if (conta.Caixa.Codigo != conta.CaixaDestino.Codigo)
                {
                    if (conta.Essencia == "R")
                    {
                        if ((conta.EspecieQuitacao.MeioPagamento == "03")
                                || (conta.EspecieQuitacao.MeioPagamento == "04")
                                || (conta.EspecieQuitacao.MeioPagamento == "17")
                                || (conta.EspecieQuitacao.MeioPagamento == "20"))
                        {
                            if (conta.CaixaDestino.Codigo != "")
                            {
                                if (Lan.Fato == "DEP")
                                {
                                    // The same Lan object is reused twice. It first becomes a
                                    // withdrawal from the original cash box, cancelling the
                                    // deposit, and then a deposit into the destination, so the
                                    // amount moves from Caixa to CaixaDestino.
                                    Lan.Fato = "SAQ";
                                    Lan.Historico = "Transferência automática para o caixa " + conta.CaixaDestino.Codigo.Trim() + " do recebimento da conta " + conta.Numero.ToString().Trim() + " de " + conta.Clifor.Nome.Trim() + " pelo Caixa " + conta.Caixa.Nome.Trim();
                                    if (conta.Nota.Trim() != "")
                                    {
                                        Lan.Historico += " da Nota " + conta.Nota.Trim();
                                    }
                                    Lan.Historico += " por " + Comum.UsuarioNome;
                                    m = CaixaLancamentoDAL.Incluir(Lan, command);
                                    if (m != "")
                                    {
                                        throw new Exception("ContaDAL - Falha na gravação de saque para transferência automática.");
                                    }
                                    Lan.Fato = "DEP";
                                    // Lan.Caixa is switched only after the withdrawal has been
                                    // written; reordering these steps would withdraw from the
                                    // destination instead.
                                    Lan.Caixa.Codigo = conta.CaixaDestino.Codigo;
                                    Lan.Historico = "Transferência automática do caixa " + conta.Caixa.Codigo + "do recebimento da conta " + conta.Numero.ToString().Trim() + " de " + conta.Clifor.Nome.Trim() + " pelo Caixa " + conta.Caixa.Nome.Trim();
                                    if (conta.Nota.Trim() != "")
                                    {
                                        Lan.Historico += " da Nota " + conta.Nota.Trim();
                                    }
                                    Lan.Historico += " por " + Comum.UsuarioNome;
                                    m = CaixaLancamentoDAL.Incluir(Lan, command);
                                    if (m != "")
                                    {
                                        throw new Exception("ContaDAL - Falha na gravação de saque para transferência automática.");
                                    }
                                }
                            }
                        }
                    }
                }
                // The difference title reuses the conta object, overwriting its number, essence
                // and amounts, so the caller's reference describes the new title after return.
                if (dif != 0)
                {
                    // The text is built before Numero is reset, so it cites the number of the
                    // settled title.
                    conta.Texto = "Título gerado pela diferença na quitação do título " + conta.Numero.ToString().Trim();
                    conta.Texto += " por " + Comum.UsuarioNome;
                    // Incluir receives Numero 0 for the new title; the log entry below reads
                    // Numero only after Incluir has run.
                    conta.Numero = 0;
                    conta.Valor = dif;
                    // The sign of dif picks the side. On a receivable, a positive dif (paid less)
                    // stays receivable and a negative dif (paid more) becomes a payable; a payable
                    // mirrors this. Valor is always the absolute difference, so dif -20 gives
                    // Valor 20.
                    if (conta.Essencia == "R")
                    {
                        if (dif > 0)
                        {
                            conta.Essencia = "R";
                            conta.Valor = dif;
                        }
                        else
                        {
                            conta.Essencia = "P";
                            conta.Valor = -dif;
                        }
                    }
                    else
                    {
                        if (dif > 0)
                        {
                            conta.Essencia = "P";
                            conta.Valor = dif;
                        }
                        else
                        {
                            conta.Essencia = "R";
                            conta.Valor = -dif;
                        }
                    }
                    // The new title starts open, with no payment, surcharge, discount, commission
                    // or borderô.
                    conta.ValorOriginal = conta.Valor;
                    conta.Situacao = "A";
                    conta.Motivo = "A";
                    conta.VrPago = 0;
                    conta.VrAcrescimo = 0;
                    conta.VrDesconto = 0;
                    conta.Comissao = 0;
                    conta.Bordero = "";
                    m = Incluir(conta, command);
                    if (m != "")
                    {
                        throw new Exception("ContaDAL - Falha na criação de título a partir de diferença.");
                    }
                    // This log call passes command, so it runs inside the caller's transaction.
                    Cadastro.LoggDAL.Incluir("Contas", conta.Numero.ToString(), "QUIT", "", command);
                }
            }
            catch (Exception ex)
            {
                // Every inner message, including the specific ones thrown above, is wrapped with
                // this prefix.
                throw new Exception("ContaDAL - Falha na quitação. \n" + ex.Message);
            }
            return m;
        }

        /// <summary>
        /// Owns its own connection and transaction for settling every title in lan.Contas.
        /// Validation runs before any connection is opened. If the command overload throws, Commit
        /// is never reached, and disposing the uncommitted transaction rolls it back.
        /// </summary>
        public static String Quitacao(CaixaLancamento lan)
        {
            String m = CaixaLancamentoDAL.Consistir(lan);
            if (m != "")
            {
                throw new Exception(m);
            }
            using (SqlConnection oConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                oConnection.Open();
                using (SqlTransaction oTransaction = oConnection.BeginTransaction())
                {
                    using (SqlCommand command = oConnection.CreateCommand())
                    {
                        // Binding the command to the transaction makes every statement in the
                        // inner overload part of it.
                        command.Transaction = oTransaction;
                        Quitacao(lan, command);
                        oTransaction.Commit();
                        // These logs run after Commit and without a command, so they sit outside
                        // the transaction and are written only when it succeeded.
                        Cadastro.LoggDAL.Incluir("CaixaLancamento", lan.Id.ToString(), "INCL", lan.Fato + " " + lan.Valor.ToString("N2") + " Caixa " + lan.Caixa.Nome);
                        // One ALTE entry is logged per settled title, followed by one QUIT entry
                        // for the whole list.
                        foreach (Conta conta in lan.Contas) Cadastro.LoggDAL.Incluir("Contas", conta.Numero.ToString(), "ALTE", "");
                        Cadastro.LoggDAL.Incluir("Contas", "Lista", "QUIT", "");
                    }
                }
            }
            return m;
        }
        /// <summary>
        /// Writes the cash entry, then updates each title in lan.Contas inside the caller's
        /// transaction, recording before and after values in an annotation. Any failure stops the
        /// loop and throws, leaving the rollback to the caller. Consistir for lan runs only in the
        /// connection-owning overload.
        /// </summary>
        public static String Quitacao(CaixaLancamento lan, SqlCommand command)
        {
            try
            {
                String m = CaixaLancamentoDAL.Incluir(lan, command);
                if (m != "")
                {
                    throw new Exception(m);
                }
                foreach (Conta conta in lan.Contas)
                {
                    // The entry's fact sets the title state: a deposit settles it ("L") and a
                    // withdrawal reopens it ("A"). Any other fact keeps the Situacao already on
                    // the object.
                    if (lan.Fato == "DEP")
                    {
                        conta.Situacao = "L";
                    }
                    if (lan.Fato == "SAQ")
                    {
                        conta.Situacao = "A";
                    }
                    // Validation runs after Situacao is set, so the new state is the one that gets
                    // checked.
                    m = Consistir(conta);
                    if (m != "")
                    {
                        throw new Exception("ContaDAL - Erros detectados.\n" + m);
                    }
                    // A title that does not exist aborts the whole list, including entries already
                    // written through this command.
                    if (!Existe(conta.Numero))
                    {
                        throw new Exception("ContaDAL - Não existe a conta.");
                    }
                    // The stored row is read into aux before Alterar, so aux keeps the previous
                    // situation, reason, due date and value for the annotation.
                    Conta aux = new Conta();
                    aux.Numero = conta.Numero;
                    Ler(aux, command);
                    m = Alterar(conta, command);
                    if (m != "")
                    {
                        throw new Exception(m);
                    }
                    // inclui anotação
                    ContaAnotacao anotacao = new ContaAnotacao(conta);
                    anotacao.SituacaoAnterior = aux.Situacao;
                    anotacao.MotivoAnterior = aux.Motivo;
                    anotacao.DataVencimentoAnterior = aux.DataVencimento;
                    anotacao.ValorAnterior = aux.Valor;
                    Incluir(anotacao, command);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ContaDAL - Falha no pagamento via lançamento de caixa . \n" + ex.Message);
            }
            return "";
        }
        #endregion

        #region Métodos Anotação
        /// <summary>
        /// Writes one ContasApontamentos row for a title moved by a current-account entry. The
        /// previous and current columns both receive the title's present values, so the row records
        /// the state at that moment rather than a change. Data and Evento come from contaCorrente.
        /// </summary>
        public static string Anotacao(ContaCorrente contaCorrente, Conta conta, SqlCommand command)
        {
            try
            {
                ContaAnotacao anotacao = new ContaAnotacao(conta);
                anotacao.IdConta = 0;
                String sql = "";
                sql += " insert into ContasApontamentos ( ";
                sql += " NumeroConta,  ";
                sql += " Data,  ";
                sql += " Responsavel,  ";
                sql += " Evento,  ";
                sql += " Observacao,  ";
                sql += " SituacaoAnterior,  ";
                sql += " SituacaoAtual,  ";
                sql += " MotivoAnterior,  ";
                sql += " MotivoAtual, ";
                sql += " DataVencimentoAnterior,  ";
                sql += " DataVencimentoAtual,  ";
                sql += " ValorAnterior,  ";
                sql += " ValorAtual,  ";
                sql += " Clifor  ";
                sql += " ) Values ( ";
                sql += " @NumeroConta,  ";
                sql += " @Data,  ";
                sql += " @Responsavel,  ";
                sql += " @Evento,  ";
                sql += " @Observacao,  ";
                sql += " @SituacaoAnterior,  ";
                sql += " @SituacaoAtual,  ";
                sql += " @MotivoAnterior,  ";
                sql += " @MotivoAtual, ";
                sql += " @DataVencimentoAnterior,  ";
                sql += " @DataVencimentoAtual,  ";
                sql += " @ValorAnterior,  ";
                sql += " @ValorAtual,  ";
                sql += " @Clifor  ";
                sql += " ) ";
                command.CommandText = sql;
                // Parameters are cleared because the shared command may still hold parameters from
                // an earlier statement in the same transaction.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@NumeroConta", conta.Numero));
                command.Parameters.Add(new SqlParameter("@Data", contaCorrente.Data));
                // Responsavel is the logged-in user's code from Comum, not a value taken from the
                // title.
                command.Parameters.Add(new SqlParameter("@Responsavel", Comum.CodUsuario));
                command.Parameters.Add(new SqlParameter("@Evento", contaCorrente.Operacao));
                command.Parameters.Add(new SqlParameter("@Observacao", ""));
                command.Parameters.Add(new SqlParameter("@SituacaoAnterior", conta.Situacao));
                command.Parameters.Add(new SqlParameter("@SituacaoAtual", conta.Situacao));
                command.Parameters.Add(new SqlParameter("@MotivoAnterior", conta.Motivo));
                command.Parameters.Add(new SqlParameter("@MotivoAtual", conta.Motivo));
                command.Parameters.Add(new SqlParameter("@DataVencimentoAnterior", conta.DataVencimento));
                command.Parameters.Add(new SqlParameter("@DataVencimentoAtual", conta.DataVencimento));
                command.Parameters.Add(new SqlParameter("@ValorAnterior", conta.Valor));
                command.Parameters.Add(new SqlParameter("@ValorAtual", conta.Valor));
                command.Parameters.Add(new SqlParameter("@Clifor", conta.Clifor.Codigo));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("ContaDAL - Falha na gravação de anotação de conta.\n" + e.Message);
            }
            return "";
        }

        /// <summary>
        /// Writes one ContasApontamentos row comparing two snapshots of a title. The previous
        /// columns come from contaAnterior, while the current ones, plus number and Clifor, come
        /// from contaAtual. The date is today's date without time, and Evento is the operacao text
        /// passed in.
        /// </summary>
        public static string Anotacao(string operacao, Conta contaAtual, Conta contaAnterior, SqlCommand command)
        {
            try
            {
                ContaAnotacao anotacao = new ContaAnotacao(contaAtual);
                anotacao.IdConta = 0;
                String sql = "";
                sql += " insert into ContasApontamentos ( ";
                sql += " NumeroConta,  ";
                sql += " Data,  ";
                sql += " Responsavel,  ";
                sql += " Evento,  ";
                sql += " Observacao,  ";
                sql += " SituacaoAnterior,  ";
                sql += " SituacaoAtual,  ";
                sql += " MotivoAnterior,  ";
                sql += " MotivoAtual, ";
                sql += " DataVencimentoAnterior,  ";
                sql += " DataVencimentoAtual,  ";
                sql += " ValorAnterior,  ";
                sql += " ValorAtual,  ";
                sql += " Clifor  ";
                sql += " ) Values ( ";
                sql += " @NumeroConta,  ";
                sql += " @Data,  ";
                sql += " @Responsavel,  ";
                sql += " @Evento,  ";
                sql += " @Observacao,  ";
                sql += " @SituacaoAnterior,  ";
                sql += " @SituacaoAtual,  ";
                sql += " @MotivoAnterior,  ";
                sql += " @MotivoAtual, ";
                sql += " @DataVencimentoAnterior,  ";
                sql += " @DataVencimentoAtual,  ";
                sql += " @ValorAnterior,  ";
                sql += " @ValorAtual,  ";
                sql += " @Clifor  ";
                sql += " ) ";
                command.CommandText = sql;
                // As in the other overload, clearing avoids leftover parameters on the reused
                // command.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@NumeroConta", contaAtual.Numero));
                command.Parameters.Add(new SqlParameter("@Data", DateTime.Now.Date));
                command.Parameters.Add(new SqlParameter("@Responsavel", Comum.CodUsuario));
                command.Parameters.Add(new SqlParameter("@Evento", operacao));
                command.Parameters.Add(new SqlParameter("@Observacao", ""));
                command.Parameters.Add(new SqlParameter("@SituacaoAnterior", contaAnterior.Situacao));
                command.Parameters.Add(new SqlParameter("@SituacaoAtual", contaAtual.Situacao));
                command.Parameters.Add(new SqlParameter("@MotivoAnterior", contaAnterior.Motivo));
                command.Parameters.Add(new SqlParameter("@MotivoAtual", contaAtual.Motivo));
                command.Parameters.Add(new SqlParameter("@DataVencimentoAnterior", contaAnterior.DataVencimento));
                command.Parameters.Add(new SqlParameter("@DataVencimentoAtual", contaAtual.DataVencimento));
                command.Parameters.Add(new SqlParameter("@ValorAnterior", contaAnterior.Valor));
                command.Parameters.Add(new SqlParameter("@ValorAtual", contaAtual.Valor));
                command.Parameters.Add(new SqlParameter("@Clifor", contaAtual.Clifor.Codigo));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("ContaDAL - Falha na gravação de apontamento de conta.\n" + e.Message);
            }
            return "";
        }
        #endregion

        #region Métodos Consistir
        /// <summary>
        /// Runs every field check and concatenates their messages. Each check returns either
        /// nothing or one newline-terminated line, so the result lists all failures at once instead
        /// of stopping at the first. Several checks call other DALs' Existe methods to look values
        /// up.
        /// </summary>
        public static String Consistir(Conta conta)
        {
            String m = "";
            try
            {
                // Numbers and dates are passed as their ToString text because each single-field
                // check takes a string and validates it with the _Util helpers.
                m += ConsistirNumero(conta.Numero.ToString());
                m += ConsistirDataVenc(conta.DataVencimento.ToString());
                m += ConsistirSituacao(conta.Situacao);
                m += ConsistirPrazo(conta.Prazo.ToString());
                m += ConsistirValor(conta.Valor.ToString());
                m += ConsistirClifor(conta.Clifor.Codigo);
                m += ConsistirCarteira(conta.CodCarteira);
                m += ConsistirFilial(conta.Filial.Codigo);
                m += ConsistirParcela(conta.Parcela.ToString());
                m += ConsistirNatureza(conta.Natureza.Id);
                m += ConsistirVendedor(conta.CodVendedor);
                m += ConsistirEspecie(conta.Especie.Codigo);
                m += ConsistirCCusto(conta.CCusto.Codigo);
                m += ConsistirPosicao(conta.Posicao);
                m += ConsistirPercJuros(conta.PercJuros.ToString());
                m += ConsistirDiasPermanencia(conta.DiasPermanencia.ToString());
                m += ConsistirTaxaAdministrativa(conta.TaxaAdminist.ToString());
                m += ConsistirDescontoIncond(conta.DescIncondicional.ToString());
                m += ConsistirVarFinanceira(conta.VrVariacao.ToString());
                m += ConsistirComissao(conta.Comissao.ToString());
                m += ConsistirPercMulta(conta.PercMulta.ToString());
                m += ConsistirDataEmissao(conta.DataEmissao.ToString());
                m += ConsistirDataCompetencia(conta.DataCompetencia.ToString());
                m += ConsistirDataEmissaoBoleto(conta.DataEmissaoBoleto.ToString());
                m += ConsistirDocumento(conta.Documento);
                m += ConsistirTexto(conta.Texto);
                m += ConsistirNumInterno(conta.NumInterno);
                m += ConsistirNumExterno(conta.NumExterno);
                m += ConsistirCodigoBarra(conta.CodigoBarra);
                m += ConsistirTic(conta.Tic);
                m += ConsistirRemessa(conta.Remessa.ToString());
                m += ConsistirPixQRCode(conta.PixQRCode);
                // The header is added only when at least one check failed, so an empty result
                // still means the title is valid.
                if (m != "")
                    m = "ContaDAL - Consistência geral de conta\n" + m;
            }
            catch (Exception e)
            {
                throw new Exception("ContaDAL - Falha na consistência de conta. \n" + e.Message);
            }
            return m;
        }

        /// <summary>
        /// Every single-field check follows one pattern: it returns empty on success, or a message
        /// with the rejected value and a newline, so Consistir can concatenate the results.
        /// </summary>
        public static String ConsistirNumero(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 99999999) != "")
                m = "Id inválido. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirDataVenc(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirData(x, 20000, 20000) != "")
                m = "Data de vencimento inválida. " + x + Environment.NewLine;
            return m;
        }

        /// <summary>
        /// Consistir does not run this check, nor ValorPago, ValorMinimo, EspecieRecebedora,
        /// Transacao or Bordero; each has to be called directly.
        /// </summary>
        public static String ConsistirDataCompensacao(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirData(x, 20000, 20000) != "")
                m = "Data de compensação inválida. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirSituacao(String x)
        {
            String m = "";
            // Accepted values are those listed in Conta.Situacoes.
            if (Modelo._Util.Util.ConsistirFaixa(x, Conta.Situacoes) != "")
                m = "Situação inválida. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirValor(String x)
        {
            String m = "";
            // The lower bound passed here is 0.01, so a zero title value is rejected, whereas
            // ConsistirValorPago passes 0 and accepts an unpaid amount.
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0.01M, 999999999) != "")
                m = "Valor inválido. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirValorPago(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999) != "")
                m = "Valor inválido. " + x + Environment.NewLine;
            return m;
        }

        /// <summary>
        /// Checks that a receipt is not below the allowed discount. Both strings must first pass
        /// numeric validation, and the method returns at the first failure. The percentage limit is
        /// clamped to 0..100 and written back to RegraNegocio, so the shared setting stays clamped
        /// afterwards.
        /// </summary>
        public static String ConsistirValorMinimo(String valorRecebido, String valor)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirNum(valorRecebido, 2, 0, 999999999) != "")
                return "Valor recebido inválido. " + valorRecebido + Environment.NewLine;
            if (Modelo._Util.Util.ConsistirNum(valor, 2, 0, 999999999) != "")
                return "Valor do título inválido. " + valor + Environment.NewLine;
            if (RegraNegocio.PercMaxDescRecebimento > 100)
            {
                RegraNegocio.PercMaxDescRecebimento = 100;
            }
            if (RegraNegocio.PercMaxDescRecebimento < 0)
            {
                RegraNegocio.PercMaxDescRecebimento = 0;
            }
            // For example, valor 200 with a limit of 10 gives 200 * 90 / 100 = 180, so 179.99 is
            // rejected and 180 passes. A limit of 0 requires the full value, and a limit of 100
            // accepts anything from zero.
            Decimal valorMinimo = decimal.Parse(valor) * (100 - RegraNegocio.PercMaxDescRecebimento) / 100;
            if (decimal.Parse(valorRecebido) < valorMinimo)
                return "Valor recebido menor que o mínimo exigido. " + valorRecebido + Environment.NewLine;
            return m;
        }

        public static String ConsistirPrazo(String x)
        {
            String m = "";
            // Unlike the other numeric checks, no bounds are passed here.
            if (Modelo._Util.Util.ConsistirNum(x, 0) != "")
                m = "Prazo inválido. " + x + Environment.NewLine;
            return m;
        }

        /// <summary>
        /// Existence checks delegate to the matching DAL; Carteira, Natureza, Vendedor, Especie and
        /// CCusto follow the same pattern.
        /// </summary>
        public static String ConsistirClifor(String x)
        {
            String m = "";
            if (!Cadastro.CliforDAL.Existe(x))
            {
                m = "Clifor inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        public static String ConsistirCarteira(String x)
        {
            String m = "";
            if (!Cadastro.CarteiraDAL.Existe(x))
            {
                m = "Carteira inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        public static String ConsistirNatureza(String x)
        {
            String m = "";
            if (!Cadastro.NaturezaDAL.Existe(x))
            {
                m = "Natureza inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        /// <summary>
        /// Both checks run. When both fail, the second assignment replaces the first, so the
        /// returned text is the restriction message.
        /// </summary>
        public static String ConsistirFilial(String x)
        {
            String m = "";
            if (!Cadastro.FilialDAL.Existe(x))
            {
                m = "Filial inválida. " + x + Environment.NewLine;
            }
            if (!Cadastro.FilialDAL.GetPermissao(x))
            {
                m = "Filial restrita. " + x + Environment.NewLine;
            }
            return m;
        }

        public static String ConsistirParcela(String x)
        {
            String m = "";
            if (!Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999).Equals(""))
            {
                m = "Parcela inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        public static String ConsistirVendedor(String x)
        {
            String m = "";
            if (!Cadastro.VendedorDAL.Existe(x))
            {
                m = "Vendedor inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        public static String ConsistirEspecie(String x)
        {
            String m = "";
            if (!Cadastro.EspecieDAL.Existe(x))
            {
                m = "Espécie inválida. " + x + Environment.NewLine;
            }
            return m;
        }
        /// <summary>
        /// Works like ConsistirEspecie but also rejects codes "05" and "15" for receiving or
        /// paying; that test runs only after the species is known to exist.
        /// </summary>
        public static String ConsistirEspecieRecebedora(String x)
        {
            String m = "";
            if (!Cadastro.EspecieDAL.Existe(x))
            {
                return "Espécie inválida. " + x + Environment.NewLine;
            }
            else if (x == "05" || x == "15")
            {
                return "Espécie inválida para recebimento ou pagamento. " + x + Environment.NewLine;
            }
            return m;
        }

        public static String ConsistirCCusto(String x)
        {
            String m = "";
            if (!Cadastro.CCustoDAL.Existe(x))
            {
                m = "C de Custo inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        public static String ConsistirPosicao(String x)
        {
            String m = "";
            // Accepted values are those listed in Conta.Posicoes.
            if (Modelo._Util.Util.ConsistirFaixa(x, Conta.Posicoes) != "")
                m = "Posição inválida.  " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirPercJuros(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 9999999) != "")
                m = "Percentual de juros diarios inválido. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirDiasPermanencia(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999) != "")
                m = "Dias de permanência inválida. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirTaxaAdministrativa(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 999) != "")
                m = "Taxa administrativa inválida. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirDescontoIncond(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 100) != "")
                m = "Desconto incondicional inválid0. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirVarFinanceira(String x)
        {
            String m = "";
            // Variation may be negative, so the lower bound passed is -9999999.
            if (Modelo._Util.Util.ConsistirNum(x, 2, -9999999, 9999999) != "")
                m = "Variação financeira inválida. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirPercMulta(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 999) != "")
                m = "Multa por atraso inválida. " + x + Environment.NewLine;
            return m;
        }

        /// <summary>
        /// Free-text fields use ConsistirAlfaBranco with a length limit: 1024 here, 18 for
        /// Documento and Bordero, and 12 for Tic.
        /// </summary>
        public static String ConsistirTexto(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 1024) != "")
                m = "Texto inválido. " + x.Trim() + Environment.NewLine;
            return m;
        }

        public static String ConsistirDataEmissao(String x)
        {
            String m = "";
            // A blank string skips the date check, which makes the emission date optional.
            if (!x.Trim().Equals(""))
            {
                if (Modelo._Util.Util.ConsistirData(x, 72000, 7200) != "")
                    m = "Data de emissão inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        public static String ConsistirDataCompetencia(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirData(x, 7200, 7200) != "")
                m = "Data de competência inválida. " + x + Environment.NewLine;
            return m;
        }

        /// <summary>
        /// Follows the same optional rule as the emission date, but passes a different second range
        /// argument.
        /// </summary>
        public static String ConsistirDataEmissaoBoleto(String x)
        {
            String m = "";
            if (!x.Trim().Equals(""))
            {
                if (Modelo._Util.Util.ConsistirData(x, 72000, 1) != "")
                    m = "Data de emissão do boleto inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        public static String ConsistirDocumento(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 18) != "")
                m = "Documento inválido. " + x.Trim() + Environment.NewLine;
            return m;
        }

        public static String ConsistirTic(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 12) != "")
                m = "Tic inválido. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirTransacao(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999999) != "")
                m = "Transação inválido. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirComissao(String x)
        {
            String m = "";
            // The commission bounds accept negative values, down to -99999999.
            if (Modelo._Util.Util.ConsistirNum(x, 2, -99999999, 9999999) != "")
                m = "Valor da comissão inválido. " + x + Environment.NewLine;
            return m;
        }

        public static String ConsistirBordero(String x)
        {
            String m = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 18) != "")
                m = "Borderô inválido. " + x + Environment.NewLine;
            return m;
        }
        #endregion
    }
}
