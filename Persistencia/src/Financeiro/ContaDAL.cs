/*
 * Loads one financial installment (Conta) from SQL Server by its number, filling the given object
 * in place with its own columns, joined descriptive names, linked invoice data and computed
 * lateness and corrected values. The public entry point without a command opens a connection and
 * delegates to the overload that takes a SqlCommand, which runs the main query and then reuses
 * that same command to load the related customer/supplier, branch and cash-register data. Callers
 * get an empty string when the installment was found, a readable message when it was not, and an
 * exception with stacked context prefixes on any other failure.
 */
using Modelo.Financeiro;
using Modelo;
using Modelo.Configuracao;
using System;
using Modelo._Util;
using Modelo.Cadastro;
using System.Linq;
using Microsoft.Data.SqlClient;
using Persistencia.Cadastro;



namespace Persistencia.Financeiro
{
    public partial class ContaDAL
    {

        /// <summary>
        /// Convenience overload for callers without an open connection: it opens its own connection
        /// from RegraNegocio.Conexao, creates a command on it and passes both to the two-argument
        /// Ler, returning that method's message unchanged.
        /// </summary>
        public static string Ler(Conta conta)
        {
            string Msg = "";
            try
            {
                // The using block closes the connection both on success and when the inner read
                // throws, so the related reads done inside Ler(conta, command) must finish before
                // this block ends.
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    conn.Open();
                    SqlCommand objCommand = conn.CreateCommand();
                    objCommand.Connection = conn;
                    Msg = ContaDAL.Ler(conta, objCommand);
                }
            }
            catch (Exception Ex)
            {
                // Any failure, including the wrapped messages thrown by the inner overload, is
                // rethrown with this prefix, so the final message names each layer it passed
                // through.
                throw new Exception("ContaDAL - Falha na leitura de conta (sem command). \n" + Ex.Message);
            }

            return Msg;

        }

