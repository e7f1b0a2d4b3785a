/*
 * Validates account field values and reads financial totals and listings from SQL Server, from the
 * Contas, ContasApontamentos and CaixaLancamentos tables and their lookup tables. Each Consistir
 * method returns an empty string when the value passes, and otherwise a one-line message that ends
 * in Environment.NewLine; some of these methods query the database through other DAL classes. The
 * reading methods work in one of two ways: they open their own SqlConnection from
 * RegraNegocio.Conexao and run parameterised commands, or they build the whole SQL text and hand
 * it to PesquisaDAL.Pesquisar, which fills a DataSet. Most queries use the ReadUncommitted table
 * hint, so they read without waiting for locks and may see uncommitted rows. GetFluxoContas and
 * GetFluxoLancamentos copy the first result table row by row into model objects and then dispose
 * the DataSet.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Persistencia._Util;
using Persistencia.Cadastro;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Financeiro
{
    public partial class ContaDAL
    {

        /// <summary>
        /// Blank or whitespace-only input passes with no database lookup. Other input must first
        /// pass ConsistirNum, and only then is it parsed with int.Parse and looked up through
        /// MVDAL.Existe, so the parse is never reached for text that failed the numeric check. A
        /// null argument throws at Trim.
        /// </summary>
        public static string ConsistirSeqMV(string x)
        {
            string m = "";
            if (!x.Trim().Equals(""))
            {
                // The two checks return their message at once, so a value that fails the numeric
                // check never reaches the existence lookup.
                if (Modelo._Util.Util.ConsistirNum(x, 0) != "") return "Seq de nota inválido. " + x + Environment.NewLine;
                if (!MVDAL.Existe(int.Parse(x))) return "Seq de nota não existe. " + x + Environment.NewLine;
            }

            // Getting here means the input was blank or named an existing note, and the empty
            // string signals success.
            return m;

        }

        /// <summary>
        /// Passes when ConsistirAlfaBranco returns an empty string for the value with the limit 60;
        /// otherwise the message repeats the rejected value so the caller can show it.
        /// </summary>
        public static string ConsistirCodigoBarra(string x)
        {
            string m = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 60) != "") m = "Código de barra inválido. " + x + Environment.NewLine;

            return m;

        }
        /// <summary>
        /// Same pattern as the external number check, passing the limit 18 to ConsistirAlfaBranco.
        /// </summary>
        public static string ConsistirNumInterno(string x)
        {
            string m = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 18) != "") m = "Número interno inválido. " + x + Environment.NewLine;

            return m;

        }
        /// <summary>
        /// Any non-empty result from ConsistirAlfaBranco with the limit 18 produces the message; an
        /// empty result leaves m empty.
        /// </summary>
        public static string ConsistirNumExterno(string x)
        {
            string m = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 18) != "") m = "Número externo inválido. " + x + Environment.NewLine;

            return m;
        }

        /// <summary>
        /// The checks run in a fixed order. The cash code must first exist according to
        /// CaixaDAL.Existe, and only then is CaixaDAL.ConsistirPermissao asked about the user code
        /// held in Modelo.Cadastro.Comum.CodUsuario. An unknown code therefore returns only the
        /// first message, and the two messages never appear together.
        /// </summary>
        public static string ConsistirCaixa(string x)
        {
            string m = "";
            if (!Persistencia.Financeiro.CaixaDAL.Existe(x))
            {
                return "Caixa inválido. " + x + Environment.NewLine;
            } else if(!Persistencia.Financeiro.CaixaDAL.ConsistirPermissao(Modelo.Cadastro.Comum.CodUsuario, x))
            {
                return "Caixa inválido para este usuário. " + x + Environment.NewLine;
            }

            return m;
        }

        /// <summary>
        /// Calls the four-argument ConsistirNum with the limits shown; any non-empty result from it
        /// becomes the message, and an empty result means the value passes.
        /// </summary>
        public static string ConsistirRemessa(string x)
        {
            string m = "";
            if(Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999999999) != "") m = "Número da remessa inválido. " + x + Environment.NewLine;

            return m;
        }

        /// <summary>
        /// Passes when ConsistirAlfaBranco accepts the value with the limit 240.
        /// </summary>
        public static string ConsistirPixQRCode(string x)
        {
            string m = "";
            if(Modelo._Util.Util.ConsistirAlfaBranco(x, 240) != "") m = "Pix QRCode inválido. " + x + Environment.NewLine;

            return m;
        }

        /// <summary>
        /// Any non-empty result from ConsistirData counts as an invalid date; the text itself is
        /// not parsed here.
        /// </summary>
        public static string ConsistirApontamentoData(string x)
        {
            string m = "";
            if(Modelo._Util.Util.ConsistirData(x) != "") m = "Data do apontamento inválida. " + x + Environment.NewLine;

            return m;
        }
        /// <summary>
        /// Passes when ConsistirAlfaBranco accepts the value with the limit 1800.
        /// </summary>
        public static string ConsistirApontamentoObservacao(string x)
        {
            string m = "";
            if(Modelo._Util.Util.ConsistirAlfaBranco(x, 1800) != "") m = "Observção do apontamento inválida. " + x + Environment.NewLine;

            return m;
        }

        /// <summary>
        /// Accepts only values that ConsistirFaixa finds in ContaAnotacao.Eventos, so a new event
        /// kind must be added to that set before it can be validated here.
        /// </summary>
        public static string ConsistirApontamentoEvento(string x)
        {
            string m = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, ContaAnotacao.Eventos) != "") m = "Evento do apontamento inválido. " + x + Environment.NewLine;

            return m;
        }

        /// <summary>
        /// Sums Valor over the open accounts (Situacao 'A') of one clifor and one essencia. Because
        /// of coalesce, a clifor with no matching rows yields 0 instead of a null. For example,
        /// open rows of 100.00 and 50.50 give 150.50.
        /// </summary>
        public static System.Decimal GetSaldo( System.String clifor, System.String essencia)
        {
            System.Decimal valor = 0;
           
            // The using block disposes the connection on every path, including when the catch
            // below rethrows.
            using (SqlConnection connn = new SqlConnection(RegraNegocio.Conexao))
            {
                connn.Open();

                SqlCommand command = connn.CreateCommand();

                command.Connection = connn;

                try
                {  //--------------------------------------------------------------------------
                    String txtCommand = "";
                    txtCommand += " select coalesce(sum(Valor), 0)  as Valor ";
                    txtCommand += "   from Contas (ReadUncommitted) ";
                    txtCommand += "  where Clifor = @Clifor ";
                    txtCommand += "    and Essencia = @Essencia ";
                    txtCommand += "    and Situacao = 'A' ";

                    command.CommandText = txtCommand;
                    // ----------------- ----------------------------------------------------
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Clifor", clifor));
                    command.Parameters.Add(new SqlParameter("@Essencia", essencia));
                    // ----------------- 
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // An aggregate with no group by always returns exactly one row, so the
                            // loop body runs once; the value is read by converting it to text and
                            // parsing it with Decimal.Parse.
                            valor = System.Decimal.Parse(dr["Valor"].ToString());
                        }
                    }
                }
                catch (Exception er)
                {
                    // Only failures after Open are wrapped. The new exception carries the original
                    // Message text but not the original exception as InnerException.
                    throw (new System.Exception("ContaDAL - Falha na aouração de saldo. \n" + er.Message));
                }

                return valor;
            }
        }

        /// <summary>
        /// Opens a connection of its own and runs the overload that takes a command on it. An
        /// exception already wrapped by that overload is wrapped again here, so its message carries
        /// both prefixes.
        /// </summary>
        public static System.Decimal GetCobranca(Conta conta)
        {
            System.Decimal valor = 0;
            using (SqlConnection connn = new SqlConnection(RegraNegocio.Conexao))
            {
                connn.Open();
                SqlCommand command = connn.CreateCommand();
                command.Connection = connn;
                try
                {

                    valor = GetCobranca(conta, command);

                }
                catch (Exception er)
                {
                    throw (new System.Exception("ContaDAL - Falha na agregação externa de datas de cobrança. \n" + er.Message));
                }

                return valor;

            }
        }

        /// <summary>
        /// Writes conta.DataUltimaCobranca and conta.DataUltimaCartaCobranca from the
        /// ContasApontamentos entries of that account with the events COBRANCA and CARTACOBRANCA.
        /// The caller supplies a command whose connection is already open. Its CommandText and
        /// parameters are overwritten by each of the two queries, so no reader may still be open on
        /// that command when it is passed in.
        /// </summary>
        public static System.Decimal GetCobranca(Conta conta, SqlCommand command)
        {
            System.Decimal valor = 0;
            

            try
            {  //--------------------------------------------------------------------------
                String txtCommand = "";
                // "Latest" here means the entry with the highest Numero, not the highest Data; top
                // 1 with descending order picks that single row.
                txtCommand += " select top 1 coalesce(Data, '')  as Data ";
                txtCommand += "   from ContasApontamentos (ReadUncommitted) ";
                txtCommand += "  where NumeroConta = @IdConta ";
                txtCommand += "    and Evento = 'COBRANCA' ";
                txtCommand += "  order by Numero desc ";

                command.CommandText = txtCommand;
                // ----------------- ----------------------------------------------------
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@IdConta", conta.Numero));
                // ----------------- 
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // The date is written to the account only when it is non-empty and
                        // ConsistirData accepts it. Otherwise, or when no row exists,
                        // DataUltimaCobranca keeps whatever value it had before the call.
                        String dataApontamento = dr["Data"].ToString();
                        if (dataApontamento != "")
                        {
                            if (Modelo._Util.Util.ConsistirData(dataApontamento) == "")
                            {
                                conta.DataUltimaCobranca = DateTime.Parse(dataApontamento);
                            }
                        }
                    }
                }

                //--------------------------------------------------------------------------
                txtCommand = "";
                // Repeats the first query for the CARTACOBRANCA event. The command can be reused
                // because the first reader was already disposed by its using block.
                txtCommand += " select top 1 coalesce(Data, '')  as Data ";
                txtCommand += "   from ContasApontamentos ";
                txtCommand += "  where NumeroConta = @IdConta ";
                txtCommand += "    and Evento = 'CARTACOBRANCA' ";
                txtCommand += "  order by Numero desc ";


                command.CommandText = txtCommand;
                // ----------------- ----------------------------------------------------
                command.Parameters.Clear();
                // @IdConta is added again because Parameters.Clear removed the one from the first
                // query.
                command.Parameters.Add(new SqlParameter("@IdConta", conta.Numero));
                // ----------------- 
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        String dataApontamento = dr["Data"].ToString();
                        if (dataApontamento != "")
                        {
                            if (Modelo._Util.Util.ConsistirData(dataApontamento) == "")
                            {
                                // As in the first query, a missing or rejected date leaves
                                // DataUltimaCartaCobranca unchanged.
                                conta.DataUltimaCartaCobranca = DateTime.Parse(dataApontamento);
                            }
                        }
                    }
                }
                //--------------------------------------------------------------------------

            }
            catch (Exception ex)
            {
                throw (new System.Exception("ContaDAL - Falha na agregação de datas de cobrança. \n" + ex.Message));
            }


            return valor;
        }

        /// <summary>
        /// Follows the chain from the account to its note (Contas.SeqNota = MV.Seq), then to the
        /// note items, then to the order items (MVItens.PedidoItem = PedidosItens.Seq), and returns
        /// PedidosItens.Pedido. It returns 0 when the account has no note or when none of the note
        /// items leads to an order item. When several items lead to orders, top 1 with no order by
        /// returns one of them.
        /// </summary>
        public static System.Int32 GetPedido(System.Int32 idConta)
        {
            System.Int32 idPedido = 0;
 
            using (SqlConnection connn = new SqlConnection(RegraNegocio.Conexao))
            {
                connn.Open();

                SqlCommand command = connn.CreateCommand();

                command.Connection = connn;

                try
                {  //--------------------------------------------------------------------------
                    String txtCommand = "";
                    txtCommand += "select top 1 coalesce(PedidosItens.Pedido, 0) as idPedido ";
                    // The comma joins, with their conditions in the where clause, act as inner
                    // joins, so every link in the chain must exist for a row to appear.
                    txtCommand += "  from Contas(ReadUncommitted), MV(ReadUncommitted), MVItens(ReadUncommitted), PedidosItens(ReadUncommitted) ";
                    txtCommand += " where Contas.Numero = @IdConta ";
                    txtCommand += "   and MV.Seq = Contas.SeqNota ";
                    txtCommand += "   and MVItens.SeqNota = MV.Seq ";
                    txtCommand += "   and PedidosItens.Seq = MVItens.PedidoItem ";

                    command.CommandText = txtCommand;
                    // ----------------- ----------------------------------------------------
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@IdConta", idConta));
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // The SQL aliases this column as idPedido. The reader's name lookup
                            // falls back to a case-insensitive match, so IdPedido still finds it.
                            idPedido = System.Int32.Parse(dr["IdPedido"].ToString());
                        }
                    }
                }
                catch (Exception er)
                {
                    throw (new System.Exception("ContaDAL - Falha na busca de pedido pela conta. \n" + er.Message));
                }

                return idPedido;
            }
        }
        /// <summary>
        /// Returns five totals for the period, always in the same order: receivables due, payables
        /// due, deposits (DEP) and withdrawals (SAQ) from CaixaLancamentos, and the current total
        /// balance of all CaixaContas. Callers read the list by position, so reordering the select
        /// or the Add calls changes what each index means.
        /// </summary>
        public static System.Collections.Generic.List<System.Decimal> GetFluxo(System.DateTime dataInf, System.DateTime dataSup, System.Boolean saqueDeposito)
        {
            System.Collections.Generic.List<System.Decimal> list = new System.Collections.Generic.List<System.Decimal>();

            using (SqlConnection connn = new SqlConnection(RegraNegocio.Conexao))
            {
                connn.Open();

                SqlCommand command = connn.CreateCommand();

                command.Connection = connn;

                //  essencia tipo ::: R Receber ; P Pagar

                try
                {  //--------------------------------------------------------------------------
                    // All five values come from scalar subqueries in one select, so exactly one
                    // row comes back. Each coalesce gives 0 for a period with no rows.
                    String txtCommand =   "";
                    txtCommand +=         " select ";
                    txtCommand +=         " ( ";
                    txtCommand +=         " select coalesce(sum(Valor), 0) ";
                    txtCommand +=         "   from Contas(ReadUncommitted) ";
                    // Receivables and payables have no filter on Situacao, so both open and
                    // settled accounts count toward these sums.
                    txtCommand +=         "  where Essencia = 'R' ";
                    txtCommand +=         "    and DataVencimento >= @DataInf ";
                    txtCommand +=         "    and DataVencimento <= @DataSup ";
                    txtCommand +=         ") as Receber, ";
                    txtCommand +=         " ( ";
                    txtCommand +=         " select coalesce(sum(Valor), 0) ";
                    txtCommand +=         "   from Contas (ReadUncommitted) ";
                    txtCommand +=         "  where Essencia = 'P' ";
                    txtCommand +=         "    and DataVencimento >= @DataInf ";
                    txtCommand +=         "    and DataVencimento <= @DataSup ";
                    txtCommand +=         " ) as Pagar, ";
                    txtCommand +=         " ( ";
                    txtCommand +=         " select coalesce(sum(Valor), 0) ";
                    txtCommand +=         "   from CaixaLancamentos (ReadUncommitted) ";
                    txtCommand +=         "  where Fato = 'DEP' ";
                    txtCommand +=         "    and Data >= @DataInf ";
                    txtCommand +=         "    and Data <= @DataSup ";
                    // When saqueDeposito is false, only cash entries with SeqOrigem > 0 are
                    // summed. When it is true, every DEP entry in the period counts, including
                    // those whose SeqOrigem is 0 or null.
                    if(!saqueDeposito)
                    {
                    txtCommand +=         "    and SeqOrigem > 0 ";
                    }
                    txtCommand +=         " ) as Recebido, ";
                    txtCommand +=         " ( ";
                    txtCommand +=         " select coalesce(sum(Valor), 0) ";
                    txtCommand +=         "   from CaixaLancamentos (ReadUncommitted) ";
                    txtCommand +=         "  where Fato = 'SAQ' ";
                    txtCommand +=         "    and Data >= @DataInf ";
                    txtCommand +=         "    and Data <= @DataSup ";
                    if (!saqueDeposito)
                    {
                        txtCommand += "    and SeqOrigem > 0 ";
                    }
                    txtCommand +=         " ) as Pago, ";
                    txtCommand +=         " ( ";
                    // The cash balance has no date filter. It reflects CaixaContas as it stands
                    // when the query runs, not its state at the end of the period.
                    txtCommand +=         " select coalesce(sum(Saldo), 0) ";
                    txtCommand +=         "   from CaixaContas (ReadUncommitted) ";
                    txtCommand +=         " ) as SaldoCaixa ";

                    command.CommandText = txtCommand;
                    // ----------------- ----------------------------------------------------
                    command.Parameters.Clear();
                    // Both bounds are cut to the date alone and compared inclusively, so a range
                    // from the 1st to the 31st includes entries dated on the 31st.
                    command.Parameters.Add(new SqlParameter("@DataInf", dataInf.Date));
                    command.Parameters.Add(new SqlParameter("@DataSup", dataSup.Date));
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Index 0 is Receber, 1 is Pagar, 2 is Recebido, 3 is Pago and 4 is
                            // SaldoCaixa.
                            list.Add(System.Decimal.Parse(dr["Receber"].ToString()));
                            list.Add(System.Decimal.Parse(dr["Pagar"].ToString()));
                            list.Add(System.Decimal.Parse(dr["Recebido"].ToString()));
                            list.Add(System.Decimal.Parse(dr["Pago"].ToString()));
                            list.Add(System.Decimal.Parse(dr["SaldoCaixa"].ToString()));
                        }
                    }
                }
                catch (Exception er)
                {
                    throw (new System.Exception("ContaDAL - Falha no cálculo do fluxo. \n" + er.Message));
                }

                return list;
            }
        }

        /// <summary>
        /// Lists the accounts due on or before dataSuperior for display, turning codes into labels
        /// and adding lookup names. The essencia and situacao filters apply only for the exact
        /// values they test, and any other value lists all kinds. A cliforLista that is blank or
        /// "*" includes every clifor; otherwise UtilPersistencia.GetWhere adds a condition for the
        /// listed codes.
        /// </summary>
        public static System.Data.DataSet GetLista(System.String cliforLista, System.DateTime dataSuperior, System.String essencia, System.String situacao)
        {
            DataSet dataSet = new DataSet();

            // Atraso is the number of days from the due date to today when that number is
            // positive, and 0 otherwise: an account due 5 days ago shows 5, and one due tomorrow
            // shows 0. Dates are formatted with convert style 103 (dd/mm/yyyy). The left join on
            // MV keeps accounts that have no note.
            String txtCommand = "select \r\n"
                              + "Contas.Numero as Id, \r\n" 
                              + "case \r\n" 
                              + "  when Contas.Situacao = 'A' then 'Aberta' \r\n" 
                              + "  when Contas.Situacao = 'L' then 'Liquidada' \r\n" 
                              + "  else Contas.Situacao \r\n" 
                              + "end as 'Situacao', \r\n" 
                              + "case \r\n" 
                              + "  when Contas.Motivo = 'A' then '' \r\n" 
                              + "  when Contas.Motivo = 'P' then 'Paga' \r\n" 
                              + "  when Contas.Motivo = 'R' then 'Negociada' \r\n" 
                              + "  when Contas.Motivo = 'C' then 'Cancelada' \r\n" 
                              + "  when Contas.Motivo = 'D' then '' \r\n" 
                              + "  else Contas.Motivo \r\n" 
                              + "end as 'Motivo', \r\n" 
                              + "(select Especies.Nome from Especies where Especies.Codigo = Contas.Especie) as Especie, \r\n" 
                              + "case \r\n" 
                              + "  when Contas.Posicao = 'P' then 'Carteira' \r\n" 
                              + "  when Contas.Posicao = 'D' then 'Desconto' \r\n" 
                              + "  when Contas.Posicao = 'C' then 'Cobrança' \r\n"  
                              + "  when Contas.Posicao = 'V' then 'Vinculada' \r\n" 
                              + "  when Contas.Posicao = 'E' then 'Execução' \r\n"
                              + "  else coalesce(Contas.Posicao, ' ') \r\n" 
                              + "end as 'Posição', \r\n"
                              + "Contas.Valor, \r\n" 
                              + "convert(char(10), Contas.DataVencimento, 103) as Vencimento, \r\n" 
                              + "case \r\n"
                              + " when(dateDiff(Day, Contas.DataVencimento, getDate())) > 0 then(dateDiff(Day, Contas.DataVencimento, getDate())) \r\n"
                              + " else 0 \r\n"
                              + "end as Atraso, \r\n" 
                              + "coalesce((select Carteiras.Nome from Carteiras where Carteiras.Codigo = Contas.Carteira), ' ') as Carteira, \r\n"
                              + "coalesce((select Naturezas.Nome from Naturezas where Naturezas.Id = Contas.Natureza), ' ') as Natureza, \r\n" 
                              + "coalesce(Contas.TaxaPermanencia, 0) as TaxaPermanencia, \r\n" 
                              + "coalesce(Contas.DiasPermanencia, 0) as DiasPermanencia, \r\n" 
                              + "(rtrim(Clifor.NomeReduzido) + ' ' + rtrim(Clifor.Codigo)) as Clifor, \r\n" 
                              + "(rtrim(coalesce(MV.Serie, ' ')) + ' ' + rtrim(coalesce(MV.Numero, 0))) as Nota, \r\n"
                              + "case \r\n"
                              + " when MV.DataEmissao is null then '' \r\n"
                              + " when MV.DataEmissao is not null then (convert(char(10), MV.DataEmissao, 103)) \r\n"
                              + " else ' ' \r\n"
                              + "end as DataEmissaoNota \r\n"
                              + "from Clifor (ReadUncommitted), Contas (ReadUncommitted) \r\n" 
                              + "     left join MV (ReadUncommitted)\r\n"
                              + "            on MV.Seq = Contas.SeqNota \r\n"
                              + "where Contas.Numero > 0";
             
            // Only the exact strings "R" and "P" add a condition; lower case or any other value
            // leaves both kinds in the list.
            if (essencia == "R" || essencia == "P") { txtCommand = txtCommand + " and Contas.Essencia = '" + essencia + "' "; }
            // situacao must not be null, because Equals is called on it. "A" and "L" add a
            // condition, and any other value lists every situation.
            if (situacao.Equals("A") || situacao.Equals("L")) { txtCommand = txtCommand + " and Contas.Situacao = '" + situacao + "' "; }
            
            // This condition is what pairs each account with its own clifor; without it, the comma
            // join would return every clifor for every account.
            txtCommand += "   and Clifor.Codigo = Contas.Clifor ";

            System.String clifors = cliforLista.Trim();
            // An empty list is treated like "*", which means no clifor filter at all.
            if (clifors == "") { clifors = "*"; }
            if (clifors != "*")
            {
                txtCommand += UtilPersistencia.GetWhere("Contas.Clifor", clifors);
            }
       
            // The date is written as yyyyMMdd, a form SQL Server reads the same way under any
            // language setting. This fragment has no leading space, so the text before it must end
            // with one, as the fixed fragments above do.
            txtCommand = txtCommand + "and Contas.DataVencimento <= '" + dataSuperior.ToString("yyyyMMdd") + "' ";
            txtCommand += "order by Contas.Numero ";

            // PesquisaDAL.Pesquisar runs the text and fills dataSet, and the caller receives the
            // rows ordered by account number.
            PesquisaDAL.Pesquisar(txtCommand, dataSet);

            return dataSet;
        }

        /// <summary>
        /// Lists every account due between dataInferior and dataSuperior, whatever its situation,
        /// for display. When saqueDeposito is true, cash entries are added as extra rows with the
        /// same shape as the account rows.
        /// </summary>
        public static System.Data.DataSet GetFluxoLista(System.DateTime dataInferior, System.DateTime dataSuperior, System.Boolean saqueDeposito)
        {

            DataSet dataSet = new DataSet();

            // The first column is the raw due date so that "order by 1" sorts by date. Sorting on
            // the formatted Vencimento text would put 03/02 before 15/01, because that text starts
            // with the day.
            String txtCommand = "select \r\n" 
                            + "  Contas.DataVencimento,\r\n"
                            + "  convert(char(10), Contas.DataVencimento, 103) as Vencimento, \r\n"
                            + "  Contas.Numero as Id, \r\n"
                            + "  case \r\n" 
                            + "     when Contas.Situacao = 'A' then 'Aberta' \r\n"
                            + "     when Contas.Situacao = 'L' then 'Liquidada' \r\n" 
                            + "  else Contas.Situacao \r\n" 
                            + "  end as 'Situacao', \r\n"
                            + "  case \r\n" 
                            + "     when Contas.Motivo = 'A' then '' \r\n"
                            + "     when Contas.Motivo = 'P' then 'Paga' \r\n"
                            + "     when Contas.Motivo = 'R' then 'Negociada' \r\n"
                            + "     when Contas.Motivo = 'C' then 'Cancelada' \r\n"
                            + "     when Contas.Motivo = 'D' then '' \r\n"
                            + "  else Contas.Motivo \r\n" 
                            + "  end as 'Motivo', \r\n"
                            + "  (select Especies.Nome from Especies where Especies.Codigo = Contas.Especie) as Especie, \r\n"
                            + "  coalesce((select (rtrim(Naturezas.Nome) + ' ' + rtrim(Naturezas.Id)) from Naturezas where Naturezas.Id = Contas.Natureza), ' ') as Natureza, \r\n"
                            + "  case \r\n" 
                            + "     when Contas.Posicao = 'P' then 'Carteira' \r\n" 
                            + "     when Contas.Posicao = 'D' then 'Desconto' \r\n" 
                            + "     when Contas.Posicao = 'C' then 'Cobrança' \r\n"  
                            + "     when Contas.Posicao = 'V' then 'Vinculada' \r\n" 
                            + "     when Contas.Posicao = 'E' then 'Execução' \r\n"
                            + "  else coalesce(Contas.Posicao, ' ') \r\n" 
                            + "  end as 'Posicao', \r\n"
                            + "  Contas.Valor, \r\n" 
                            + "  case \r\n" 
                            + "     when Contas.DataPagamento is not null then convert(char(10), Contas.DataPagamento, 103) \r\n"
                            + "  else '' \r\n"
                            + "  end as Pagamento, \r\n"
                            + "  coalesce((select Carteiras.Nome from Carteiras where Carteiras.Codigo = Contas.Carteira), ' ') as Carteira, \r\n"
                            + "  (rtrim(Clifor.Nome) + ' ' + rtrim(Clifor.Codigo)) as Clifor, \r\n" 
                            + "  rtrim(Contas.Texto) as Texto,\r\n" 
                            + "  (rtrim(coalesce(MV.Serie, ' ')) + ' ' + rtrim(coalesce(MV.Numero, 0))) as Nota, \r\n"
                            + "  case \r\n"
                            + "     when MV.DataEmissao is null then '' \r\n"
                            + "     when MV.DataEmissao is not null then (convert(char(10), MV.DataEmissao, 103)) \r\n"
                            + "  else ' ' \r\n"
                            + "  end as DataEmissaoNota \r\n"
                            + "from Clifor, Contas (ReadUncommitted)\r\n"
                            + "     left join MV (ReadUncommitted)\r\n" 
                            + "       on MV.Seq = Contas.SeqNota \r\n"
                            + "where Clifor.Codigo = Contas.Clifor";

            // between includes both bounds. Both dates use the yyyyMMdd literal form, and their
            // time of day is dropped.
            txtCommand = txtCommand + " and Contas.DataVencimento between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd") + "' ";
            // Unlike GetFluxo, where false narrows the sums to SeqOrigem > 0, here true adds the
            // SeqOrigem 0 entries and false adds no cash entries at all. The added select must
            // keep the same number and order of columns as the account select, because union
            // matches columns by position.
            if (saqueDeposito)
            {
                // This branch adds only cash entries with SeqOrigem = 0. Entries are limited to
                // the same date range as the accounts. Plain "union"
                // also removes identical rows across both sets.
                txtCommand = txtCommand
                            + "union\r\n\r\n"
                            + " select \r\n" 
                            + "   CaixaLancamentos.Data,\r\n"
                            + "   convert(char(10), CaixaLancamentos.Data, 103) as Vencimento, \r\n"
                            + "   CaixaLancamentos.Numero as Id, \r\n" 
                            + "   'Lançado' as 'Situacao', \r\n"
                            + "   CaixaLancamentos.Fato as 'Motivo', \r\n"  
                            + "   '' as Especie, \r\n"
                            + "   coalesce((select (rtrim(Naturezas.Nome) + ' ' + rtrim(Naturezas.Id)) from Naturezas where Naturezas.Id = CaixaLancamentos.Natureza), ' ') as Natureza, \r\n" 
                            + "   '' as 'Posicao', \r\n"
                            + "   CaixaLancamentos.Valor, \r\n"
                            + "   convert(char(10), CaixaLancamentos.Data, 103) as Pagamento, \r\n"
                            + "   '' as Carteira, \r\n"  
                            + "   '' as Clifor, \r\n"
                            + "   rtrim(CaixaLancamentos.Historico) as Texto,\r\n"
                            + "   '' as Nota, \r\n" 
                            + "   '' as DataEmissaoNota \r\n" 
                            + " from CaixaLancamentos (ReadUncommitted)\r\n"
                            + "where CaixaLancamentos.SeqOrigem = 0\r\n"
                            + "  and CaixaLancamentos.Data between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd") + "' \r\n"
                            ;

            }

            // The order by applies to the whole union, so accounts and cash entries are
            // interleaved by date. It uses the column position because the two selects name that
            // column differently (DataVencimento and Data).
            txtCommand = txtCommand + " order by 1 ";
  
            PesquisaDAL.Pesquisar(txtCommand, dataSet);

            return dataSet;
        }

       /// <summary>
       /// Loads the open accounts (Situacao 'A') due on or after dataInferior, with no upper date
       /// limit, as Conta objects ordered by Numero. A list argument that is blank or "*" adds no
       /// filter; otherwise Modelo._Util.Util.GetWhere adds a condition on Natureza, Posicao or
       /// Carteira.
       /// </summary>
       public static System.Collections.Generic.List<Conta> GetFluxoContas(System.DateTime dataInferior, 
                                                                      System.String naturezasLista,
                                                                      System.String posicoesLista,
                                                                      System.String carteirasLista)
        {
            System.Collections.Generic.List<Conta> list = new System.Collections.Generic.List<Conta>();

            String txtCommand = "";

            txtCommand += " select  ";
            txtCommand += "       Numero, ";
            txtCommand += "       Essencia, ";
            txtCommand += "       Valor, ";
            txtCommand += "       VrPago, ";
            txtCommand += "       case ";
            // When DataPagamento is null, the due date is returned in its place, so the
            // DateTime.Parse below always gets a date and an unpaid account carries its due date
            // as its payment date.
            txtCommand += "         when DataPagamento is null then DataVencimento ";
            txtCommand += "         else DataPagamento ";
            txtCommand += "       end as DataPagamento, ";
            // Prazo is the number of days from issue to due date. For example, issued on the 1st
            // and due on the 31st of the same month gives 30. A null DataEmissao gives null here,
            // and Prazo is then left unset.
            txtCommand += "       datediff(DAY, DataEmissao, DataVencimento)  as Prazo, ";
            txtCommand += "       DataVencimento, ";
            // Produces text such as "123 [01 1 456]" from the note's Seq, Filial, Serie and
            // Numero, or an empty string when the account has no note. This text is stored in
            // Conta.Nota.
            txtCommand += "       coalesce((select trim(str(MV.Seq)) + ' [' + rtrim(MV.Filial) + ' ' + rtrim(MV.Serie) + ' ' + trim(str(MV.Numero) + ']') from MV where MV.Seq = Contas.SeqNota), '') as SeqNota, ";
            txtCommand += "       (select Nome from Naturezas where Naturezas.Id = Contas.Natureza) as NaturezaNome, ";
            txtCommand += "       (select Nome from Carteiras where Carteiras.Codigo = Contas.Carteira) as CarteiraNome, ";
            txtCommand += "       Clifor, ";
            txtCommand += "       (select Nome from Clifor where Clifor.Codigo = Contas.Clifor) as CliforNome ";
            txtCommand += "  from Contas (ReadUncommitted) ";

            // Only a lower bound is applied, written as a yyyyMMdd literal, so every later due
            // date is included.
            txtCommand = txtCommand + " where DataVencimento >=  '" + dataInferior.ToString("yyyyMMdd") + "' ";

            System.String txt = naturezasLista.Trim();
            // A blank value or "*" skips the filter; any other text is passed to GetWhere as it
            // stands.
            if (txt.Trim() != "" && txt.Trim() != "*")
            {
                txtCommand += Modelo._Util.Util.GetWhere("Contas.Natureza", txt);
            }

            txt = posicoesLista.Trim();
            if (txt.Trim() != "" && txt.Trim() != "*")
            {
                txtCommand += Modelo._Util.Util.GetWhere("Contas.Posicao", txt);
            }

           txt = carteirasLista.Trim();
            if (txt.Trim() != "" && txt.Trim() != "*")
            {
                txtCommand += Modelo._Util.Util.GetWhere("Contas.Carteira", txt);
            }

            // This filter is added after the optional list conditions, so only open accounts are
            // loaded whatever the lists contain.
            txtCommand += "   and Situacao = 'A' ";
            txtCommand += " order by 1 ";


            System.Data.DataSet dataSet = new DataSet();

            PesquisaDAL.Pesquisar(txtCommand, dataSet);

            // The rows are read from Tables[0], the table Pesquisar filled, and each row is copied
            // into a new Conta.
            DataTable tab = dataSet.Tables[0];

            for (int i = 0; i < tab.Rows.Count; i++)
            {
                Conta novo = new Conta();

                DataRow dr = tab.Rows[i];

                novo.Numero = int.Parse(dr["Numero"].ToString());
                novo.Essencia = dr["Essencia"].ToString();
                novo.Valor = decimal.Parse(dr["Valor"].ToString());
                novo.DataPagamento = DateTime.Parse(dr["DataPagamento"].ToString());
                novo.DataVencimento = DateTime.Parse(dr["DataVencimento"].ToString());
                novo.VrPago = decimal.Parse(dr["VrPago"].ToString());
                if (dr["Prazo"] != DBNull.Value) novo.Prazo = int.Parse(dr["Prazo"].ToString());
                novo.Nota = dr["SeqNota"].ToString();
                // The related objects are only partly filled: the clifor gets its code and name,
                // the nature only its name, and the carteira name goes into CarteiraNome.
                novo.Clifor.Codigo = dr["Clifor"].ToString();
                novo.Clifor.Nome = dr["CliforNome"].ToString();
                novo.Natureza.Nome = dr["NaturezaNome"].ToString();
                novo.CarteiraNome = dr["CarteiraNome"].ToString();

                list.Add(novo);
            }

            // The DataSet is disposed once every row has been copied, since the returned objects
            // keep only the copied values.
            dataSet.Dispose();

            return list;
        }

        /// <summary>
        /// Loads all cash entries dated on or after dataInferior as CaixaLancamento objects ordered
        /// by date. There is no upper date bound and no filter on Fato or SeqOrigem.
        /// </summary>
        public static System.Collections.Generic.IList<CaixaLancamento> GetFluxoLancamentos(System.DateTime dataInferior)
        {

            System.Collections.Generic.IList<CaixaLancamento> list = new List<CaixaLancamento>();

            // The left joins keep entries whose caixa, especie or natureza code has no match; the
            // missing names arrive as DBNull, whose ToString gives an empty string. SeqOrigem is
            // coalesced to 0 so that int.Parse below never meets a null. FatoNome shows SAQ and
            // DEP as labels and any other code as it is.
            String txtCommand = " select \r\n"
                              + "      Numero, \r\n" 
                              + "      Fato,\r\n"
                              + "      case\r\n"
                              + "	   when Fato = 'SAQ' then 'Saque'\r\n"
                              + "	   when Fato = 'DEP' then 'Depósito'\r\n"
                              + "	   else Fato\r\n"
                              + "	   end as FatoNome,  \r\n"
                              + "      Data,  \r\n" 
                              + "      Valor,  \r\n" 
                              + "      CaixaContas.Codigo as CaixaCodigo,  \r\n"  
                              + "      CaixaContas.Nome as CaixaNome,  \r\n"  
                              + "      coalesce(SeqOrigem, 0) as SeqOrigem,  \r\n"  
                              + "      Especies.Nome as EspecieNome,  \r\n"  
                              + "      Naturezas.Nome as NaturezaNome,  \r\n"  
                              + "      Historico  \r\n" 
                              + " from CaixaLancamentos (ReadUncommitted) \r\n" 
                              + "      left join CaixaContas (ReadUncommitted) \r\n"  
                              + "        on CaixaContas.Codigo = CaixaLancamentos.Caixa \r\n"  
                              + "      left join Especies (ReadUncommitted) \r\n" 
                              + "        on Especies.Codigo = CaixaLancamentos.Especie \r\n"
                              + "      left join Naturezas  (ReadUncommitted) \r\n"  
                              + "        on Naturezas.Id = CaixaLancamentos.Natureza ";

  
            // Only a lower bound is applied, as a yyyyMMdd literal; entries on that date and after
            // are included.
            txtCommand = txtCommand + " where Data >=  '" + dataInferior.ToString("yyyyMMdd") + "' ";
       
            txtCommand += " order by Data ";



            System.Data.DataSet dataSet = new DataSet();

            PesquisaDAL.Pesquisar(txtCommand, dataSet);

            DataTable tab = dataSet.Tables[0];

            for (int i = 0; i < tab.Rows.Count; i++)
            {
                CaixaLancamento novo = new CaixaLancamento();

                DataRow dr = tab.Rows[i];

                novo.Id = int.Parse(dr["Numero"].ToString());
                // Text fields are trimmed at both ends before they are stored; Data and Valor are
                // parsed from their text form.
                novo.Fato = dr["Fato"].ToString().Trim();
                novo.FatoNome = dr["FatoNome"].ToString().Trim();
                novo.Data = System.DateTime.Parse(dr["Data"].ToString());
                novo.Valor = decimal.Parse(dr["Valor"].ToString());
                novo.Caixa.Codigo = dr["CaixaCodigo"].ToString().Trim();
                novo.Caixa.Nome = dr["CaixaNome"].ToString().Trim();
                novo.SeqOrigem = int.Parse(dr["SeqOrigem"].ToString());
                novo.Especie.Nome = dr["EspecieNome"].ToString().Trim();
                novo.NaturezaNome = dr["NaturezaNome"].ToString().Trim();
                novo.Historico = dr["Historico"].ToString().Trim();

                list.Add(novo);
            }

            // The DataSet is disposed once all rows have been copied into the list.
            dataSet.Dispose();

            return list;
        }

    }
}
