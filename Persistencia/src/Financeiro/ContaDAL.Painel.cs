/*
 * Reads and writes rows of the Contas table through ADO.NET with SqlClient. GetPainel runs one
 * joined query on a command the caller supplies and maps the row onto the passed Conta. It then
 * derives prazo, atraso and the corrected value, and reuses the same command to load client,
 * branch and cash-account details. The Existe overloads and the two collection readers each open
 * their own connection from the configured connection string. The Incluir overloads open one
 * connection and one transaction, insert each Conta and then its ContaAnotacao through the
 * command-taking Incluir overloads, commit, and only then write a log entry.
 */
using Persistencia.Cadastro;
using Modelo;
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.Financeiro;
using Modelo.Pesquisa;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

namespace Persistencia.Financeiro
{
    public partial class ContaDAL
    {
        /// <summary>
        /// Fills the given conta in place from the row whose Numero equals conta.Numero. It returns
        /// an empty string, or a not-found message when no row matches. The command must already
        /// have an open connection and any transaction it needs. Its text and parameters are
        /// replaced, and it is reused for the follow-up reads, so the reader must be closed before
        /// those run. Any exception, including those from the follow-up reads, is rewrapped by the
        /// outer catch.
        /// </summary>
        public static string GetPainel(Conta conta, SqlCommand command)
        {
            string msg = "";
            // Reset before querying so a conta object reused across calls reports false when the
            // lookup finds nothing.
            conta.Existe = false;

            try
            {

                #region comando

                // The joins written in the where clause act as inner joins, so a conta whose
                // Clifor, Carteira, Vendedor, Especie, Natureza or CCusto has no matching row is
                // treated as nonexistent. MV is a left join, so contas without a note still
                // return, with the coalesce defaults 0 and a single space. Null dates come back as
                // 1900-01-01 so the mapping always receives a date. The correlated subqueries take
                // one pedido from the note items, and the cash entry with the highest numero
                // referencing this conta, or an empty string.
                string query = @" select top 1 
      Contas.Numero,  
      Contas.Fantasma,
      Contas.Essencia,  
      case
        when Contas.Essencia = 'P' then 'A Pagar'
        when Contas.Essencia = 'R' then 'A Receber'
        else Contas.Essencia
      end as EssenciaNome,
      Contas.Clifor,  
      Clifor.Nome as CliforNome,  
      Contas.Carteira, 
      Carteiras.Nome as CarteiraNome,  
      Contas.Vendedor,  
      Vendedores.Tipo as VendedorTipo,
      Vendedores.Nome as VendedorNome,  
      Especies.Nome as EspecieNome,  
      Contas.Natureza,  
      Contas.Filial,  
      Contas.Parcela,  
      Naturezas.Nome as NaturezaNome,  
      Contas.Especie, 
      coalesce(Contas.SeqNota,  0) as SeqNota, 
      coalesce(MV.Filial,  ' ') as NotaFilial, 
      coalesce(MV.Serie,  ' ') as NotaSerie, 
      coalesce(MV.Numero,  0) as NotaNumero, 
      Contas.Situacao, 
      case 
        when Contas.Situacao = 'A' then 'Aberto' 
        when Contas.Situacao = 'L' then 'Liquidado' 
        else 'A' 
      end as SituacaoNome, 
      Contas.Motivo, 
      case 
        when Contas.Motivo = 'A' then 'Aberto' 
        when Contas.Motivo = 'P' then 'Pago' 
        when Contas.Motivo = 'R' then 'Renegociado' 
        when Contas.Motivo = 'C' then 'Cancelado' 
        when Contas.Motivo = 'D' then 'Aplicado' 
        else 'Aberto' 
      end as MotivoNome, 
      Contas.Posicao,  
      case 
        when Contas.Posicao = 'P' then 'Cart Própria' 
        when Contas.Posicao = 'E' then 'Execução' 
        when Contas.Posicao = 'V' then 'Vinculada' 
        when Contas.Posicao = 'C' then 'Cobrança' 
        when Contas.Posicao = 'D' then 'Desconto' 
        else Contas.Posicao 
      end as PosicaoNome, 
      Contas.DataVencimento, 
      Contas.DataVencimentoOriginal,  
      Contas.Prazo,  
      Contas.DataPagamento as DataPagamentoNull, 
      coalesce(Contas.DataPagamento, '1900-01-01') as DataPagamento, 
      coalesce(Contas.DataCompensacao, '1900-01-01') as DataCompensacao,
      Contas.Valor,  
      Contas.ValorOriginal,  
      Contas.VrPago, 
      Contas.VrCancelado, 
      Contas.VrDesconto, 
      Contas.VrAcrescimo, 
      Contas.VrVariacao, 
      Contas.Comissao, 
      Contas.NumInterno,  
      Contas.NumExterno,  
      Contas.Documento, 
      Contas.DescIncondicional, 
      Contas.TaxaPermanencia,  
      Contas.DiasPermanencia,  
      Contas.TaxaAdminist,  
      Contas.FlagEmitido, 
      Contas.Tic, 
      Contas.Bordero,  
      Contas.Texto, 
      Contas.Liberacao, 
      Contas.LiberacaoUsuario, 
      Contas.DataEmissao,
      Contas.DataCompetencia,
      coalesce(Contas.DataEmissaoBoleto,  '1900-01-01') as DataEmissaoBoleto, 
      Contas.FormaReajuste, 
      case 
        when Contas.FormaReajuste = 'NN' then 'Não Reajustável' 
        when Contas.FormaReajuste = 'SF' then 'No Faturamento' 
        when Contas.FormaReajuste = 'SP' then 'No Pagamento' 
        else Contas.FormaReajuste 
      end as FormaReajusteNome, 
      coalesce(Contas.Indice,  '') as Indice, 
      Contas.VrIndexado,  
      Contas.VrDespesas, 
      Contas.CCusto, 
      CCustos.Nome as CCustoNome, 
      Contas.PercMulta,  
      Contas.CodigoBarra, 
      Contas.Remessa,
      Contas.PixQRCode,
      case 
          when(dateDiff(Day, Contas.DataVencimento, getDate())) > 0 then(dateDiff(Day, Contas.DataVencimento, getDate())) 
          else 0 
      end as Atraso,
      Contas.Usuario, 
	  coalesce((select top 1 PedidosItens.Pedido  
                 from MVItens 
                 inner join Pedidositens 
                    on mvitens.PedidoItem = PedidosItens.Seq
                where MVItens.SeqNota = MV.seq),'') as Pedido , 
      Coalesce((select  top 1  CaixaContas.Nome + ' (Usuario:'+ CaixaLancamentos.usuario+')' 
                  from CaixaLancamentos 
                       inner join CaixaContas 
                          on Caixalancamentos.Caixa = CaixaContas.Codigo
                 where CaixaLancamentos.SeqOrigem = Contas.Numero 
                 order by numero desc),'') as Caixa                    

 from Clifor (ReadUncommitted), Carteiras (ReadUncommitted), Vendedores (ReadUncommitted), 
      Especies (ReadUncommitted), Naturezas (ReadUncommitted), CCustos (ReadUncommitted), 
      Contas (ReadUncommitted) 
      left join MV (ReadUncommitted) 
        on MV.Seq = Contas.SeqNota 
where Contas.Numero = @Numero 
  and Clifor.Codigo = Contas.Clifor 
  and Carteiras.Codigo = Contas.Carteira 
  and Vendedores.Codigo = Contas.Vendedor 
  and Especies.Codigo = Contas.Especie 
  and Naturezas.Id = Contas.Natureza 
  and CCustos.Codigo = Contas.CCusto ";

                #endregion comando

                command.CommandText = query;
                // Clearing first keeps parameters from an earlier statement on this shared command
                // from being sent with this query.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", conta.Numero));
                command.Parameters.Add(new SqlParameter("@Fantasma", conta.Fantasma));
                bool existe = false;

                // With top 1 the loop body runs at most once, and existe records whether that row
                // was found.
                using (SqlDataReader LE = command.ExecuteReader())
                {
                    while (LE.Read())
                    {
                        existe = true;

                        conta.Existe = true;
                        conta.Numero = Util.ConverteParaInteiro(LE["Numero"]);
                        conta.Fantasma = Util.ConverteParaString(LE["Fantasma"]);
                        conta.Essencia = Util.ConverteParaString(LE["Essencia"]);
                        conta.EssenciaNome = Util.ConverteParaString(LE["EssenciaNome"]);
                        conta.Clifor.Codigo = Util.ConverteParaString(LE["Clifor"]);
                        conta.Clifor.Nome = Util.ConverteParaString(LE["CliforNome"]);
                        conta.CodCarteira = Util.ConverteParaString(LE["Carteira"]);
                        conta.CarteiraNome = Util.ConverteParaString(LE["CarteiraNome"]);
                        conta.CodVendedor = Util.ConverteParaString(LE["Vendedor"]);
                        conta.NomeVendedor = Util.ConverteParaString(LE["VendedorNome"]);
                        conta.TipoVendedor = Util.ConverteParaString(LE["VendedorTipo"]);
                        conta.Especie.Codigo = Util.ConverteParaString(LE["Especie"]);
                        conta.Especie.Nome = Util.ConverteParaString(LE["EspecieNome"]);
                        conta.Natureza.Id = Util.ConverteParaString(LE["Natureza"]);
                        conta.Natureza.Nome = Util.ConverteParaString(LE["NaturezaNome"]);
                        conta.Filial.Codigo = Util.ConverteParaString(LE["Filial"]);
                        conta.Parcela = Util.ConverteParaInteiro(LE["Parcela"]);
                        conta.SeqMV = Util.ConverteParaInteiro(LE["SeqNota"]);
                        conta.MVFilial = Util.ConverteParaString(LE["NotaFilial"]);
                        conta.MVSerie = Util.ConverteParaString(LE["NotaSerie"]);
                        conta.MVNumero = Util.ConverteParaInteiro(LE["NotaNumero"]);
                        conta.Nota = "";
                        // Example: SeqNota 1520, filial "01 ", série "1" and número 3300 give
                        // "1520 [01 1 3300]". A conta without a note has SeqNota coalesced to 0,
                        // so Nota stays empty.
                        if (conta.SeqMV != 0)
                        {
                            conta.Nota = conta.SeqMV.ToString() + " [" + conta.MVFilial.Trim() + " " + conta.MVSerie.Trim() + " " + conta.MVNumero.ToString() + "]";
                        }
                        conta.Situacao = Util.ConverteParaString(LE["Situacao"]);
                        conta.SituacaoNome = Util.ConverteParaString(LE["SituacaoNome"]);
                        conta.Motivo = Util.ConverteParaString(LE["Motivo"]);
                        conta.MotivoNome = Util.ConverteParaString(LE["MotivoNome"]);
                        conta.Posicao = Util.ConverteParaString(LE["Posicao"]);
                        conta.PosicaoNome = Util.ConverteParaString(LE["PosicaoNome"]);
                        conta.DataVencOriginal = Util.ConverteParaData(LE["DataVencimentoOriginal"]);
                        conta.DataVencimento = Util.ConverteParaData(LE["DataVencimento"]);
                        conta.Prazo = Util.ConverteParaInteiro(LE["Prazo"]);
                        conta.DataPagamento = Util.ConverteParaData(LE["DataPagamento"]);
                        conta.DataCompensacao = Util.ConverteParaData(LE["DataCompensacao"]);
                        conta.ValorOriginal = Util.ConverteParaDecimal(LE["ValorOriginal"]);
                        conta.Valor = Util.ConverteParaDecimal(LE["Valor"]);
                        conta.VrPago = Util.ConverteParaDecimal(LE["VrPago"]);
                        conta.VrCancelado = Util.ConverteParaDecimal(LE["VrCancelado"]);
                        conta.VrDesconto = Util.ConverteParaDecimal(LE["VrDesconto"]);
                        conta.VrAcrescimo = Util.ConverteParaDecimal(LE["VrAcrescimo"]);
                        conta.VrVariacao = Util.ConverteParaDecimal(LE["VrVariacao"]);
                        conta.Comissao = Util.ConverteParaDecimal(LE["Comissao"]);
                        conta.NumInterno = Util.ConverteParaString(LE["NumInterno"]);
                        conta.NumExterno = Util.ConverteParaString(LE["NumExterno"]);
                        conta.Documento = Util.ConverteParaString(LE["Documento"]);
                        conta.DescIncondicional = Util.ConverteParaDecimal(LE["DescIncondicional"]);
                        conta.PercJuros = Util.ConverteParaDecimal(LE["TaxaPermanencia"]);
                        conta.DiasPermanencia = Util.ConverteParaDecimal(LE["DiasPermanencia"]);
                        conta.TaxaAdminist = Util.ConverteParaDecimal(LE["TaxaAdminist"]);
                        conta.FlagEmitido = Util.ConverteParaString(LE["FlagEmitido"]);
                        conta.Tic = Util.ConverteParaString(LE["Tic"]);
                        conta.Bordero = Util.ConverteParaString(LE["Bordero"]);
                        conta.Texto = Util.ConverteParaString(LE["Texto"]);
                        conta.Liberacao = Util.ConverteParaString(LE["Liberacao"]);
                        conta.LiberacaoUsuario = Util.ConverteParaString(LE["LiberacaoUsuario"]);
                        conta.DataEmissao = Util.ConverteParaData(LE["DataEmissao"]);
                        conta.DataCompetencia = Util.ConverteParaData(LE["DataCompetencia"]);
                        conta.DataEmissaoBoleto = Util.ConverteParaData(LE["DataEmissaoBoleto"]);
                        conta.FormaReajuste = Util.ConverteParaString(LE["FormaReajuste"]);
                        conta.FormaReajusteNome = Util.ConverteParaString(LE["FormaReajusteNome"]);
                        conta.Indice = Util.ConverteParaString(LE["Indice"]);
                        conta.VrIndexado = Util.ConverteParaDecimal(LE["VrIndexado"]);
                        conta.VrDespesas = Util.ConverteParaDecimal(LE["VrDespesas"]);
                        conta.CCusto.Codigo = Util.ConverteParaString(LE["CCusto"]);
                        conta.CCusto.Nome = Util.ConverteParaString(LE["CCustoNome"]);
                        conta.PercMulta = Util.ConverteParaDecimal(LE["PercMulta"]);
                        conta.CodigoBarra = Util.ConverteParaString(LE["CodigoBarra"]);
                        conta.Remessa = Util.ConverteParaInteiro(LE["Remessa"]);
                        conta.PixQRCode = Util.ConverteParaString(LE["PixQRCode"]);
                        conta.IdPedido = Util.ConverteParaInteiro(LE["Pedido"]);
                        conta.CaixaDestino.Nome = Util.ConverteParaString(LE["Caixa"]);

                        conta.DataPagamentoNull = conta.DataPagamento;
                        // A null DataPagamento arrives as the 1900-01-01 default, so any year
                        // below 1901 is turned back into a null nullable date. A real payment date
                        // is kept as is.
                        if (conta.DataPagamento.Year < 1901) conta.DataPagamentoNull = null;
                        // The prazo read from the column is replaced by the whole days from
                        // emission to due date. Emitted on day 1 and due on day 31 of the same
                        // month gives 30. The int cast truncates toward zero, and a due date
                        // before emission gives a negative prazo.
                        TimeSpan resultado = conta.DataVencimento.Subtract(conta.DataEmissao);
                        conta.Prazo = (int)resultado.TotalDays;

                        conta.Atraso = int.Parse(LE["Atraso"].ToString());

                        conta.CodUsuario = Util.ConverteParaString(LE["Usuario"]);

                        #region calculos

                        #region Atrasos e Juros

                        // The value assigned from the query above is replaced here by one computed
                        // from the application clock and the conta's situation.
                        conta.Atraso = 0;
                        // Only open contas (situação A) get a delay measured against today and a
                        // corrected value. Every other situation measures delay against the
                        // payment date.
                        if (conta.Situacao == "A")
                        {
                            // The comparison uses the local date with no time part, so a conta due
                            // today has zero delay.
                            if (conta.DataVencimento < DateTime.Now.Date)
                            {
                                resultado = DateTime.Now.Date.Subtract(conta.DataVencimento);
                                conta.Atraso = (int)resultado.TotalDays;
                            }
                            // The corrected value is valor, plus a one-time fine only when
                            // overdue, plus daily interest times days late, truncated to two
                            // decimals. For example, valor 1000 with PercMulta 2, PercJuros 0.1
                            // and atraso 10 gives 1000 + 20 + 1 × 10 = 1030.00. When the conta is
                            // not overdue, the result equals valor. VrCorrigido is assigned only
                            // in this open branch.
                            conta.VrCorrigido = Util.Truncar((conta.Valor + (conta.Atraso > 0 ? (conta.Valor * (conta.PercMulta / 100)) : 0m)) + ((conta.Valor * (conta.PercJuros / 100)) * conta.Atraso), 2);
                        }
                        else
                        {
                            // When no payment date exists, the 1900-01-01 default is earlier than
                            // any due date, so the comparison is false and atraso stays 0.
                            // Example: due on day 10, paid on day 14 gives atraso 4.
                            if (conta.DataVencimento < conta.DataPagamento)
                            {
                                resultado = conta.DataPagamento.Subtract(conta.DataVencimento);
                                conta.Atraso = (int)resultado.TotalDays;
                            }
                        }

                        #endregion Atrasos e Juros

                        // The follow-up reads below look up Clifor and Filial by these codes, so
                        // the codes must be in place before the reader closes.
                        conta.Clifor.Codigo = Util.ConverteParaString(LE["Clifor"]);
                        conta.Filial.Codigo = Util.ConverteParaString(LE["Filial"]);

                        #endregion calculos
                    }
                }
                // When nothing matched, the message is returned without throwing, no follow-up
                // reads run, and conta.Existe stays false.
                if (!existe)
                {
                    msg = String.Format("Não existe a conta {0} {1}", conta.Numero, conta.Fantasma);
                    return msg;
                }

                try
                {
                    // Passing the same command means the client read shares the caller's
                    // connection and any transaction. Its failure is rewrapped with the client
                    // code for context.
                    CliforDAL.Ler(conta.Clifor, command);
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha na leitura de CLIFOR " + conta.Clifor.Codigo + ". \n" + ex.Message);
                }
                try
                {
                    // Also runs on the shared command. A failure here names the filial code in the
                    // message.
                    FilialDAL.Ler(conta.Filial, command);
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha na leitura de FILIAL " + conta.Filial.Codigo + ". \n" + ex.Message);
                }

                try
                {
                    // A fresh CaixaLancamento keyed by SeqOrigem = conta.Numero is looked up. Only
                    // its Caixa code and name are copied, into conta.Caixa, which is separate from
                    // CaixaDestino filled by the query's subquery.
                    CaixaLancamento lanc = new CaixaLancamento();
                    lanc.SeqOrigem = conta.Numero;
                    CaixaLancamentoDAL.LerConta(lanc, command);
                    conta.Caixa.Codigo = lanc.Caixa.Codigo;
                    conta.Caixa.Nome = lanc.Caixa.Nome;

                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha na leitura de Conta caixa " + conta.Filial.Codigo + "\n" + ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Every failure in the method ends up as this exception, including the
                // already-wrapped ones above, whose text is nested inside. Only the inner message
                // text is kept, not its type or stack trace.
                throw new Exception("ContaDAL - Falha na leitura de conta 2. \n" + ex.Message); 
            }

            return msg;
        }
        /// <summary>
        /// Returns true when at least one Contas row has this Numero, using a connection opened
        /// just for this check. Unlike the overload with essencia, it reads without the
        /// ReadUncommitted hint.
        /// </summary>
        public static bool Existe(int numero)
        {
            bool retorno = true;

            #region comando

            string query = @"select count(*) from Contas where Numero = @Numero ";

            #endregion comando

            using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;

                try
                {
                    command.CommandText = query;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", numero));
                    // count(*) yields an int on SQL Server, so the direct cast holds. Any count
                    // above zero leaves retorno true.
                    int quantidade = (int)command.ExecuteScalar();
                    if (quantidade == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha em ver se existe de conta. \n" + ex.Message);
                }

                return retorno;
            }
        }
        /// <summary>
        /// Same check restricted to one essencia and read with ReadUncommitted. It returns false
        /// whenever no row matches numero and essencia together, for any essencia value, and true
        /// otherwise.
        /// </summary>
        public static bool Existe(int numero, string essencia)
        {
            bool retorno = true;

            #region comando

            string query = @"select count(*) from Contas (ReadUncommitted) where Numero = @Numero and Essencia = @Essencia";

            #endregion comando

            using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;

                try
                {
                    command.CommandText = query;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", numero));
                    command.Parameters.Add(new SqlParameter("@Essencia", essencia));
                    int quantidade = (int)command.ExecuteScalar();
                    if (quantidade == 0)
                    {
                        if (essencia.Equals("P"))
                        {
                            retorno = false;
                        }
                        else
                        {
                            retorno = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha em ver se existe via número e essência de contas. \n" + ex.Message);
                }

                return retorno;
            }
        }
        /// <summary>
        /// Runs the caller's SQL text as given, with no parameters, on its own connection, and
        /// collects the Id column of every row in reader order. The result must expose a column
        /// named Id holding an integer value. An empty result gives an empty list.
        /// </summary>
        public static IList<int> LerColecao(string query)
        {
            try
            {
                IList<int> lista = new List<int>();

                using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    con.Open();
                    SqlCommand command = con.CreateCommand();
                    command.Connection = con;

                    #region comando

                    command.CommandText = query;

                    #endregion comando

                    using (SqlDataReader LE = command.ExecuteReader())
                    {
                        while (LE.Read())
                        {
                            // Going through ToString and int.Parse means a null Id, which prints
                            // as an empty string, throws instead of becoming 0. The outer catch
                            // then wraps that error.
                            int numero = int.Parse(LE["Id"].ToString());
                            lista.Add(numero);
                        }
                    }
                    return lista;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ContaDAL - Falha leitura de coleção.\n" + ex.Message + "\n");
            }
        }

        /// <summary>
        /// Returns numero and carteira for receivable contas (Essencia R), ordered by numero. The
        /// four format slots receive whatever ValorClausulaSQL.GeraVerificaCampo builds for
        /// situação, numbers, clients and the due-date range. The caller's number and client lists
        /// are passed to the builder as strings.
        /// </summary>
        public static List<RecebimentoNumeroCarteira> LerColecaoRecebimentosComCarteira
            (
                bool verificaAbertos, bool verificaLiquidados, string listaContasNumeros, string listaClientesCodigos,
                List<DateTime> dataVencimento, List<DateTime> dataPagamento
            )
        {
            try
            {
                List<RecebimentoNumeroCarteira> retorno = new List<RecebimentoNumeroCarteira>();

                // Both flags false leaves the list empty. Both true gives A and L, and either flag
                // alone gives just its letter.
                List<string> lstSituacao = new List<string>();
                if (verificaAbertos) lstSituacao.Add("A");
                if (verificaLiquidados) lstSituacao.Add("L");

                #region comando

                string query = String.Format(@"select         
	Contas.Numero as 'ContaNumero',
	Contas.Carteira as 'CarteiraCodigo'
from Contas       
where Contas.Essencia = 'R'
	{0}
	{1}
	{2}
	{3}",
                    ValorClausulaSQL.GeraVerificaCampo("Contas.Situacao", lstSituacao, EnumSQLClausulaOperador.In),
                    ValorClausulaSQL.GeraVerificaCampo("Contas.Numero", listaContasNumeros, EnumSQLClausulaOperador.In),
                    ValorClausulaSQL.GeraVerificaCampo("Contas.Clifor", listaClientesCodigos, EnumSQLClausulaOperador.In),
                    ValorClausulaSQL.GeraVerificaCampo("Contas.DataVencimento", dataVencimento, EnumSQLClausulaOperador.Between)
                );
                // The payment-date range is appended only when liquidated contas are requested.
                // verificaAbertos is passed to the clause builder as an extra argument in that
                // case.
                query += verificaLiquidados ? ValorClausulaSQL.GeraVerificaCampo("Contas.DataPagamento", dataPagamento, EnumSQLClausulaOperador.Between, verificaAbertos) : "";
                // Appended after every filter, so the ordering always stays the final clause of
                // the statement.
                query += " order by Contas.Numero ";

                #endregion comando

                using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    SqlCommand command = con.CreateCommand();
                    command.Connection = con;

                    command.CommandText = query;

                    con.Open();

                    using (SqlDataReader LE = command.ExecuteReader())
                    {
                        while (LE.Read())
                        {
                            // Each row becomes one RecebimentoNumeroCarteira, so duplicate numbers
                            // in the result would give duplicate entries in the same order.
                            int numero = Util.ConverteParaInteiro(LE["ContaNumero"]);
                            string carteira = Util.ConverteParaString(LE["CarteiraCodigo"]);

                            retorno.Add(new RecebimentoNumeroCarteira(numero, carteira));
                        }
                    }
                    return retorno;
                }

            }
            catch (Exception ex)
            {
                throw new Exception("ContaDAL - Falha leitura de coleção com carteira.\n" + ex.Message + "\n");
            }
        }

        /// <summary>
        /// Inserts one conta and its annotation in a single transaction on a new connection. If
        /// either insert throws, the transaction is disposed without commit, which rolls it back,
        /// and no log entry is written.
        /// </summary>
        public static string Incluir(Conta conta)
        {
            using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                con.Open();
                using (SqlTransaction trans = con.BeginTransaction())
                {
                    using (SqlCommand command = con.CreateCommand())
                    {
                        command.Transaction = trans;

                        Incluir(conta, command);

                        // The annotation is built after the conta insert, so it sees the conta as
                        // it stands after Incluir(conta, command) has run on it.
                        ContaAnotacao anotacao = new ContaAnotacao(conta);
                        Incluir(anotacao, command);

                        trans.Commit();

                        // Logging happens after commit and is not given the command or the
                        // transaction, so the saved conta stays saved even if this call throws.
                        // The logged key is conta.Numero as it reads after the inserts.
                        Cadastro.LoggDAL.Incluir("Contas", conta.Numero.ToString(), "INCL", "");

                        // Success always returns an empty string. Failures surface only as
                        // exceptions.
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// All parcelas share one transaction, so a failure on any of them rolls back every insert
        /// of the batch. An empty list commits nothing but still writes the log entry. The log
        /// records a single entry for the whole list rather than one per numero.
        /// </summary>
        public static string Incluir(List<Conta> Parcelas)
        {
            using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                con.Open();
                using (SqlTransaction trans = con.BeginTransaction())
                {
                    using (SqlCommand command = con.CreateCommand())
                    {
                        command.Transaction = trans;

                        // Each parcela is inserted and then immediately followed by its
                        // annotation, before the next parcela starts, all on the same command.
                        foreach (Conta conta in Parcelas)
                        {

                            Incluir(conta, command);

                            ContaAnotacao anotacao = new ContaAnotacao(conta);
                            Incluir(anotacao, command);
                        }

                        trans.Commit();

                        Cadastro.LoggDAL.Incluir("Contas", "Lista de parcelas", "INCL", "");

                        return "";
                    }
                }
            }
        }

    }
}
