/*
 * Reads and recomputes totals for fiscal documents (MV) and their items. The three query methods
 * each open their own SqlConnection from RegraNegocio.Conexao and run a single query. Any failure
 * is rethrown as a plain Exception that keeps only the original message. GetQteReferenciada and
 * GetPedidosDeMVs take lists of note sequence numbers and splice them into an IN clause as text.
 * GetIcmsStUltimaEntrada reads per-unit tax values from the newest qualifying item of a product.
 * GetTotaisValores, GetTotaisTransp and CalculoRazao work only in memory, rebuilding header fields
 * of the given MV from its items and its current values.
 */
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Sums QuantidadeReal of the product's items across the given notes. An empty list returns
        /// 0 without opening a connection. Otherwise coalesce makes the result 0 when no item
        /// matches.
        /// </summary>
        public static decimal GetQteReferenciada(List<int> notasRefenciadas, string codProduto)
        {
            if(notasRefenciadas.Count == 0)
                return 0;

            // Builds the IN list as text, for example [5, 8] gives "5,8," and then "(5,8)". The
            // final Substring drops the trailing comma, which is only safe because the list was
            // checked to be non-empty.
            string sSeqNotas = "";
            foreach(int seqNota in notasRefenciadas)
                sSeqNotas += seqNota + ",";
            sSeqNotas = "(" + sSeqNotas.Substring(0, sSeqNotas.Length - 1) + ")";

            decimal qteReferenciada = 0;

            using (SqlConnection conSql = new SqlConnection(RegraNegocio.Conexao))
            {
                conSql.Open();
                SqlCommand cmdSql = conSql.CreateCommand();
                cmdSql.Connection = conSql;
                try
                {
                    string cmdText = "Select coalesce(sum(mvitens.quantidadereal),0) as Qte from mvitens where SeqNota in " + sSeqNotas + " and MVItens.Produto = @codProduto ";
                    cmdSql.CommandText = cmdText;
                    cmdSql.Parameters.Clear();
                    cmdSql.Parameters.Add(new SqlParameter("@codProduto", codProduto));
                    using (SqlDataReader reader = cmdSql.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The aggregate yields exactly one row, so this assignment runs once.
                            qteReferenciada = decimal.Parse(reader["Qte"].ToString().Trim());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the message of the original exception is carried into the new one.
                    throw new Exception("MVDAL - Falha na obtenção de qte refenciada .\n" + ex.Message);
                }

                return qteReferenciada;
            }
        }

        public static void GetIcmsStUltimaEntrada(string codProduto, out decimal baseStAnterior, out decimal valorStAnterior, out decimal aliqIcmsAnterior, out decimal valorIcmsAnterior)
        {
            // Zeroing first means all four outputs stay 0 when the product has no qualifying item.
            baseStAnterior = 0;
            valorStAnterior = 0;
            aliqIcmsAnterior = 0;
            valorIcmsAnterior = 0;

            using (SqlConnection conSql = new SqlConnection(RegraNegocio.Conexao))
            {
                conSql.Open();
                SqlCommand cmdSql = conSql.CreateCommand();
                cmdSql.Connection = conSql;
                try
                {
                    string cmdText = "";

                    // Every amount is divided by Quantidade * Proporcao to give a per-unit figure
                    // cast to two decimals. For example, VrBase 120 with Quantidade 10 and
                    // Proporcao 1.2 gives 10.00.
                    cmdText += "Select Cast(MVImpostos.VrBase / (MVItens.Quantidade * MVItens.Proporcao) as decimal (12, 2)) as BaseSt,";
                    cmdText += "  Cast(MVImpostos.Valor / (MVItens.Quantidade * MVItens.Proporcao) as decimal (12, 2)) as ValorSt,";
                    cmdText += "  MVImpostos.aliquota as AliqSt,";
                    // The correlated subquery reads the ICMS row of the same item. Coalesce gives
                    // 0 when that item has no ICMS row.
                    cmdText += "  Coalesce((select Cast(icms.valor / (MVItens.Quantidade * MVItens.Proporcao) as decimal (12, 2))";
                    cmdText += "  from MVIMPOSTOS icms where icms.SEQITEM = mvitens.seq and icms.IMPOSTO = 'ICMS'),0) as ValorIcms";
                    cmdText += " from MVItens inner join MVImpostos on MVimpostos.SeqItem = MVItens.Seq and MVImpostos.Imposto = 'ICMR'";
                    cmdText += " where MVImpostos.SeqItem in ";
                    // Picks the highest item Seq among the product's items that carry an ICMR tax
                    // row. CFOP is compared as a string against '4999'.
                    cmdText += " (select max(MVIt.Seq) ";
                    cmdText += " from MVItens MVIt inner join MVimpostos MVIm on MVIt.Seq = MVIm.SeqItem and MVim.Imposto = 'ICMR'";
                    cmdText += " where MVIt.Produto = @CodProduto ";
                    cmdText += " and MVIt.CFOP < '4999')";

                    cmdSql.CommandText = cmdText;
                    cmdSql.Parameters.Clear();
                    cmdSql.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
                    using (SqlDataReader reader = cmdSql.ExecuteReader())
                    {
                        // If the chosen item has several ICMR rows, each row overwrites the
                        // outputs and the last one read wins.
                        while (reader.Read())
                        {
                            baseStAnterior = decimal.Parse(reader["BaseSt"].ToString());
                            valorStAnterior = decimal.Parse(reader["ValorSt"].ToString());
                            aliqIcmsAnterior = decimal.Parse(reader["AliqSt"].ToString());
                            valorIcmsAnterior = decimal.Parse(reader["ValorIcms"].ToString().Trim());
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("MVDAL - Falha na do icms de ultima entrada  .\n" + ex.Message);
                }
            }
        }

        public static List<Pedido> GetPedidosDeMVs(List<int> listaSeqMV)
        {
            // An empty list returns a new empty list without querying.
            if (listaSeqMV.Count == 0)
                return new List<Pedido>();

            // PedidoItem <> '' skips items without a linked order line. Distinct makes each order
            // appear once even when many items point to it.
            string sql = "select distinct PedidosItens.Pedido\r\n" +
                "from MVItens\r\n" +
                "inner join PedidosItens on PedidosItens.Seq = mvitens.PedidoItem\r\n" +
                "where PedidoItem <> ''\r\n" +
                "and MVItens.SeqNota in (" + string.Join(", ", listaSeqMV) + ")";

            List<Pedido> pedidos = new List<Pedido>();
            try
            {
                using (SqlConnection conexaoSql = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlComando = conexaoSql.CreateCommand())
                    {
                        sqlComando.CommandText = sql;
                        sqlComando.Parameters.Clear();

                        conexaoSql.Open();
                        using (SqlDataReader reader = sqlComando.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Pedido p = new Pedido();
                                p.Id = Util.ConverteParaInteiro(reader["Pedido"]);
                                // Only Id is taken from the row. The rest of the order is filled
                                // by one PedidoDAL.Ler call per row, made while this reader is
                                // still open.
                                PedidoDAL.Ler(p);
                                pedidos.Add(p);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("MVDAL Falha ao ler lista de pedidos a partir de uma lista de MV \n" + ex.Message);
            }
            return pedidos;
        }

        /// <summary>
        /// Resets every accumulated total and then sums them over all items. Natureza "M" adds to
        /// VrMercadoria and "S" to VrServico; any other nature adds to neither. Each tax adds to
        /// credit or debit by its flag and separately to one tax bucket by its code, so ICMR
        /// entries accumulate into ST.
        /// </summary>
        public static void GetTotaisValores(MV nota)
        {
            //Totais de Valores da NF
            nota.IPI = 0;
            nota.ICMS = 0;
            nota.ST = 0;
            nota.ISS = 0;
            nota.PIS = 0;
            nota.COFINS = 0;
            nota.II = 0;
            nota.VrMercadoria = 0;
            nota.VrServico = 0;
            nota.ImpostoACredito = 0;
            nota.ImpostoADebito = 0;
            //Totais de valores da NF

            foreach (MVItem item in nota.Itens)
            {
                if (item.Produto.Natureza == "M")
                {
                    nota.VrMercadoria += item.Valor;
                }

                if (item.Produto.Natureza == "S")
                {
                    nota.VrServico += item.Valor;
                }

                foreach (MVImposto imposto in item.Impostos)
                {
                    if (imposto.FlagCredDeb == "C")
                    {
                        nota.ImpostoACredito += imposto.Valor;
                    }

                    if (imposto.FlagCredDeb == "D")
                    {
                        nota.ImpostoADebito += imposto.Valor;
                    }

                    if (imposto.CodImposto == "IPI")
                    {
                        nota.IPI += imposto.Valor;
                    }

                    if (imposto.CodImposto == "ICMS")
                    {
                        nota.ICMS += imposto.Valor;
                    }

                    if (imposto.CodImposto == "ICMR")
                    {
                        nota.ST += imposto.Valor;
                    }

                    if (imposto.CodImposto == "ISS")
                    {
                        nota.ISS += imposto.Valor;
                    }

                    if (imposto.CodImposto == "II")
                    {
                        nota.II += imposto.Valor;
                    }

                    if (imposto.CodImposto == "PIS")
                    {
                        nota.PIS += imposto.Valor;
                    }

                    if (imposto.CodImposto == "COFINS")
                    {
                        nota.COFINS += imposto.Valor;
                    }
                }
            }

            // Truncates to two decimals instead of rounding, so 12.349 becomes 12.34 and -1.239
            // becomes -1.23. PIS, COFINS, II, ImpostoACredito and ImpostoADebito are left
            // untruncated. VrDespesaDentro, VrDespesaFora, Desconto and Valor are not summed here;
            // their existing values are only truncated.
            nota.IPI = decimal.Truncate(nota.IPI * 100) / 100;
            nota.ICMS = decimal.Truncate(nota.ICMS * 100) / 100;
            nota.ST = decimal.Truncate(nota.ST * 100) / 100;
            nota.ISS = decimal.Truncate(nota.ISS * 100) / 100;
            nota.VrMercadoria = decimal.Truncate(nota.VrMercadoria * 100) / 100;
            nota.VrServico = decimal.Truncate(nota.VrServico * 100) / 100;
            nota.VrDespesaDentro = decimal.Truncate(nota.VrDespesaDentro * 100) / 100;
            nota.VrDespesaFora = decimal.Truncate(nota.VrDespesaFora * 100) / 100;
            nota.Desconto = decimal.Truncate(nota.Desconto * 100) / 100;
            nota.Valor = decimal.Truncate(nota.Valor * 100) / 100;
        }

        /// <summary>
        /// Weight and cubage scale with QuantidadeReal; for example PesoBruto 0.5 times quantity 3
        /// adds 1.5. Volumes is reset to 0 but nothing is added to it in the loop.
        /// </summary>
        public static void GetTotaisTransp(MV nota)
        {
            //Totais de Transportadora da NF
            nota.Transportadora.PesoBruto = 0;
            nota.Transportadora.PesoLiquido = 0;
            nota.Transportadora.Volumes = 0;
            nota.Transportadora.Cubagem = 0;
            foreach (MVItem item in nota.Itens)
            {
                nota.Transportadora.PesoBruto += item.Produto.PesoBruto * item.QuantidadeReal;
                nota.Transportadora.PesoLiquido += item.Produto.Peso * item.QuantidadeReal;
                nota.Transportadora.Cubagem += item.Produto.Volume  * item.QuantidadeReal;
            }

            // Each accumulated total is cut to four decimal places through Util.Truncar.
            nota.Transportadora.PesoLiquido = Util.Truncar(nota.Transportadora.PesoLiquido, 4);
            nota.Transportadora.PesoBruto = Util.Truncar(nota.Transportadora.PesoBruto, 4);
            nota.Transportadora.Cubagem = Util.Truncar(nota.Transportadora.Cubagem, 4);
            //Totais de Transportadora da NF
        }

        /// <summary>
        /// Razao is the factor (base + all expenses) / base, where base is Valor minus
        /// VrDespesaDentro. For example, Valor 1000 with Dentro 100 and Fora 50 gives base 900 and
        /// 1050 / 900 ≈ 1.1667.
        /// </summary>
        public static void CalculoRazao(MV nota)
        {
            nota.Razao = 1;
            decimal valor = nota.Valor - nota.VrDespesaDentro;
            // A negative base falls back to the full Valor.
            if (valor < 0)
            {
                valor = nota.Valor;
            }

            decimal totalDespesa = nota.VrDespesaDentro + nota.VrDespesaFora;
            // When the base is zero, Razao keeps its default of 1 and the division is skipped.
            if (valor != 0)
            {
                nota.Razao = (valor + totalDespesa) / (valor);
            }
        }
    }
}
