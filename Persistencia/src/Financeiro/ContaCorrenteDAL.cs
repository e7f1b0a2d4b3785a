/*
 * Keeps a current account of advances for each Clifor code as link rows: ContasCorrentesCaixas
 * ties cash entries to the code, and ContasCorrentesContas ties settled bills to it. No balance is
 * stored; GetScript, GetSaldo, GetPainel and the per-order queries add up DEP deposits, SAQ
 * withdrawals and applied bill amounts each time they run. Writers either open their own
 * connection and transaction, or reuse a caller's SqlCommand so that the cash entry and its link
 * row commit together. Consistir checks that the Clifor exists before a link is written, and
 * caught database errors are rethrown as Exception with the class name at the front of the
 * message.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Financeiro
{
    /// <summary>
    /// Has only static members and keeps no state between calls; each method opens a connection
    /// from RegraNegocio.Conexao or works through the SqlCommand passed in.
    /// </summary>
    public class ContaCorrenteDAL
    {
        /// <summary>
        /// Fills conta in place from three queries in a row on one connection: totals, linked
        /// bills, then linked cash entries. conta.IdClifor must be set before the call. Returns an
        /// empty string on success, or a message when the Clifor has no row.
        /// </summary>
        public static string Ler(ContaCorrente conta)
        {
            string erro = "";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    // busca dos dados do clifor
                    string cmd = "";

                    // GetScript supplies the column list and "from Clifor" but no select keyword,
                    // so the caller adds it here, and top 1 limits the result to a single row.
                    cmd += " select top 1 ";
                    cmd += GetScript();
                    cmd += "   where CLifor.Codigo = @Codigo ";

                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", conta.IdClifor));

                    // Stays false when the Clifor code matches no row, which ends the read before
                    // the link lists are touched.
                    bool achou = false;

                    using (SqlDataReader r = command.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            achou = true;

                            conta.IdClifor = r["Codigo"].ToString();
                            conta.CliforNome = r["CliforNome"].ToString();
                            // Each total is coalesced to 0 in GetScript, so a Clifor with no
                            // movements parses as zero and not as an empty value.
                            conta.ValorRecebido = decimal.Parse(r["Depositos"].ToString());
                            conta.ValorRemetido = decimal.Parse(r["Saques"].ToString());
                            conta.ValorAplicado = decimal.Parse(r["Aplicado"].ToString());
                            // Saldo is deposits minus withdrawals and ignores the applied amount.
                            conta.Saldo = conta.ValorRecebido - conta.ValorRemetido;
                            conta.SaldoAAplicar = (conta.ValorRecebido - conta.ValorRemetido);
                            // Applied bills move the balance toward zero whichever side it is on.
                            // Example: deposits 500, withdrawals 200, applied 300 gives 300, then
                            // 300 - 300 = 0; deposits 100, withdrawals 400, applied 300 gives
                            // -300, then -300 + 300 = 0.
                            if (conta.SaldoAAplicar > 0)
                            {
                                conta.SaldoAAplicar -= conta.ValorAplicado;
                            }
                            else
                            {
                                conta.SaldoAAplicar += conta.ValorAplicado;
                            }
                        }
                    }

                    // The link lists are left as they were when no row is found, because the
                    // method returns before they are cleared.
                    if (!achou)
                    {
                        return "Não existe a conta corrente. ";
                    }

                    // busca dos dados das contas pagas
                    conta.Contas.Clear();

                    cmd = "";

                    cmd += " select ";
                    cmd += "   ContasCorrentesContas.Conta ";
                    cmd += "  from ContasCorrentesContas ";
                    cmd += "  where ContasCorrentesContas.Clifor = @CodClifor ";

                    // The same command object is reused, so the text and parameters are replaced
                    // before each query.
                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodClifor", conta.IdClifor));

                    using (SqlDataReader r = command.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            int id = int.Parse(r["Conta"].ToString());

                            conta.Contas.Add(id);
                        }
                    }

                    // busca dos dados dos lancamentos
                    conta.Lancamentos.Clear();

                    cmd = "";

                    cmd += " select ";
                    cmd += "   ContasCorrentesCaixas.LancamentoCaixa ";
                    // The join to CaixaLancamentos lists only links whose cash entry row still
                    // exists.
                    cmd += "  from ContasCorrentesCaixas, CaixaLancamentos ";
                    cmd += "  where ContasCorrentesCaixas.Clifor = @IdClifor ";
                    cmd += "    and CaixaLancamentos.Numero = ContasCorrentesCaixas.LancamentoCaixa ";

                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@IdClifor", conta.IdClifor));

                    using (SqlDataReader r = command.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            conta.Lancamentos.Add(r["LancamentoCaixa"].ToString());
                        }
                    }

                    // define o status
                    conta.Status = "A";
                    conta.StatusNome = "Aberto";

                    // The account counts as closed only when nothing is left to apply and at least
                    // one cash entry is linked. A new Clifor with zero totals and no entries
                    // therefore stays open.
                    if (conta.SaldoAAplicar == 0)
                    {
                        if (conta.Lancamentos.Count > 0)
                        {
                            conta.Status = "F";
                            conta.StatusNome = "Fechado";
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any database or parse error is wrapped with the class name, so callers get
                    // one exception type with the inner message added to the text.
                    throw new Exception("ContaCorrenteDAL - Falha na leitura de conta corrente. " + ex.Message);
                }

                return erro;
            }
        }

        /// <summary>
        /// Records a single advance: the cash entry is validated, then the Clifor is checked, then
        /// the entry and its link row are written in one transaction. Both validation failures
        /// throw before any connection is opened.
        /// </summary>
        public static string Incluir(ContaCorrente conta, CaixaLancamento lancamento)
        {
            // Id is reset and the origin is forced to ADIANT on the caller's object, so a reused
            // lancamento is always inserted as a new advance entry.
            lancamento.Id = 0;
            lancamento.CodOrigem = "ADIANT";

            // An empty string from CaixaLancamentoDAL.Consistir means the entry passed; any text
            // is the list of problems.
            string erro = CaixaLancamentoDAL.Consistir(lancamento);

            if (erro != "")
            {
                throw new Exception("ContaCorrenteDAL - Erros detectados na inclusão de lançamento.\n" + erro);
            }

            erro = Consistir(conta);

            if (erro != "")
            {
                throw new Exception("ContaCorrenteDAL - Erros detectados no conta corrente.\n" + erro);
            }

            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();

                    // Both inserts share this transaction. If either throws, Commit is never
                    // reached and disposing the SqlTransaction rolls back the cash entry too.
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;

                            // Must run before the link insert, because that insert reads
                            // lancamento.Id as it stands after this call.
                            erro += CaixaLancamentoDAL.Incluir(lancamento, command);

                            Incluir(conta, lancamento, command);

                            transaction.Commit();
                            // The log entry is written only after Commit, so a rolled-back advance
                            // leaves no log.
                            LoggDAL.Incluir("ContaCorrente", "Lançamento de conta corrente " + lancamento.Id.ToString() + lancamento.Historico.Trim(), "INCL", "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Validation errors thrown above are outside this try and reach the caller
                // unwrapped, while write errors are wrapped here.
                throw new Exception("ContaCorrenteDAL - Falha na gravação de lançamento de adiantamento.\n" + ex.Message);
            }

            return erro;
        }

        /// <summary>
        /// Records a batch of advances in one transaction, each linked to the Clifor named in its
        /// own CodClifor. Every entry is validated before the connection opens, and any failure
        /// inside the loop rolls back the whole batch.
        /// </summary>
        public static string Incluir(IList<CaixaLancamento> lancamentos)
        {
            string erro = "";

            // Messages are added together, so the exception reports the problems of every entry at
            // once, not just the first.
            foreach (CaixaLancamento l in lancamentos)
            {
                erro += CaixaLancamentoDAL.Consistir(l);
            }

            if (erro != "")
            {
                throw new Exception("ContaCorrenteDAL - Erros detectados na lista de lançamento.\n" + erro);
            }

            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();

                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;

                            // Entries are written in list order on the shared command; each link
                            // insert follows its own cash insert so it picks up that entry's Id.
                            foreach (CaixaLancamento l2 in lancamentos)
                            {
                                l2.Id = 0;
                                // Unlike the single-entry overload, a non-blank CodOrigem supplied
                                // by the caller is kept, and only a blank one becomes ADIANT.
                                l2.CodOrigem = Util.StringVaziaNulaEmBranco(l2.CodOrigem) ? "ADIANT" : l2.CodOrigem;

                                erro += CaixaLancamentoDAL.Incluir(l2, command);

                                // A ContaCorrente is built only to carry the Clifor code into
                                // Consistir and the link insert; it is not read from the database.
                                ContaCorrente conta = new ContaCorrente();
                                conta.IdClifor = l2.CodClifor;

                                // The Clifor check runs inside the transaction after the cash
                                // insert, so an unknown code throws and rolls back that insert and
                                // all earlier ones in the batch.
                                erro = ContaCorrenteDAL.Consistir(conta);

                                if (erro != "")
                                {
                                    throw new Exception("ContaCorrenteDAL - Erros detectados no conta corrente de lista de lançamentos.\n" + erro);
                                }
                                Incluir(conta, l2, command);
                            }

                            transaction.Commit();
                            LoggDAL.Incluir("ContaCorrente", "Lista de conta corrente em lista", "INCL", "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ContaCorrenteDAL - Falha na gravação de lista de lançamento de adiantamento.\n" + ex.Message);
            }

            // Any non-empty Clifor check throws, so a normal return always yields an empty string.
            return erro;
        }

        /// <summary>
        /// Writes the link row tying a cash entry to a Clifor on the caller's command, so it joins
        /// whatever transaction the caller set on it. It always returns an empty string or throws.
        /// </summary>
        public static string Incluir(ContaCorrente conta, CaixaLancamento lancamento, SqlCommand command)
        {
            try
            {
                string cmd = "";

                cmd += " insert into ContasCorrentesCaixas ( ";
                cmd += " Clifor, ";
                cmd += " LancamentoCaixa ";
                cmd += " ) values ( ";
                cmd += " @IdClifor, ";
                cmd += " @IdLancamentoCaixa ";
                cmd += " )";

                command.CommandText = cmd;
                // Clearing drops parameters left by the caller's previous statement on the same
                // command, so only these two are bound.
                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@IdClifor", conta.IdClifor));
                // lancamento.Id must already hold the saved cash entry number; this method does
                // not insert the entry itself.
                command.Parameters.Add(new SqlParameter("@IdLancamentoCaixa", lancamento.Id));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ContaCorrenteDAL - Falha na gravação de lançamento. \n" + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Flips each bill in the list between open and settled-by-advance inside one transaction,
        /// adding or removing its link row to match. The list decides the direction for each bill
        /// by its current Situacao, so passing a bill twice reverses the first change.
        /// </summary>
        public static string IncluirAplicacao(ContaCorrente contaCorrente, List<Conta> lista)
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;

                        try
                        {
                            // A failure on any bill rolls back the changes already made to earlier
                            // bills in the list.
                            foreach (Conta conta in lista)
                            {
                                // An open bill (A) is settled against the advance; any other
                                // Situacao is treated as an earlier application and reverted.
                                if (conta.Situacao == "A")
                                {
                                    conta.Situacao = "L";
                                    conta.Motivo = "D";
                                    // The amount paid is the face value less the discount.
                                    // Example: Valor 150 and VrDesconto 20 give VrPago 130, and
                                    // that 130 counts as applied in GetScript and GetSaldo.
                                    conta.VrPago = (conta.Valor - conta.VrDesconto);
                                    conta.VrDesconto = conta.VrDesconto;
                                    // The payment date comes from the current account, not from
                                    // the bill.
                                    conta.DataPagamento = contaCorrente.Data;

                                    // The bill update runs first; the command text is replaced
                                    // afterwards for the link insert.
                                    ContaDAL.Alterar(conta, command);

                                    string c = "";

                                    c += " insert into ContasCorrentesContas ( ";
                                    c += " Clifor, ";
                                    c += " Conta ";
                                    c += " ) values ( ";
                                    c += " @IdClifor, ";
                                    c += " @IdConta ";
                                    c += " )";

                                    command.CommandText = c;
                                    command.Parameters.Clear();

                                    command.Parameters.Add(new SqlParameter("@IdConta", conta.Numero));
                                    // The link uses the Clifor attached to the bill, not
                                    // contaCorrente, so each bill is linked to its own Clifor.
                                    command.Parameters.Add(new SqlParameter("@IdClifor", conta.Clifor.Codigo));

                                    command.ExecuteNonQuery();
                                }
                                else
                                {
                                    // Reverting reopens the bill and zeroes both paid and
                                    // discount, so an earlier discount is not kept.
                                    conta.Situacao = "A";
                                    conta.Motivo = "A";
                                    conta.VrPago = 0;
                                    conta.VrDesconto = 0;

                                    ContaDAL.Alterar(conta, command);

                                    string c = "";

                                    // Removes only the link for this bill and Clifor pair; links
                                    // for other bills are untouched.
                                    c += " delete from ContasCorrentesContas ";
                                    c += "  where Clifor = @IdClifor ";
                                    c += "    and Conta =  @IdConta ";

                                    command.CommandText = c;
                                    command.Parameters.Clear();

                                    command.Parameters.Add(new SqlParameter("@IdConta", conta.Numero));
                                    command.Parameters.Add(new SqlParameter("@IdClifor", conta.Clifor.Codigo));

                                    command.ExecuteNonQuery();
                                }
                            }

                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            // The exception leaves the using blocks without Commit, so disposing
                            // the transaction rolls back every bill changed in this call.
                            throw new Exception("ContaCorrenteDAL - Falha nas aplicações de conta corrente. \n" + ex.Message);
                        }
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the Clifor exists, otherwise the message from
        /// ConsistirClifor.
        /// </summary>
        public static string Consistir(ContaCorrente conta)
        {
            string erro = "";

            try
            {
                // A null IdClifor throws NullReferenceException on Trim, which the catch below
                // wraps.
                erro += ConsistirClifor(conta.IdClifor.Trim());

                return erro;
            }
            catch (Exception ex)
            {
                throw new Exception("ContaCorrenteDAL - Falha na consistência de conta corrente. " + ex.Message);
            }
        }

        /// <summary>
        /// Existence is checked on the trimmed code, but the message shows x untrimmed and ends
        /// with a newline so several messages can be joined.
        /// </summary>
        public static string ConsistirClifor(string x)
        {
            string erro = "";

            if (!CliforDAL.Existe(x.Trim()))
            {
                erro = "Código de clifor inválido. " + x + Environment.NewLine;
            }

            return erro;
        }

        /// <summary>
        /// A blank value is accepted as no reference. Otherwise it must first pass
        /// Util.ConsistirNum, then match an existing receivable (R), and only the first failing
        /// check is reported.
        /// </summary>
        public static string ConsistirSeqCReceber(string x)
        {
            string erro = "";

            if (!x.Trim().Equals(""))
            {
                // The format check comes first so int.Parse on the next line is reached only for
                // text that passed it.
                if (!Util.ConsistirNum(x, 0).Equals("")) return "Número de conta inválido ou não formatado. " + x + Environment.NewLine;
                if (!ContaDAL.Existe(int.Parse(x), "R")) return "Número do Contas a Receber inválido. " + x + Environment.NewLine;
            }

            return erro;
        }
        /// <summary>
        /// Same checks as ConsistirSeqCReceber, but the number must match a payable (P).
        /// </summary>
        public static string ConsistirSeqCPagar(string x)
        {
            string erro = "";

            if (!x.Trim().Equals(""))
            {
                if (!Util.ConsistirNum(x, 0).Equals("")) return "Número de conta inválido ou não formatado. " + x + Environment.NewLine;
                if (!ContaDAL.Existe(int.Parse(x), "P")) return "Número do Contas a Pagar inválido. " + x + Environment.NewLine;
            }

            return erro;
        }

        /// <summary>
        /// A blank value is accepted. Otherwise the value must pass the number format check and
        /// then match an existing cash entry.
        /// </summary>
        public static string ConsistirLanCaixa(string x)
        {
            string erro = "";

            if (!x.Trim().Equals(""))
            {
                if (!Util.ConsistirNum(x, 0).Equals("")) return "Número de lançamento de caixa inválido ou não formatado. " + x + Environment.NewLine;
                if (!CaixaLancamentoDAL.Existe(int.Parse(x))) return "Número do lançamento de caixa inválido. " + x + Environment.NewLine;
            }

            return erro;
        }

        /// <summary>
        /// Returns one row for every Clifor, including those with no movements, whose totals come
        /// back as 0 through the coalesce calls in GetScript.
        /// </summary>
        public static DataSet GetLista()
        {
            DataSet ds = new DataSet();

            string cmd = " select ";
            cmd += GetScript();

            // PesquisaDAL.Pesquisar fills ds with the results; no parameters are passed.
            PesquisaDAL.Pesquisar(cmd, ds, null);

            return ds;
        }

        public static DataSet GetLista(string clifor)
        {
            DataSet ds = new DataSet();

            string cmd = " select ";
            cmd += GetScript();
            // The code is trimmed and put inside a SQL literal, with each single quote doubled so
            // it stays part of the text.
            cmd += " where Clifor.Codigo = '" + clifor.Trim().Replace("'", "''") + "' ";

            PesquisaDAL.Pesquisar(cmd, ds, null);

            return ds;
        }

        /// <summary>
        /// Fills selecao.contas with one summary line per Clifor that has at least one link row of
        /// either kind, filtered by open/closed status, open bills and a minimum balance. The
        /// status and open-bill filters run in SQL; the minimum balance runs in C# on the
        /// recomputed figure.
        /// </summary>
        public static void GetPainel(ContaCorrenteSelecao selecao)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();

                    SqlCommand command = connection.CreateCommand();
                    command.Connection = connection;

                    string cmd = "";

                    // The CTE finds Clifors with at least one cash link or bill link and sums
                    // their withdrawals, deposits, applied bill face values, and open payables and
                    // receivables. Applied here uses Contas.Valor, whereas GetScript and GetSaldo
                    // use VrPago. The Saldo a Aplicar column is computed in SQL but is not read
                    // below.
                    cmd += @"    with virtual (Clifor, Nome, Remetido, Recebido, Aplicado, APagar, AReceber) as ( 
    select 
    Clifor.Codigo as Clifor, 
    Clifor.Nome as Nome, 
     
    coalesce((select sum(CaixaLancamentos.Valor) 
                from CaixaLancamentos, ContasCorrentesCaixas 
               where ContasCorrentesCaixas.Clifor = Clifor.Codigo 
                 and CaixaLancamentos.Numero = ContasCorrentesCaixas.LancamentoCaixa 
                 and CaixaLancamentos.Fato = 'SAQ' 
            ), 0) 
     as Remetido, 

     coalesce((select sum(CaixaLancamentos.Valor) 
                 from CaixaLancamentos, ContasCorrentesCaixas 
                where ContasCorrentesCaixas.Clifor = Clifor.Codigo 
                  and CaixaLancamentos.Numero = ContasCorrentesCaixas.LancamentoCaixa 
                  and CaixaLancamentos.Fato = 'DEP' 
             ), 0) 
     as Recebido, 
    
    coalesce((select sum(Contas.Valor) 
                from ContasCorrentesContas, Contas 
               where ContasCorrentesContas.Clifor = Clifor.Codigo 
                 and Contas.Numero = ContasCorrentesContas.Conta 
            ), 0) as 'Aplicado', 

    coalesce((select sum(Contas.Valor) 
                from Contas 
               where Contas.Clifor = Clifor.Codigo 
                 and Contas.Situacao = 'A' 
                 and Contas.Essencia = 'P' 
            ), 0) as 'APagar', 

    coalesce((select sum(Contas.Valor) 
                from Contas 
               where Contas.Clifor = Clifor.Codigo 
                 and Contas.Situacao = 'A' 
                 and Contas.Essencia = 'R' 
            ), 0) as 'AReceber' 

    from Clifor 
   where (select count(*) from ContasCorrentesCaixas where Clifor = Clifor.Codigo) > 0
      or (select count(*) from ContasCorrentesContas where Clifor = Clifor.Codigo) > 0
         ) 

  select 
  Clifor, 
  Nome, 
  Remetido, 
  Recebido, 
  Aplicado, 

  case  
    when (Remetido - Recebido - Aplicado) >= 0 then (Remetido - Recebido - Aplicado) 
    else abs(Recebido - Remetido - Aplicado) 
  end as 'Saldo a Aplicar', 

  APagar as 'A Pagar', 
  AReceber as 'A Receber' 
  from Virtual 
  where 1 = 1 ";

                    // Closed means the absolute difference between deposits and withdrawals equals
                    // the applied amount. Example: received 500, remitted 200, applied 300 gives
                    // abs(300) - 300 = 0. When both flags are S, or neither, no status filter is
                    // added.
                    if (selecao.StatusFechado == "S" && selecao.StatusAberto != "S")
                    {
                        cmd += "  and ((abs(Recebido - Remetido) - Aplicado) = 0) ";
                    }


                    if (selecao.StatusAberto == "S" && selecao.StatusFechado != "S")
                    {
                        cmd += "  and ((abs(Recebido - Remetido) - Aplicado) <> 0) ";
                    }


                    // Keeps only Clifors that still have an open payable or receivable with a
                    // positive total.
                    if (selecao.StatusSoComDebitoAberto == "S")
                    {
                        cmd += "  and (APagar > 0  or AReceber > 0) ";
                    }

                    cmd += " order by Clifor ";

                    command.CommandText = cmd;
                    command.Parameters.Clear();

                    // The list is emptied before reading, so a call replaces any earlier results.
                    selecao.contas.Clear();

                    using (SqlDataReader r = command.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            ContaCorrentePainel c = new ContaCorrentePainel();

                            c.Id = r["Clifor"].ToString();
                            c.Nome = r["Nome"].ToString();
                            c.Remetido = decimal.Parse(r["Remetido"].ToString());
                            c.Recebido = decimal.Parse(r["Recebido"].ToString());
                            c.Aplicado = decimal.Parse(r["Aplicado"].ToString());
                            // Same rule as in Ler: applied amounts move the balance toward zero.
                            // Example: received 500, remitted 200, applied 100 gives 200; received
                            // 100, remitted 400, applied 50 gives -300 + 50 = -250.
                            c.SaldoAAplicar = c.Recebido - c.Remetido;
                            if (c.SaldoAAplicar > 0)
                            {
                                c.SaldoAAplicar -= c.Aplicado;
                            }
                            else
                            {
                                c.SaldoAAplicar += c.Aplicado;
                            }

                            c.APagar = decimal.Parse(r["A Pagar"].ToString());
                            c.AReceber = decimal.Parse(r["A Receber"].ToString());

                            // Compared by absolute value, so with ValorMinimo 10 a balance of -5
                            // or 5 is skipped and -250 is kept. A ValorMinimo of 0 keeps every
                            // row.
                            if (Math.Abs(c.SaldoAAplicar) < selecao.ValorMinimo)
                            {
                                continue;
                            }

                            selecao.contas.Add(c);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ContaCorrenteDAL - Falha na busca de painel. " + ex.Message);
            }
        }

        /// <summary>
        /// Returns a column list and "from Clifor" with no select keyword and no where clause, so
        /// callers add select or select top 1 in front and may add a where on Clifor.Codigo.
        /// </summary>
        public static string GetScript()
        {
            // Each subquery is tied to the outer Clifor row, and coalesce turns a missing sum into
            // 0. Applied is the total of VrPago over linked bills, which is the same figure that
            // IncluirAplicacao sets.
            string cmd = @"    Clifor.Codigo, 
    Clifor.Nome as CliforNome, 

   coalesce((select sum(CaixaLancamentos.Valor) 
               from CaixaLancamentos (ReadUncommitted)
              where CaixaLancamentos.Numero in (select LancamentoCaixa from ContasCorrentesCaixas (ReadUncommitted) where Clifor = Clifor.Codigo) 
                and CaixaLancamentos.Fato = 'DEP' 
  ), 0) as 'Depositos',  

   coalesce((select sum(CaixaLancamentos.Valor) 
               from CaixaLancamentos 
              where CaixaLancamentos.Numero in (select LancamentoCaixa from ContasCorrentesCaixas (ReadUncommitted) where Clifor = Clifor.Codigo) 
                and CaixaLancamentos.Fato = 'SAQ' 
  ), 0) as 'Saques',  

  coalesce((select sum(Contas.VrPago) 
              from ContasCorrentesContas (ReadUncommitted), Contas (ReadUncommitted) 
             where ContasCorrentesContas.Clifor = Clifor.Codigo 
               and Contas.Numero = ContasCorrentesContas.Conta 
          ), 0) as 'Aplicado'  

   from Clifor ";

            return cmd;
        }

        /// <summary>
        /// Opens its own connection and delegates to the overload below; the result is 0 when the
        /// Clifor code has no row.
        /// </summary>
        public static decimal GetSaldo(string clifor)
        {
            decimal value = 0;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    value = GetSaldo(clifor, command);
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaCorrenteDAL - Falha na leitura de saldo de adiantamento de conta corrente. " + ex.Message);
                }

                return value;
            }
        }

        /// <summary>
        /// Computes the advance balance on the caller's command, so it can run inside the caller's
        /// transaction and see its uncommitted rows. Deposits minus withdrawals minus applied
        /// VrPago. Example: 1000 - 200 - 300 = 500, and a negative result is returned as it is.
        /// </summary>
        public static decimal GetSaldo(string clifor, SqlCommand command)
        {
            decimal value = 0;

            try
            {
                // The ReadUncommitted hints let these sums read rows from other transactions that
                // have not committed yet.
                string cmd = @"select 
coalesce((select sum(CaixaLancamentos.Valor) 
            from CaixaLancamentos (ReadUncommitted)
           where CaixaLancamentos.Numero in (select LancamentoCaixa from ContasCorrentesCaixas where Clifor = Clifor.Codigo) 
             and CaixaLancamentos.Fato = 'DEP' 
), 0)
-
coalesce((select sum(CaixaLancamentos.Valor) 
            from CaixaLancamentos (ReadUncommitted) 
           where CaixaLancamentos.Numero in (select LancamentoCaixa from ContasCorrentesCaixas where Clifor = Clifor.Codigo) 
             and CaixaLancamentos.Fato = 'SAQ' 
), 0) 
-
coalesce((select sum(Contas.VrPago) 
            from ContasCorrentesContas (ReadUncommitted), Contas (ReadUncommitted) 
           where ContasCorrentesContas.Clifor = Clifor.Codigo 
             and Contas.Numero = ContasCorrentesContas.Conta 
), 0) as Adiantamento  

from Clifor  (ReadUncommitted)";

                // condição de código de clifor
                cmd += "   where CLifor.Codigo = @Codigo ";

                command.CommandText = cmd;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", clifor));

                using (SqlDataReader r = command.ExecuteReader())
                {
                    while (r.Read())
                    {
                        // value keeps its initial 0 when no Clifor row matches.
                        value = decimal.Parse(r["Adiantamento"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ContaCorrenteDAL - Falha na leitura de saldo de adiantamento de conta corrente. " + ex.Message);
            }

            return value;
        }

        /// <summary>
        /// Returns deposits minus withdrawals for this Clifor, counting only cash entries whose
        /// SeqPedido equals the order. Example: deposits 800 and withdrawals 100 on the order
        /// return 700. Applied bills are not subtracted.
        /// </summary>
        public static decimal GetAdiantamentoPedido(string clifor, long pedido)
        {
            decimal value = 0;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string cmd = @"select 
coalesce((select sum(CaixaLancamentos.Valor) 
            from CaixaLancamentos  (ReadUncommitted)
           where CaixaLancamentos.Numero in (select LancamentoCaixa from ContasCorrentesCaixas where Clifor = Clifor.Codigo) 
             and CaixaLancamentos.Fato = 'DEP' 
             and CaixaLancamentos.SeqPedido = @Pedido 
), 0)
-
coalesce((select sum(CaixaLancamentos.Valor) 
            from CaixaLancamentos (ReadUncommitted)
           where CaixaLancamentos.Numero in (select LancamentoCaixa from ContasCorrentesCaixas where Clifor = Clifor.Codigo) 
             and CaixaLancamentos.Fato = 'SAQ' 
             and CaixaLancamentos.SeqPedido = @Pedido 
), 0) as Adiantamento,  

coalesce((select sum(Contas.Valor) 
            from ContasCorrentesContas (ReadUncommitted), Contas (ReadUncommitted) 
           where ContasCorrentesContas.Clifor = Clifor.Codigo 
             and Contas.Numero = ContasCorrentesContas.Conta 
         ), 0) as Aplicado,

coalesce((select sum(Contas.VrPago) 
           from ContasCorrentesContas (ReadUncommitted), 
                Contas (ReadUncommitted),
                MVItens (ReadUncommitted),
                PedidosItens (ReadUncommitted)
          where ContasCorrentesContas.Clifor = Clifor.Codigo 
            and Contas.Numero = ContasCorrentesContas.Conta 
            and MVItens.SeqNota = Contas.SeqNota
            and PedidosItens.Seq = MVItens.PedidoItem
            and PedidosItens.Pedido = @Pedido
         ), 0) as AAplicar        
from Clifor (ReadUncommitted) ";


                    // condição de código de clifor
                    cmd += "   where CLifor.Codigo = @Codigo ";

                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", clifor));
                    command.Parameters.Add(new SqlParameter("@Pedido", pedido));

                    using (SqlDataReader r = command.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // Only the Adiantamento column is read into the result; the Aplicado
                            // and AAplicar columns of the query are not used.
                            value = decimal.Parse(r["Adiantamento"].ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaCorrenteDAL - Falha na leitura de saldo de adiantamento de conta corrente. " + ex.Message);
                }

                return value;
            }
        }

        /// <summary>
        /// Sums VrPago of this clifor's applied bills whose invoice items come from items of the
        /// given order. A bill with several such items is counted once.
        /// </summary>
        public static decimal GetAplicadoPedido(string clifor, long pedido)
        {
            decimal value = 0;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    // The exists subquery only filters bills and adds no rows to the sum, so each
                    // bill's VrPago is added once however many order items match it.
                    string cmd = @"select 
coalesce((select sum(Contas.VrPago) 
           from ContasCorrentesContas (ReadUncommitted), 
                Contas (ReadUncommitted)
          where ContasCorrentesContas.Clifor = Clifor.Codigo 
            and Contas.Numero = ContasCorrentesContas.Conta 
            and exists (select 1 from MVItens (ReadUncommitted), PedidosItens (ReadUncommitted)
                         where MVItens.SeqNota = Contas.SeqNota
                           and PedidosItens.Seq = MVItens.PedidoItem
                           and PedidosItens.Pedido = @Pedido)
         ), 0) as Aplicado
from Clifor (ReadUncommitted) ";


                    // condição de código de clifor
                    cmd += "   where CLifor.Codigo = @Codigo ";

                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", clifor));
                    command.Parameters.Add(new SqlParameter("@Pedido", pedido));

                    using (SqlDataReader r = command.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            value = decimal.Parse(r["Aplicado"].ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaCorrenteDAL - Falha na leitura de valor aplicado de adiantamento por pedido. " + ex.Message);
                }

                return value;
            }
        }

        /// <summary>
        /// Finds the Clifor linked to a cash entry number. When no link row exists, or the code is
        /// empty, the CliFor is returned as constructed, without a Codigo from the query and
        /// without being loaded.
        /// </summary>
        public static CliFor GetClifor(int id)
        {
            CliFor value = new CliFor();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    // coalesce maps a null Clifor column to an empty string, which the check below
                    // treats as no Clifor.
                    string cmd = @"select top 1
coalesce(Clifor, '') as Clifor
from ContasCorrentesCaixas (ReadUncommitted) ";

                    // condição de código de clifor
                    cmd += "   where LancamentoCaixa = @Id ";

                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", id));

                    using (SqlDataReader r = command.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            value.Codigo = r["Clifor"].ToString().Trim();
                            // CliforDAL.Ler loads the rest of the Clifor into value, and is called
                            // only for a non-empty code.
                            if (value.Codigo != "")
                            {
                                CliforDAL.Ler(value);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaCorrenteDAL - Falha na leitura de clifor de lançamento. " + ex.Message);
                }

                return value;
            }
        }
    }
}
