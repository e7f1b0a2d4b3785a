/*
 * Loads financial bills (Contas) from SQL Server by number and turns each row into a Conta, and
 * also fetches a panel text for one bill. Listar runs a single SELECT that joins each bill to its
 * lookup tables, maps code letters to labels and adds two subquery columns for order and cash
 * entry. It then fills a Conta per row and derives the note label, a nullable payment date, Prazo,
 * Atraso and, for open bills, VrCorrigido. It also calls the customer, branch and cash-entry DAL
 * classes to complete the object. Every failure is rethrown as a plain Exception with a ContaDAL
 * prefix; GetPainel only opens a connection and delegates to the overload that takes a command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo.Financeiro;

namespace Persistencia.Financeiro
{
    public partial class ContaDAL
    {
        /// <summary>
        /// The list must hold at least one number. There is no order by, so the result order is
        /// whatever the server returns. Numbers with no bill, or with a bill missing any joined
        /// lookup row, are simply absent from the result; duplicate numbers do not duplicate rows.
        /// </summary>
        public static List<Conta> Listar(List<int> listaIDsContas)
        {
            // The six lookup tables are joined through the where clause, so they act as inner
            // joins; MV is a left join, so bills without a note still come back with the coalesced
            // blanks and zeros. The numbers are joined as text: [3, 8] gives "in (3, 8)", while an
            // empty list gives "in ()", which the server rejects, and that error ends in the outer
            // catch. The date coalesces to 1900-01-01 keep DBNull out of those columns. The Atraso
            // column counts day boundaries from the due date to the server's current date, floored
            // at 0.
            string xSQL = @" select 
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
                  from MVItens (ReadUncommitted)
                       inner join Pedidositens 
                          on mvitens.PedidoItem = PedidosItens.Seq
                 where MVItens.SeqNota = MV.seq),'') as Pedido , 
      coalesce((select  top 1  CaixaContas.Nome + ' (Usuario:'+ CaixaLancamentos.usuario+')' 
                  from CaixaLancamentos 
                       inner join CaixaContas 
                          on Caixalancamentos.Caixa = CaixaContas.Codigo
                 where CaixaLancamentos.SeqOrigem = Contas.Numero order by numero desc),'') as Caixa                    
from Clifor (ReadUncommitted), Carteiras (ReadUncommitted), Vendedores (ReadUncommitted), 
     Especies (ReadUncommitted), Naturezas (ReadUncommitted), CCustos (ReadUncommitted), Contas (ReadUncommitted) 
      left join MV (ReadUncommitted) 
        on MV.Seq = Contas.SeqNota 
where Contas.Numero in (" + string.Join(", ", listaIDsContas) + @") 
  and Clifor.Codigo = Contas.Clifor 
  and Carteiras.Codigo = Contas.Carteira 
  and Vendedores.Codigo = Contas.Vendedor 
  and Especies.Codigo = Contas.Especie 
  and Naturezas.Id = Contas.Natureza 
  and CCustos.Codigo = Contas.CCusto ";
            List<Conta> lista = new List<Conta>();

            try
            {
                // The using blocks close the connection, command and reader even when a row fails
                // and an exception leaves the loop.
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        comm.Connection = conn;
                        comm.CommandText = xSQL;
                        comm.Parameters.Clear();
                        conn.Open();
                        // All per-row work, including the calls to the other DAL classes, runs
                        // while this reader is still open.
                        using (SqlDataReader dr = comm.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // The code writes straight into item.Clifor, Especie, Natureza,
                                // Filial, CCusto, CaixaDestino and Caixa, so a new Conta must
                                // already hold those nested objects, or these assignments throw.
                                Conta item = new Conta();
                                item.Numero = Modelo._Util.Util.ConverteParaInteiro(dr["Numero"]);
                                item.Fantasma = Modelo._Util.Util.ConverteParaString(dr["Fantasma"]);
                                item.Essencia = Modelo._Util.Util.ConverteParaString(dr["Essencia"]);
                                item.EssenciaNome = Modelo._Util.Util.ConverteParaString(dr["EssenciaNome"]);
                                item.Clifor.Codigo = Modelo._Util.Util.ConverteParaString(dr["Clifor"]);
                                item.Clifor.Nome = Modelo._Util.Util.ConverteParaString(dr["CliforNome"]);
                                item.CodCarteira = Modelo._Util.Util.ConverteParaString(dr["Carteira"]);
                                item.CarteiraNome = Modelo._Util.Util.ConverteParaString(dr["CarteiraNome"]);
                                item.CodVendedor = Modelo._Util.Util.ConverteParaString(dr["Vendedor"]);
                                item.NomeVendedor = Modelo._Util.Util.ConverteParaString(dr["VendedorNome"]);
                                item.TipoVendedor = Modelo._Util.Util.ConverteParaString(dr["VendedorTipo"]);
                                item.Especie.Codigo = Modelo._Util.Util.ConverteParaString(dr["Especie"]);
                                item.Especie.Nome = Modelo._Util.Util.ConverteParaString(dr["EspecieNome"]);
                                item.Natureza.Id = Modelo._Util.Util.ConverteParaString(dr["Natureza"]);
                                item.Natureza.Nome = Modelo._Util.Util.ConverteParaString(dr["NaturezaNome"]);
                                item.Filial.Codigo = Modelo._Util.Util.ConverteParaString(dr["Filial"]);
                                item.Parcela = Modelo._Util.Util.ConverteParaInteiro(dr["Parcela"]);
                                item.SeqMV = Modelo._Util.Util.ConverteParaInteiro(dr["SeqNota"]);
                                item.MVFilial = Modelo._Util.Util.ConverteParaString(dr["NotaFilial"]);
                                item.MVSerie = Modelo._Util.Util.ConverteParaString(dr["NotaSerie"]);
                                item.MVNumero = Modelo._Util.Util.ConverteParaInteiro(dr["NotaNumero"]);
                                item.Nota = "";
                                // The note label is built only when there is a linked note. SeqMV
                                // 57, filial "01", serie "1" and numero 123 give "57 [01 1 123]";
                                // filial and serie are trimmed because the query pads missing
                                // values with a space.
                                if (item.SeqMV != 0) { item.Nota = item.SeqMV.ToString() + " [" + item.MVFilial.Trim() + " " + item.MVSerie.Trim() + " " + item.MVNumero.ToString() + "]"; }
                                item.Situacao = Modelo._Util.Util.ConverteParaString(dr["Situacao"]);
                                item.SituacaoNome = Modelo._Util.Util.ConverteParaString(dr["SituacaoNome"]);
                                item.Motivo = Modelo._Util.Util.ConverteParaString(dr["Motivo"]);
                                item.MotivoNome = Modelo._Util.Util.ConverteParaString(dr["MotivoNome"]);
                                item.Posicao = Modelo._Util.Util.ConverteParaString(dr["Posicao"]);
                                item.PosicaoNome = Modelo._Util.Util.ConverteParaString(dr["PosicaoNome"]);
                                item.DataVencOriginal = Modelo._Util.Util.ConverteParaData(dr["DataVencimentoOriginal"]);
                                item.DataVencimento = Modelo._Util.Util.ConverteParaData(dr["DataVencimento"]);
                                item.Prazo = Modelo._Util.Util.ConverteParaInteiro(dr["Prazo"]);
                                // An unpaid bill arrives here as 1900-01-01 because of the
                                // coalesce in the query.
                                item.DataPagamento = Modelo._Util.Util.ConverteParaData(dr["DataPagamento"]);
                                item.DataCompensacao = Modelo._Util.Util.ConverteParaData(dr["DataCompensacao"]);
                                item.ValorOriginal = Modelo._Util.Util.ConverteParaDecimal(dr["ValorOriginal"]);
                                item.Valor = Modelo._Util.Util.ConverteParaDecimal(dr["Valor"]);
                                item.VrPago = Modelo._Util.Util.ConverteParaDecimal(dr["VrPago"]);
                                item.VrCancelado = Modelo._Util.Util.ConverteParaDecimal(dr["VrCancelado"]);
                                item.VrDesconto = Modelo._Util.Util.ConverteParaDecimal(dr["VrDesconto"]);
                                item.VrAcrescimo = Modelo._Util.Util.ConverteParaDecimal(dr["VrAcrescimo"]);
                                item.VrVariacao = Modelo._Util.Util.ConverteParaDecimal(dr["VrVariacao"]);
                                item.Comissao = Modelo._Util.Util.ConverteParaDecimal(dr["Comissao"]);
                                item.NumInterno = Modelo._Util.Util.ConverteParaString(dr["NumInterno"]);
                                item.NumExterno = Modelo._Util.Util.ConverteParaString(dr["NumExterno"]);
                                item.Documento = Modelo._Util.Util.ConverteParaString(dr["Documento"]);
                                item.DescIncondicional = Modelo._Util.Util.ConverteParaDecimal(dr["DescIncondicional"]);
                                item.PercJuros = Modelo._Util.Util.ConverteParaDecimal(dr["TaxaPermanencia"]);
                                item.DiasPermanencia = Modelo._Util.Util.ConverteParaDecimal(dr["DiasPermanencia"]);
                                item.TaxaAdminist = Modelo._Util.Util.ConverteParaDecimal(dr["TaxaAdminist"]);
                                item.FlagEmitido = Modelo._Util.Util.ConverteParaString(dr["FlagEmitido"]);
                                item.Tic = Modelo._Util.Util.ConverteParaString(dr["Tic"]);
                                item.Bordero = Modelo._Util.Util.ConverteParaString(dr["Bordero"]);
                                item.Texto = Modelo._Util.Util.ConverteParaString(dr["Texto"]);
                                item.Liberacao = Modelo._Util.Util.ConverteParaString(dr["Liberacao"]);
                                item.LiberacaoUsuario = Modelo._Util.Util.ConverteParaString(dr["LiberacaoUsuario"]);
                                item.DataEmissao = Modelo._Util.Util.ConverteParaData(dr["DataEmissao"]);
                                item.DataCompetencia = Modelo._Util.Util.ConverteParaData(dr["DataCompetencia"]);
                                item.DataEmissaoBoleto = Modelo._Util.Util.ConverteParaData(dr["DataEmissaoBoleto"]);
                                item.FormaReajuste = Modelo._Util.Util.ConverteParaString(dr["FormaReajuste"]);
                                item.FormaReajusteNome = Modelo._Util.Util.ConverteParaString(dr["FormaReajusteNome"]);
                                item.Indice = Modelo._Util.Util.ConverteParaString(dr["Indice"]);
                                item.VrIndexado = Modelo._Util.Util.ConverteParaDecimal(dr["VrIndexado"]);
                                item.VrDespesas = Modelo._Util.Util.ConverteParaDecimal(dr["VrDespesas"]);
                                item.CCusto.Codigo = Modelo._Util.Util.ConverteParaString(dr["CCusto"]);
                                item.CCusto.Nome = Modelo._Util.Util.ConverteParaString(dr["CCustoNome"]);
                                item.PercMulta = Modelo._Util.Util.ConverteParaDecimal(dr["PercMulta"]);
                                item.CodigoBarra = Modelo._Util.Util.ConverteParaString(dr["CodigoBarra"]);
                                item.Remessa = Modelo._Util.Util.ConverteParaInteiro(dr["Remessa"]);
                                item.PixQRCode = Modelo._Util.Util.ConverteParaString(dr["PixQRCode"]);

                                item.IdPedido = Modelo._Util.Util.ConverteParaInteiro(dr["Pedido"]);
                                // CaixaDestino.Nome takes the label from the subquery, formed as
                                // the cash account name followed by the user in parentheses, from
                                // the entry with the highest numero for this bill. The query
                                // returns an empty string when there is none.
                                item.CaixaDestino.Nome = Modelo._Util.Util.ConverteParaString(dr["Caixa"]);

                                item.DataPagamentoNull = item.DataPagamento;
                                // The 1900 placeholder is turned back into null here, so callers
                                // can tell an unpaid bill from a paid one.
                                if (item.DataPagamento.Year <= 1900) item.DataPagamentoNull = null;
                                // Prazo is replaced by the day count from emission to due date.
                                // Emission 1 March and due 31 March give 30; the cast drops any
                                // fraction of a day.
                                item.Prazo = (int)item.DataVencimento.Subtract(item.DataEmissao).TotalDays;
                                // This takes the server-side Atraso column, parsed from its text.
                                item.Atraso = (int.Parse(dr["Atraso"].ToString()));

                                item.CodUsuario = Modelo._Util.Util.ConverteParaString(dr["Usuario"]);

                                // Atraso is then worked out again in C# from this machine's date,
                                // starting from 0. For an open bill due 10 June and read on 15
                                // June, it becomes 5; a bill not yet due stays 0.
                                item.Atraso = 0;
                                if (item.Situacao == "A")
                                {
                                    if (item.DataVencimento < DateTime.Now.Date)
                                        item.Atraso = (int)DateTime.Now.Date.Subtract(item.DataVencimento).TotalDays;

                                    // Fine is a flat percentage of Valor, added only when Atraso
                                    // is above 0. Interest is a percentage
                                    // per day of delay. Valor 100, PercMulta 2, PercJuros 0.1 and
                                    // Atraso 10 give 100 + 2 + 1 = 103.00. The result is truncated
                                    // to 2 places, not rounded. VrCorrigido is only set for open
                                    // bills.
                                    item.VrCorrigido = (Modelo._Util.Util.Truncar((item.Valor + (item.Atraso > 0 ? (item.Valor * item.PercMulta / 100) : 0m) + (item.Valor * item.PercJuros / 100 * item.Atraso)), 2));
                                }
                                else
                                {
                                    // For any Situacao other than "A", delay counts only when
                                    // payment came after the due date. Due 15 June and paid 20
                                    // June gives 5. An unpaid placeholder of 1900-01-01 is never
                                    // later than the due date, so such bills keep 0.
                                    if (item.DataVencimento < item.DataPagamento)
                                    {
                                        item.Atraso = (int)item.DataPagamento.Subtract(item.DataVencimento).TotalDays;
                                    }
                                }

                                // The customer and branch codes are set again right before the
                                // lookups that use them as keys.
                                item.Clifor.Codigo = Modelo._Util.Util.ConverteParaString(dr["Clifor"]);
                                item.Filial.Codigo = Modelo._Util.Util.ConverteParaString(dr["Filial"]);
                                try
                                {
                                    // item.Clifor, keyed by the Codigo just set, is handed to
                                    // CliforDAL.Ler. Any failure is rewrapped with that code, so
                                    // the message names the customer that could not be read.
                                    Cadastro.CliforDAL.Ler(item.Clifor);
                                }
                                catch (Exception a)
                                {

                                    throw new Exception("ContaDAL - Falha na leitura de CLIFOR " + item.Clifor.Codigo + ". \n" + a.Message);
                                }


                                try
                                {
                                    // The same pattern applies to the branch, keyed by the Filial
                                    // code read from the row.
                                    Cadastro.FilialDAL.Ler(item.Filial);
                                }
                                catch (Exception b)
                                {

                                    throw new Exception("ContaDAL - Falha na leitura de FILIAL " + item.Filial.Codigo + ". \n" + b.Message);
                                }

                                try
                                {
                                    //Conta de caixa destino
                                    CaixaLancamento l = new CaixaLancamento();
                                    // SeqOrigem is set to the bill number, the same key the Caixa
                                    // subquery in the SQL uses. The code and name read back go
                                    // into item.Caixa, which is separate from CaixaDestino above.
                                    l.SeqOrigem = item.Numero;
                                    CaixaLancamentoDAL.LerConta(l);
                                    item.Caixa.Codigo = l.Caixa.Codigo;
                                    item.Caixa.Nome = l.Caixa.Nome;

                                }
                                catch (Exception c)
                                {

                                    throw new Exception("ContaDAL - Falha na leitura de Conta caixa " + item.Filial.Codigo + "\n" + c.Message);
                                }

                                // A row is added only after every lookup has succeeded. A failure
                                // on any row aborts the whole call, and no partial list is
                                // returned.
                                lista.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception d)
            {
                // This also catches the exceptions thrown inside the loop, so their messages end
                // up behind a second ContaDAL prefix. Only the Message text is carried over; the
                // caught exception is not attached as InnerException.
                throw new Exception("ContaDAL - Falha na leitura de conta (sem command). \n" + d.Message);
            }
            // The list is empty when no number matched a bill with all its lookup rows.
            return lista;
        }


        /// <summary>
        /// Returns the text from the overload that takes a SqlCommand. This method only provides an
        /// open connection, and the using block closes it afterwards.
        /// </summary>
        public static string GetPainel(Conta conta)
        {
            string rt = "";
            try
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    conn.Open();
                    // The command is created on the already open connection, so the overload
                    // receives a command it can run immediately.
                    SqlCommand comm = conn.CreateCommand();
                    comm.Connection = conn;
                    rt = GetPainel(conta, comm);
                }
            }
            catch (Exception b)
            {
                // Errors from opening the connection and errors raised by the overload are both
                // rewrapped here with the same prefix, keeping only the message text.
                throw new Exception("ContaDAL - Falha na leitura de painel (sem command). \n" + b.Message);
            }
            return rt;
        }
    }

}