        /// <summary>
        /// Core reader: it overwrites CommandText and clears the parameters of the caller's
        /// command, so that command must not be in use by an open reader. The conta object is both
        /// input (Numero) and output; Existe is reset first so a failed lookup never leaves it true
        /// from an earlier read.
        /// </summary>
        public static string Ler(Conta conta, SqlCommand command)
        {
            string Msg = "";
            conta.Existe = false;

            try
            {
                // Single-row query. The inner joins written as a comma list with WHERE conditions
                // require matching Clifor, Carteira, Vendedor, Especie, Naturezas and CCustos
                // rows, so an installment missing any of them is reported as not found. The
                // invoice (MV) is a left join whose missing columns are coalesced to 0 or blank.
                // Nullable dates are coalesced to 1900-01-01 so the C# converters always receive a
                // date. The CASE blocks turn one- or two-letter codes into display names. Every
                // table is read with the ReadUncommitted hint.
                string cmdSQL = " select top 1 \r\n" +
                                "      Contas.Numero,  \r\n" +
                                "      Contas.Fantasma,\r\n      Contas.Essencia,  \r\n      case\r\n        when Contas.Essencia = 'P' then 'A Pagar'\r\n        when Contas.Essencia = 'R' then 'A Receber'\r\n        else Contas.Essencia\r\n      end as EssenciaNome,\r\n      Contas.Clifor,  \r\n      Clifor.Nome as CliforNome,  \r\n      Contas.Carteira, \r\n      Carteiras.Nome as CarteiraNome,  \r\n      Contas.Vendedor,  \r\n      Vendedores.Tipo as VendedorTipo,\r\n      Vendedores.Nome as VendedorNome,  \r\n      Especies.Nome as EspecieNome,  \r\n      Especies.MeioPagamento as EspecieMeioPagamento,\r\n      Contas.Natureza,  \r\n      Contas.Filial,  \r\n      Contas.Parcela,  \r\n      Naturezas.Nome as NaturezaNome,  \r\n      Contas.Especie, \r\n      coalesce(Contas.SeqNota,  0) as SeqNota, \r\n      coalesce(MV.Filial,  ' ') as NotaFilial, \r\n      coalesce(MV.Serie,  ' ') as NotaSerie, \r\n      coalesce(MV.Numero,  0) as NotaNumero, \r\n      Contas.Situacao, \r\n      case \r\n        when Contas.Situacao = 'A' then 'Aberto' \r\n        when Contas.Situacao = 'L' then 'Liquidado' \r\n        else 'A' \r\n      end as SituacaoNome, \r\n      Contas.Motivo, \r\n      case \r\n        when Contas.Motivo = 'A' then 'Aberto' \r\n        when Contas.Motivo = 'P' then 'Pago' \r\n        when Contas.Motivo = 'R' then 'Renegociado' \r\n        when Contas.Motivo = 'C' then 'Cancelado' \r\n        when Contas.Motivo = 'D' then 'Aplicado' \r\n        else 'Aberto' \r\n      end as MotivoNome, \r\n      Contas.Posicao,  \r\n      case \r\n        when Contas.Posicao = 'P' then 'Cart Própria' \r\n        when Contas.Posicao = 'E' then 'Execução' \r\n        when Contas.Posicao = 'V' then 'Vinculada' \r\n        when Contas.Posicao = 'C' then 'Cobrança' \r\n        when Contas.Posicao = 'D' then 'Desconto' \r\n        else Contas.Posicao \r\n      end as PosicaoNome, \r\n      Contas.DataVencimento, \r\n      Contas.DataVencimentoOriginal,  \r\n      Contas.Prazo,  \r\n      Contas.DataPagamento as DataPagamentoNull, \r\n      coalesce(Contas.DataPagamento, '1900-01-01') as DataPagamento, \r\n      coalesce(Contas.DataCompensacao, '1900-01-01') as DataCompensacao,\r\n      Contas.Valor,  \r\n      Contas.ValorOriginal,  \r\n      Contas.VrPago, \r\n      Contas.VrCancelado, \r\n      Contas.VrDesconto, \r\n      Contas.VrAcrescimo, \r\n      Contas.VrVariacao, \r\n      Contas.Comissao, \r\n      Contas.NumInterno,  \r\n      Contas.NumExterno,  \r\n      Contas.Documento, \r\n      Contas.DescIncondicional, \r\n      Contas.TaxaPermanencia,  \r\n      Contas.DiasPermanencia,  \r\n      Contas.TaxaAdminist,  \r\n      Contas.FlagEmitido, \r\n      Contas.Tic, \r\n      Contas.Bordero,  \r\n      Contas.Texto, \r\n      Contas.Liberacao, \r\n      Contas.LiberacaoUsuario, \r\n      Contas.DataEmissao,\r\n      Contas.DataCompetencia,\r\n      coalesce(Contas.DataEmissaoBoleto,  '1900-01-01') as DataEmissaoBoleto, \r\n      Contas.FormaReajuste, \r\n      case \r\n        when Contas.FormaReajuste = 'NN' then 'Não Reajustável' \r\n        when Contas.FormaReajuste = 'SF' then 'No Faturamento' \r\n        when Contas.FormaReajuste = 'SP' then 'No Pagamento' \r\n        else Contas.FormaReajuste \r\n      end as FormaReajusteNome, \r\n      coalesce(Contas.Indice,  '') as Indice, \r\n      Contas.VrIndexado,  \r\n      Contas.VrDespesas, \r\n      Contas.CCusto, \r\n      CCustos.Nome as CCustoNome, \r\n      Contas.PercMulta,  \r\n      Contas.CodigoBarra, \r\n      Contas.Remessa,\r\n      Contas.PixQRCode,\r\n      case \r\n          when(dateDiff(Day, Contas.DataVencimento, getDate())) > 0 then(dateDiff(Day, Contas.DataVencimento, getDate())) \r\n          else 0 \r\n      end as Atraso,\r\n      Contas.Usuario, \r\n\t  coalesce((select top 1 PedidosItens.Pedido  \r\n                 from MVItens (ReadUncommitted) \r\n                 inner join PedidosItens  (ReadUncommitted)\r\n                    on mvitens.PedidoItem = PedidosItens.Seq\r\n                where MVItens.SeqNota = MV.seq),'') as Pedido , \r\n      Coalesce((select  top 1  CaixaContas.Nome + ' (Usuario:'+ CaixaLancamentos.usuario+')' \r\n                  from CaixaLancamentos (ReadUncommitted) \r\n                       inner join CaixaContas  (ReadUncommitted)\r\n                          on Caixalancamentos.Caixa = CaixaContas.Codigo\r\n                 where CaixaLancamentos.SeqOrigem = Contas.Numero \r\n                 order by numero desc),'') as Caixa                    \r\n\r\n from Clifor (ReadUncommitted), Carteiras (ReadUncommitted), Vendedores (ReadUncommitted), \r\n      Especies (ReadUncommitted), Naturezas (ReadUncommitted), CCustos (ReadUncommitted), \r\n      Contas (ReadUncommitted) \r\n      left join MV (ReadUncommitted) \r\n        on MV.Seq = Contas.SeqNota \r\nwhere Contas.Numero = @Numero \r\n  and Clifor.Codigo = Contas.Clifor \r\n  and Carteiras.Codigo = Contas.Carteira \r\n  and Vendedores.Codigo = Contas.Vendedor \r\n  and Especies.Codigo = Contas.Especie \r\n  and Naturezas.Id = Contas.Natureza \r\n  and CCustos.Codigo = Contas.CCusto " ;
                command.CommandText = cmdSQL;

                // Clearing is required because the same command object is reused across calls and
                // by the related DAL reads below. Adding a duplicate @Numero would otherwise fail.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", conta.Numero));
                command.Parameters.Add(new SqlParameter("@Fantasma", conta.Fantasma));

                bool Achou = false;

                using (SqlDataReader dr = command.ExecuteReader())
                {
                    
                    // The query uses top 1, so this loop runs at most once. Achou records whether
                    // that single row existed.
                    while (dr.Read())
                    {
                        Achou = true;
                        conta.Existe = true;
                        conta.Numero = Util.ConverteParaInteiro(dr["Numero"]);
                        conta.Fantasma = Util.ConverteParaString(dr["Fantasma"]);
                        conta.Essencia = Util.ConverteParaString(dr["Essencia"]);
                        conta.EssenciaNome = Util.ConverteParaString(dr["EssenciaNome"]);
                        conta.Clifor.Codigo = Util.ConverteParaString(dr["Clifor"]);
                        conta.Clifor.Nome = Util.ConverteParaString(dr["CliforNome"]);
                        conta.CodCarteira = Util.ConverteParaString(dr["Carteira"]);
                        conta.CarteiraNome = Util.ConverteParaString(dr["CarteiraNome"]);
                        conta.CodVendedor = Util.ConverteParaString(dr["Vendedor"]);
                        conta.NomeVendedor = Util.ConverteParaString(dr["VendedorNome"]);
                        conta.TipoVendedor = Util.ConverteParaString(dr["VendedorTipo"]);
                        conta.Especie.Codigo = Util.ConverteParaString(dr["Especie"]);
                        conta.Especie.Nome = Util.ConverteParaString(dr["EspecieNome"]);
                        conta.Especie.MeioPagamento = Util.ConverteParaString(dr["EspecieMeioPagamento"]);
                        conta.Natureza.Id = Util.ConverteParaString(dr["Natureza"]);
                        conta.Natureza.Nome = Util.ConverteParaString(dr["NaturezaNome"]);
                        conta.Filial.Codigo = Util.ConverteParaString(dr["Filial"]);
                        conta.Parcela = Util.ConverteParaInteiro(dr["Parcela"]);
                        conta.SeqMV = Util.ConverteParaInteiro(dr["SeqNota"]);
                        conta.MVFilial = Util.ConverteParaString(dr["NotaFilial"]);
                        conta.MVSerie = Util.ConverteParaString(dr["NotaSerie"]);
                        conta.MVNumero = Util.ConverteParaInteiro(dr["NotaNumero"]);
                        conta.Nota = "";
                        // The display text is built only when there is a linked invoice; SeqNota
                        // coalesced to 0 means none. For example, SeqMV 15, filial "01", serie
                        // "1", numero 300 gives "15 [01 1 300]".
                        if (conta.SeqMV != 0)
                        {
                            conta.Nota = conta.SeqMV.ToString() + " [" + conta.MVFilial.Trim() + " " +
                            conta.MVSerie.Trim() + " " + conta.MVNumero.ToString() + "]";
                        }
                        conta.Situacao = Util.ConverteParaString(dr["Situacao"]);
                        conta.SituacaoNome = Util.ConverteParaString(dr["SituacaoNome"]);
                        conta.Motivo = Util.ConverteParaString(dr["Motivo"]);
                        conta.MotivoNome = Util.ConverteParaString(dr["MotivoNome"]);
                        conta.Posicao = Util.ConverteParaString(dr["Posicao"]);
                        conta.PosicaoNome = Util.ConverteParaString(dr["PosicaoNome"]);
                        conta.DataVencOriginal = Util.ConverteParaData(dr["DataVencimentoOriginal"]);
                        conta.DataVencimento = Util.ConverteParaData(dr["DataVencimento"]);
                        conta.Prazo = Util.ConverteParaInteiro(dr["Prazo"]);
                        conta.DataPagamento = Util.ConverteParaData(dr["DataPagamento"]);
                        conta.DataCompensacao = Util.ConverteParaData(dr["DataCompensacao"]);
                        conta.ValorOriginal = Util.ConverteParaDecimal(dr["ValorOriginal"]);
                        conta.Valor = Util.ConverteParaDecimal(dr["Valor"]);
                        conta.VrPago = Util.ConverteParaDecimal(dr["VrPago"]);
                        conta.VrCancelado = Util.ConverteParaDecimal(dr["VrCancelado"]);
                        conta.VrDesconto = Util.ConverteParaDecimal(dr["VrDesconto"]);
                        conta.VrAcrescimo = Util.ConverteParaDecimal(dr["VrAcrescimo"]);
                        conta.VrVariacao = Util.ConverteParaDecimal(dr["VrVariacao"]);
                        conta.Comissao = Util.ConverteParaDecimal(dr["Comissao"]);
                        conta.NumInterno = Util.ConverteParaString(dr["NumInterno"]);
                        conta.NumExterno = Util.ConverteParaString(dr["NumExterno"]);
                        conta.Documento = Util.ConverteParaString(dr["Documento"]);
                        conta.DescIncondicional = Util.ConverteParaDecimal(dr["DescIncondicional"]);
                        conta.PercJuros = Util.ConverteParaDecimal(dr["TaxaPermanencia"]);
                        conta.DiasPermanencia = Util.ConverteParaDecimal(dr["DiasPermanencia"]);
                        conta.TaxaAdminist = Util.ConverteParaDecimal(dr["TaxaAdminist"]);
                        conta.FlagEmitido = Util.ConverteParaString(dr["FlagEmitido"]);
                        conta.Tic = Util.ConverteParaString(dr["Tic"]);
                        conta.Bordero = Util.ConverteParaString(dr["Bordero"]);
                        conta.Texto = Util.ConverteParaString(dr["Texto"]);
                        conta.Liberacao = Util.ConverteParaString(dr["Liberacao"]);
                        conta.LiberacaoUsuario = Util.ConverteParaString(dr["LiberacaoUsuario"]);
                        conta.DataEmissao = Util.ConverteParaData(dr["DataEmissao"]);
                        conta.DataCompetencia = Util.ConverteParaData(dr["DataCompetencia"]);
                        conta.DataEmissaoBoleto = Util.ConverteParaData(dr["DataEmissaoBoleto"]);
                        conta.FormaReajuste = Util.ConverteParaString(dr["FormaReajuste"]);
                        conta.FormaReajusteNome = Util.ConverteParaString(dr["FormaReajusteNome"]);
                        conta.Indice = Util.ConverteParaString(dr["Indice"]);
                        conta.VrIndexado = Util.ConverteParaDecimal(dr["VrIndexado"]);
                        conta.VrDespesas = Util.ConverteParaDecimal(dr["VrDespesas"]);
                        conta.CCusto.Codigo = Util.ConverteParaString(dr["CCusto"]);
                        conta.CCusto.Nome = Util.ConverteParaString(dr["CCustoNome"]);
                        conta.PercMulta = Util.ConverteParaDecimal(dr["PercMulta"]);
                        conta.CodigoBarra = Util.ConverteParaString(dr["CodigoBarra"]);
                        conta.Remessa = Util.ConverteParaInteiro(dr["Remessa"]);
                        conta.PixQRCode = Util.ConverteParaString(dr["PixQRCode"]);

                        // Pedido comes from a subquery that takes the order of the first invoice
                        // item linked to an order item, or an empty string when there is none.
                        conta.IdPedido = Util.ConverteParaInteiro(dr["Pedido"]);


                        // This name comes from the most recent cash entry (highest numero) whose
                        // SeqOrigem is this installment, formatted as the cash account name
                        // followed by the user in parentheses. It is separate from conta.Caixa,
                        // which is filled later through CaixaLancamentoDAL.
                        conta.CaixaDestino.Nome = Util.ConverteParaString(dr["Caixa"]);


                        conta.DataPagamentoNull = conta.DataPagamento;
                        // A year below 1901 can only be the 1900-01-01 placeholder produced by
                        // coalesce in the query, so it is turned back into a null payment date.
                        if (conta.DataPagamento.Year < 1901) conta.DataPagamentoNull = null;

                        // Prazo is taken as whole days from emission to due date, with the
                        // fractional part dropped by the int cast. A due date 30 days after
                        // emission gives 30, replacing the Prazo column value read earlier.
                        conta.Prazo = (int)(conta.DataVencimento - conta.DataEmissao).TotalDays;

                        conta.Atraso = int.Parse((dr["Atraso"].ToString()));

                        conta.CodUsuario = Util.ConverteParaString(dr["Usuario"]);

                        // Atraso is recomputed here from the loaded dates, replacing the value
                        // parsed from the query. It stays 0 unless one of the branches below finds
                        // the installment late.
                        conta.Atraso = 0;
                        // Open installments ("A") measure lateness against today. Any other
                        // situation measures it against the payment date in the else branch.
                        if (conta.Situacao == "A")
                        {
                            if (conta.DataVencimento < DateTime.Now.Date)
                            {
                                // Only the date part of now is used, so an installment due 10 days
                                // ago gets Atraso 10 regardless of the time of day.
                                conta.Atraso = (int)(DateTime.Now.Date - conta.DataVencimento).TotalDays;
                            }

                            // The corrected value is the face value plus a one-time fine
                            // percentage plus simple daily interest on the face value, truncated
                            // (not rounded) to 2 decimals. For example, Valor 1000, PercMulta 2
                            // and PercJuros 0.1 with 10 days late gives 1000 + 20 + 1 × 10 =
                            // 1030.00. VrCorrigido is only assigned for open installments;
                            // otherwise it keeps whatever value the object already held. The
                            // fine is added only when Atraso is above 0.
                            conta.VrCorrigido = Util.Truncar(conta.Valor + (conta.Atraso > 0 ? (conta.Valor * conta.PercMulta) / 100 : 0m) +
                                                 (conta.Valor * (conta.PercJuros) / 100) * (decimal)conta.Atraso, 2);
                        }
                        else
                        {
                            // For a non-open installment with no payment date, DataPagamento holds
                            // the 1900-01-01 placeholder. The due date is then never earlier, so
                            // Atraso stays 0. Paying 5 days after the due date gives 5.
                            if (conta.DataVencimento < conta.DataPagamento)
                            {
                                conta.Atraso = (int)(conta.DataPagamento - conta.DataVencimento).TotalDays;
                            }
                        }

                        // These codes are the keys that CliforDAL.Ler and FilialDAL.Ler use below
                        // to fill the full customer and branch objects.
                        conta.Clifor.Codigo = Util.ConverteParaString(dr["Clifor"]);
                        conta.Filial.Codigo = Util.ConverteParaString(dr["Filial"]);
                    }
                }

                // When no row came back, the method returns the message before any related read,
                // leaving Existe false and the remaining fields as they were.
                if (!Achou)
                {
                    Msg = $"Não existe a conta {conta.Numero} {conta.Fantasma}";
                    return Msg;
                }

                // The related reads run in sequence on the same command, each replacing its text
                // and parameters. Each failure is rewrapped with the key that was being read so
                // the outer message identifies it.
                try
                {
                    CliforDAL.Ler(conta.Clifor, command);
                }
                catch (Exception exCliDAL_Ler)
                {
                    throw new Exception("ContaDAL - Falha na leitura de CLIFOR " + conta.Clifor.Codigo + ". \n" + exCliDAL_Ler.Message);
                }


                try
                {
                    FilialDAL.Ler(conta.Filial, command);
                }
                catch (Exception exFilDAL_Ler)
                {
                    throw new Exception("ContaDAL - Falha na leitura de FILIAL " + conta.Filial.Codigo + ". \n" + exFilDAL_Ler.Message);
                }

                // A temporary cash-entry object keyed by SeqOrigem = conta.Numero is filled by
                // CaixaLancamentoDAL.LerConta, and only its cash account code and name are copied
                // into conta.Caixa.
                try
                {
                    Modelo.Financeiro.CaixaLancamento obj = new CaixaLancamento();
                    obj.SeqOrigem = conta.Numero;
                    Persistencia.Financeiro.CaixaLancamentoDAL.LerConta(obj, command);
                    conta.Caixa.Codigo = obj.Caixa.Codigo;
                    conta.Caixa.Nome = obj.Caixa.Nome;
                }
                catch (Exception exFilDAL_Ler)
                {
                    throw new Exception("ContaDAL - Falha na leitura de Conta caixa " + conta.Filial.Codigo + "\n" + exFilDAL_Ler.Message);
                }

            }
            catch (Exception exRead)
            {
                // This outer catch also captures the rewrapped exceptions from the related reads,
                // so their messages arrive with both prefixes stacked.
                throw new Exception("ContaDAL - Falha na leitura de conta 2. \n" + exRead.Message);
            }
            
            // Reaching this line means the installment and its related data were all loaded, and
            // Msg is still the empty string that callers treat as success.
            return Msg;
        }
    }
}
