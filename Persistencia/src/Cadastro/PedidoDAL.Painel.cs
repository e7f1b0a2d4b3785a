/*
 * Loads the open item rows of Pedidos for a dashboard panel and works out each item's availability
 * and fulfilment flags. It also resolves an item sequence to its Pedido, computes the expense
 * ratio of a Pedido, and counts or purges Pedidos dated before a cutoff. GetPainel runs one SQL
 * query whose SaldoDisponivel column depends on usarSaldo and maps each row to a PedidoPainel.
 * When progressivo is "S", rows read earlier, in Pedidos.Numero order, use up availability before
 * later rows see it, and a second pass then recomputes availability for items of type "C" and "B".
 * Limpar collects Pedido numbers on one connection, then deletes them through Excluir inside a
 * single transaction on a second connection.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

using Persistencia.Base;

namespace Persistencia.Cadastro
{
	public partial class PedidoDAL : PersistenciaBase<Pedido>
	{
		/// <summary>
		/// All four arguments are strings. dias falls back to "90", usarSaldo falls back to "G",
		/// progressivo is compared against "N" and "S", and a blank or "*" posicoesLista means no
		/// position filter. posicoesLista is trimmed without a null check. The returned list keeps
		/// the query's row order, and the progressive calculations depend on that order.
		/// </summary>
		public static List<PedidoPainel> GetPainel(string dias, string usarSaldo, string progressivo, string posicoesLista)
		{
			// Any non-empty result from ConsistirNum counts as a rejection and replaces dias with
			// 90. The int.Parse calls below rely on this check.
			if (Modelo._Util.Util.ConsistirNum(dias, 0, 0, 999999999) != "")
            {
				dias = "90";
            }

			DateTime dataInicio;
			DateTime dataDisponivel;

			// Cutoff at midnight, dias days back. For example, dias "90" run at 15:00 gives 00:00
			// of the day 90 days earlier, so time of day never narrows the Data >= @DataInicio
			// filter.
			dataInicio = DateTime.Now;
			dataInicio = dataInicio.AddDays(-int.Parse(dias));
			dataInicio = dataInicio.Date;

			dataDisponivel = DateTime.Now;
			dataDisponivel = dataDisponivel.AddDays(-int.Parse(dias));
			dataDisponivel = dataDisponivel.Date;

			// With progressivo "N", dataDisponivel moves to midnight ten years ahead instead of
			// dias days back. It is sent to the query as @DataDisponivel.
			if (progressivo == "N")
            {
				dataDisponivel = DateTime.Now;
				dataDisponivel = dataDisponivel.AddYears(10);
				dataDisponivel = dataDisponivel.Date;
			}

			// Any other value, null included, becomes "G". As a result, exactly one of the three
			// SaldoDisponivel blocks below is appended.
			if (usarSaldo != "G" && 
				usarSaldo != "F" && 
				usarSaldo != "C")
            {
				usarSaldo = "G";
            }

			List<PedidoPainel> lista = new List<PedidoPainel>();

			try
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
					using (SqlCommand cmm = cn.CreateCommand())
                    {
						string sql;

						// The Codigo and Nome columns come from a different joined table depending
						// on Fato: Clifor for SAI, CCustos for SIN, Filiais for STF, and an empty
						// string otherwise. CifFob reads as '9' when the FormasEntregas row exists
						// but its CifFob is NULL.
						sql = "select " +
							  "      Pedidos.Numero as PedidoNumero, " +
							  "      Pedidos.Data as Data, " +
							  "      Pedidos.DataPrevEntrega as DataEntrega, " +
							  "      Pedidos.Fato as Fato," +
							  "      (select top 1 coalesce(RTRIM(Nome) + ' ' + RTRIM(Codigo), '') from Operacoes where Codigo = Pedidos.Operacao) as OperacaoCompleta," +
							  "      Pedidos.Filial as Filial," +
							  "      (select top 1 coalesce(RTRIM(Nome) + ' ' + RTRIM(Codigo), '') from Filiais where Codigo = Pedidos.Filial) as FilialCompleta," +
							  "      Pedidos.CCusto as CCusto," +
							  "      Pedidos.Tic as Tic," +
							  "      Pedidos.Origem as Origem," +
							  "      case" +
							  "         when Pedidos.Fato = 'SAI' then PedidosClifor.Clifor" +
							  "         when Pedidos.Fato = 'SIN' then PedidosInternos.CCusto" +
							  "         when Pedidos.Fato = 'STF' then PedidosTransferencias.Filial" +
							  "         else ''" +
							  "         end as Codigo," +
							  "      case " +
							  "         when Pedidos.Fato = 'SAI' then Clifor.Nome" +
							  "         when Pedidos.Fato = 'SIN' then CCustos.Nome" +
							  "         when Pedidos.Fato = 'STF' then Filiais.Nome" +
							  "         else ''" +
							  "         end as Nome," +
							  "      Pedidos.Observacao as ObservacaoPedido," +
							  "      Pedidos.Tipo as PedidoTipo," +
							  "      case" +
							  "         when Pedidos.Tipo = 'N' then 'Normal'" +
							  "         when Pedidos.Tipo = 'B' then 'Backorder'" +
							  "         when Pedidos.Tipo = 'C' then 'Orçamento'" +
							  "         else Pedidos.Tipo" +
							  "         end as PedidoTipoNome," +
							  "      Pedidos.Liberacao as Liberacao," +
							  "      Pedidos.LiberacaoMotivo as Motivo," +
							  "      Pedidos.Posicao as Posicao," +
							  "      (select Nome from PedidosPosicoes where Codigo = Pedidos.Posicao) as PosicaoNome," +
							  "      Pedidos.Valor as Valor," +
							  "      Pedidos.Qualidade as Qualidade," +
							  "      Pedidos.CPG as CPG," +
							  "      (select Nome from CPG where Codigo = Pedidos.CPG) as CPGNome," +
							  "                                                " +
							  "      coalesce(PedidosItens.Vendedor, '') as VendedorCodigo, " +
							  "      (select top 1 coalesce(Nome, '') from Vendedores where Codigo = PedidosItens.Vendedor) as VendedorNome," +
							  "      PedidosItens.Seq as ItemSeq," +
							  "      PedidosItens.Produto as ProdutoCodigo," +
							  "      PedidosItens.Item as ItemOrdem," +
							  "      PedidosItens.Nome as ItemNome," +
							  "      PedidosItens.Unidade as ItemUnidade," +
							  "      PedidosItens.QReal as Quantidade," +
							  "      PedidosItens.Valor as ItemValor," +
							  "      PedidosItens.Tipo as ItemTipo," +
							  "      case" +
							  "         when PedidosItens.Tipo = 'N' then 'Normal'" +
							  "         when PedidosItens.Tipo = 'B' then 'Backorder'" +
							  "         when PedidosItens.Tipo = 'C' then 'Orçamento'" +
							  "         else PedidosItens.Tipo" +
							  "         end as ItemTipoNome," +
							  "      PedidosItens.DataPrevEntrega as ItemDataEntrega," +
							  "      PedidosItens.Texto as ItemObservacao," +
							  "      PedidosItens.FormaEntrega as FormaEntrega," +
							  "" +							
							  "      Produtos.Saldo as SaldoGeral," +
							  "      Produtos.PesoBruto as PesoBruto," +
							  "      (select top 1 Nome from ProdutosCategorias where Codigo = Produtos.Categoria) as Categoria," +
							  "      Produtos.Tipo as TipoProduto," +							  
							  "      (select top 1 coalesce(CifFob, '9') from FormasEntregas where Id = PedidosItens.FormaEntrega) as CifFob," +							  
							  "      coalesce(ProdutosFiliais.Saldo, 0) as SaldoFilial," +
							  "      coalesce(ProdutosCCustos.Saldo, 0) as SaldoCCusto," +							  
							  "      (select top 1 coalesce(Rotas.Nome, '')" +
							  "         from Rotas" +
							  "        where Rotas.Codigo = PedidosClifor.Rota) as Rota," +
							  "      coalesce(PedidosClifor.TaxaEntrega, 0) as TaxaEntrega," +
							  "      (select top 1 coalesce(Carga, '') " +
							  "         from CargasPedidos (ReadUncommitted)" +
							  "        where CargasPedidos.PedidoItem = PedidosItens.Seq) as Carga,";

						// SaldoDisponivelGeral always reads the general ProdutosDisponiveis
						// figure. coalesce makes a missing row 0 rather than NULL, which the
						// decimal.Parse calls later need.
						sql += " coalesce((select Disponivel ";
						sql += "    from ProdutosDisponiveis ";
						sql += "   where Produto = Produtos.Codigo), 0) as SaldoDisponivelGeral, ";

						// Only this block, or the F or C block after it, supplies the last column
						// of the select list. Each one therefore ends without a comma, because the
						// from clause follows it directly.
						if (usarSaldo == "G")
                        {
							sql += " coalesce((select Disponivel ";
							sql += "    from ProdutosDisponiveis ";
							sql += "   where Produto = Produtos.Codigo), 0) as SaldoDisponivel ";
						}

						if (usarSaldo == "F")
						{
							sql += " coalesce((select Disponivel ";
							sql += "    from ProdutosDisponiveisFiliais ";
							sql += "   where Produto = Produtos.Codigo ";
							sql += "     and Filial = Pedidos.Filial), 0) as SaldoDisponivel ";
						}

						if (usarSaldo == "C")
						{
							sql += " coalesce((select Disponivel ";
							sql += "    from ProdutosDisponiveisCCustos ";
							sql += "   where Produto = Produtos.Codigo ";
							sql += "     and CCusto = Pedidos.CCusto), 0) as SaldoDisponivel ";
						}

						// The inner join to PedidosItens keeps only items still owed, where
						// QPedida - QExpedida - QCancelada > 0. For example, 10 ordered, 6 shipped
						// and 4 cancelled gives 0, so the item is dropped. The inner joins to
						// CCustos, Filiais and ProdutosFiliais also drop any row missing its
						// match.
						sql += " from Produtos (ReadUncommitted)" +
							   "" +
							   "	  inner join PedidosItens (ReadUncommitted)" +
			  				   "         on PedidosItens.Produto = Produtos.Codigo" +
			  				   "        and (PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) > 0" +
							   "" +
							   "      inner join Pedidos (ReadUncommitted)" +
							   "         on Pedidos.Numero = PedidosItens.Pedido" +
							   "        and Pedidos.Status = 'A'" +
							   "        and Pedidos.Liberacao <> 'N'" +
							   "        and Pedidos.Fato IN ('SAI', 'SIN', 'STF')" +
							   "        and Pedidos.Data >= @DataInicio ";

						     // The text from Util.GetWhere is appended before the next join, so it
						     // becomes part of the ON clause of the Pedidos join, not a where
						     // clause.
						     if (posicoesLista.Trim() != "" && posicoesLista.Trim() != "*")
						     {
							  sql += Util.GetWhere("Pedidos.Posicao", posicoesLista);
						     }

							 sql += "" +
							   "       left join PedidosClifor (ReadUncommitted) " +
							   "      	 on PedidosClifor.Pedido = Pedidos.Numero " +
							   "" +
							   "       left join Clifor (ReadUncommitted) " +
							   "      	 on Clifor.Codigo = PedidosClifor.Clifor " +
							   "" +
							   "       left join PedidosInternos (ReadUncommitted) " +
			       			   "      	 on PedidosInternos.Pedido = Pedidos.Numero " +
			       			   "" +
							   "      inner join CCustos (ReadUncommitted)" +
							   "      	 on CCustos.Codigo = Pedidos.CCusto " +
							   "" +
							   "       left join PedidosTransferencias  (ReadUncommitted)" +
			       			   "      	 on PedidosTransferencias.Pedido = Pedidos.Numero " +
			       			   "" +
							   "      inner join Filiais (ReadUncommitted) " +
							   "         on Filiais.Codigo = Pedidos.Filial" +
							   "" +
							   "      inner join ProdutosFiliais (ReadUncommitted)" +
							   "         on ProdutosFiliais.Produto = Produtos.Codigo" +
							   "        and ProdutosFiliais.Filial = Pedidos.Filial" +
							   "" +
							   "       left join ProdutosCCustos (ReadUncommitted)" +
							   "      	 on ProdutosCCustos.Produto = Produtos.Codigo" +
							   "        and ProdutosCCustos.CCusto = Pedidos.CCusto " +
							   "" +
							  "where Produtos.Natureza = 'M' ";

						// Ordering by Pedidos.Numero sets which rows consume stock first in the
						// progressive calculations. Rows inside one Pedido have no defined order.
						sql += " order by pedidos.Numero ";

						cmm.CommandText = sql;
						cmm.Parameters.Clear();
						cmm.Parameters.Add(new SqlParameter("@DataInicio", dataInicio.Date));
						cmm.Parameters.Add(new SqlParameter("@DataDisponivel", dataDisponivel.Date));

						cn.Open();

						using (SqlDataReader dr = cmm.ExecuteReader())
						{
							if (dr != null)
							{
								while (dr.Read())
								{
									PedidoPainel item = new PedidoPainel();

									// A database NULL reads as DBNull, whose ToString is an empty
									// string. Text columns therefore become "" rather than falling
									// through to the ?? fallback.
									item.PedidoId = int.Parse(dr["PedidoNumero"]?.ToString() ?? "0");

									item.CodFilial = dr["Filial"]?.ToString().Trim() ?? "";
									item.Fato = dr["Fato"]?.ToString().Trim() ?? "";
									item.FilialCompleta = dr["FilialCompleta"]?.ToString().Trim() ?? "";

									item.CodCCusto = dr["CCusto"]?.ToString().Trim() ?? "";

									item.PedidoTic = dr["Tic"]?.ToString().Trim() ?? "";
									item.PedidoOrigem = dr["Origem"]?.ToString().Trim() ?? "";
									item.PedidoTipo = dr["PedidoTipo"]?.ToString().Trim() ?? "";
									item.PedidoTipoNome = dr["PedidoTipoNome"]?.ToString().Trim() ?? "";
									item.PedidoLiberacao = dr["Liberacao"]?.ToString().Trim() ?? "";
									item.PedidoMotivoNaoLiberacao = dr["Motivo"]?.ToString().Trim() ?? "";
									item.PedidoDataEmissao = Util.ConverteParaData(dr["Data"]?.ToString().Trim() ?? "");
									item.PedidoDataEntrega = Util.ConverteParaData(dr["DataEntrega"]?.ToString().Trim() ?? "");
									item.OperacaoCompleta = dr["OperacaoCompleta"]?.ToString().Trim() ?? "";
									// Name and code are joined with a space. For example, Nome "X"
									// and Codigo "10" give "X 10", and a row with neither gives a
									// single space.
									item.CliforCompleto = dr["Nome"]?.ToString().Trim() + " " + dr["Codigo"]?.ToString().Trim();
									item.CodVendedor = dr["VendedorCodigo"]?.ToString().Trim() ?? "";
									item.VendedorCompleto = dr["VendedorNome"]?.ToString().Trim() + " " + dr["VendedorCodigo"]?.ToString().Trim();
									item.PedidoCodPosicao = (dr["Posicao"]?.ToString() ?? "").Trim();
									item.PedidoPosicaoNome = (dr["PosicaoNome"]?.ToString() ?? "").Trim();
									item.PedidoObservacao = dr["ObservacaoPedido"]?.ToString().Trim() ?? "";
									item.IdRota = dr["Rota"]?.ToString().Trim() ?? "";
									item.CifFob = dr["CifFob"]?.ToString().Trim() ?? "";

									// decimal.Parse reads back text produced by ToString under the
									// same current culture, so decimal separators round-trip.
									item.PedidoValor = decimal.Parse(dr["Valor"]?.ToString().Trim() ?? "0");
									item.Qualidade = decimal.Parse(dr["Qualidade"]?.ToString().Trim() ?? "0");
									item.ItemTaxaEntrega = decimal.Parse(dr["TaxaEntrega"]?.ToString().Trim() ?? "0");
									item.IdCPG = dr["CPG"]?.ToString().Trim() ?? "";
									item.NomeCPG = dr["CPGNome"]?.ToString().Trim() ?? "";
									item.IdCarga = dr["Carga"]?.ToString().Trim() ?? "";
									// Defaults to "Liberado". Only Liberacao "P" changes the
									// label: it becomes "A Liberar", which the motive codes P, C,
									// M, D and + then replace with a more specific label. Any
									// other motive keeps "A Liberar".
									item.PedidoLiberacaoNome = "Liberado";
									
									if (item.PedidoLiberacao == "P")
									{
										item.PedidoLiberacaoNome = "A Liberar";

										if (item.PedidoMotivoNaoLiberacao == "P")
                                        {
											item.PedidoLiberacaoNome = "Preço";
                                        }

										if (item.PedidoMotivoNaoLiberacao == "C")
										{
											item.PedidoLiberacaoNome = "Atraso";
										}

										if (item.PedidoMotivoNaoLiberacao == "M")
										{
											item.PedidoLiberacaoNome = "Mínimo";
										}


										if (item.PedidoMotivoNaoLiberacao == "D")
										{
											item.PedidoLiberacaoNome = "Disponível";
										}

										if (item.PedidoMotivoNaoLiberacao == "+")
										{
											item.PedidoLiberacaoNome = "Vários";
										}
									}

									item.ItemId = Util.ConverteParaInteiro(dr["ItemSeq"]?.ToString().Trim() ?? "");
									item.ItemItem = Util.ConverteParaInteiro(dr["ItemOrdem"]?.ToString().Trim() ?? "");
									item.ItemTipo = dr["ItemTipo"]?.ToString().Trim() ?? "";
									item.ItemTipoNome = dr["ItemTipoNome"]?.ToString().Trim() ?? "";
									item.ItemCodProduto = dr["ProdutoCodigo"]?.ToString().Trim() ?? "";
									item.ItemCodCategoria = dr["Categoria"]?.ToString().Trim() ?? "";
									item.ItemTipoProduto = dr["TipoProduto"]?.ToString().Trim() ?? "";
									item.ItemNome = dr["ItemNome"]?.ToString().Trim() ?? "";
									// ItemValor goes through Util.Truncar with 2. Quantity and
									// both availability columns are parsed without a fallback.
									item.ItemValor = Util.Truncar(decimal.Parse(dr["ItemValor"].ToString()), 2);
									item.ItemQuantidade = decimal.Parse(dr["Quantidade"].ToString());
									item.ItemUnidade = dr["ItemUnidade"]?.ToString().Trim() ?? "";
									// SaldoDisponivelGeral and SaldoDisponivel are coalesced to 0
									// in SQL, so they never arrive as empty text.
									item.ItemDisponivelGeral = decimal.Parse(dr["SaldoDisponivelGeral"].ToString());
									item.ItemDisponivel = decimal.Parse(dr["SaldoDisponivel"].ToString());
									item.ItemDataEntrega = Util.ConverteParaData(dr["ItemDataEntrega"]?.ToString().Trim() ?? "");
									item.ItemObservacao = dr["ItemObservacao"]?.ToString().Trim() ?? "";
									item.FormaEntrega = dr["FormaEntrega"]?.ToString().Trim() ?? "";
									item.CifFob = dr["CifFob"]?.ToString().Trim() ?? "";
									item.ItemPesoBruto = 0;

									// Gross weight is counted only when CifFob is "0" or "3". For
									// example, PesoBruto 2.5 with quantity 4 gives 10. Every other
									// CifFob value leaves the weight at 0.
									if (item.CifFob == "0" || item.CifFob == "3")
                                    {
										item.ItemPesoBruto = decimal.Parse(dr["PesoBruto"]?.ToString() ?? "0");
										item.ItemPesoBruto *= item.ItemQuantidade;
									}

									// ItemSaldo starts from the product's overall Saldo. For "F"
									// or "C" it is replaced by the branch or cost-centre balance,
									// which is coalesced to 0 in SQL.
									item.ItemSaldoGeral = decimal.Parse(dr["SaldoGeral"]?.ToString() ?? "0");
									item.ItemSaldo = decimal.Parse(dr["SaldoGeral"]?.ToString() ?? "0");

									if (usarSaldo == "F")
									{
										item.ItemSaldo = decimal.Parse(dr["SaldoFilial"]?.ToString() ?? "0");
									}

									if (usarSaldo == "C")
									{
										item.ItemSaldo = decimal.Parse(dr["SaldoCCusto"]?.ToString() ?? "0");
									}

									decimal jaLiberadosDoMesmoProduto;

									jaLiberadosDoMesmoProduto = 0;

									// Progressive mode subtracts from this row's availability the
									// quantities of earlier rows of type "N" for the same product.
									// For "F" the earlier row must also have the same
									// FilialCompleta, and for "C" the same CodCCusto.
									// ItemComprometida is subtracted as well. For example, 10
									// available with earlier N rows of 3 and 4 leaves 3 before
									// ItemComprometida.
									if (progressivo == "S")
									{																				
										for (int i = 0; i < lista.Count; i++)
										{
											if (lista[i].ItemTipo != "N")
                                            {
												continue;
                                            }

											if (lista[i].ItemCodProduto.Trim() == item.ItemCodProduto.Trim())
											{
												if (usarSaldo == "G")
                                                {
													jaLiberadosDoMesmoProduto += lista[i].ItemQuantidade;
												}

												if (usarSaldo == "F")
												{
													if (lista[i].FilialCompleta.Trim() == item.FilialCompleta.Trim())
                                                    {
														jaLiberadosDoMesmoProduto += lista[i].ItemQuantidade;
													}
												}

												if (usarSaldo == "C")
												{
													if (lista[i].CodCCusto.Trim() == item.CodCCusto.Trim())
													{
														jaLiberadosDoMesmoProduto += lista[i].ItemQuantidade;
													}
												}
											}
										}

										item.ItemDisponivel =  item.ItemDisponivel - jaLiberadosDoMesmoProduto - item.ItemComprometida;
									}

									// PedidoAtender is "A" by default. It becomes "F" only for
									// Liberacao "S" with PedidoTipo "N" when the quantity reaches
									// or exceeds availability, and "B" whenever Liberacao is "P".
									item.PedidoAtender = "A";

									if (item.PedidoLiberacao == "S")
									{									
										if (item.PedidoTipo == "N")
										{
											if (item.ItemQuantidade >= item.ItemDisponivel)
											{
												item.PedidoAtender = "F";
											}

											if (item.ItemQuantidade < item.ItemDisponivel)
											{
												item.PedidoAtender = "A";
											}
										}
									}

									if (item.PedidoLiberacao == "P")
									{
										item.PedidoAtender = "B";
									}

									// Only items of type "N" can get "F", and the test is strict
									// here. For example, quantity 5 with availability 5 gives
									// ItemAtender "A", while the PedidoAtender check above gives
									// "F" for the same numbers.
									item.ItemAtender = "A";

									if (item.ItemTipo == "N")
									{									
										if (item.ItemQuantidade > item.ItemDisponivel)
										{
											item.ItemAtender = "F";
										}

										if (item.ItemQuantidade <= item.ItemDisponivel)
										{
											item.ItemAtender = "A";
										}
									}

									lista.Add(item);
								}
							}
						}
					}
				}

				// This second pass runs after the reader is closed, over the full list. It
				// overwrites the first-pass availability of items of type "C" and "B". Products,
				// branches and cost centres are compared without Trim, which works because they
				// were trimmed when read.
				if (progressivo == "S")
                {
					for (int i = 0; i < lista.Count; i++)
					{						
						// For a "C" item, availability is ItemSaldo minus the quantities of every
						// other non-"C" row of the same product, before or after it in the list,
						// within the scope set by usarSaldo. The quantities of earlier "C" rows of
						// that product are then subtracted too.
						if (lista[i].ItemTipo == "C")
						{
							decimal comprometidaDe;

							comprometidaDe = 0;

							for (int j = 0; j < lista.Count; j++)
                            {
								if (lista[i].ItemCodProduto == lista[j].ItemCodProduto && i != j)
								{
									if (lista[j].ItemTipo != "C")
									{
										if (usarSaldo == "G")
										{
											comprometidaDe += lista[j].ItemQuantidade;
										}

										if (usarSaldo == "F" && lista[i].CodFilial == lista[j].CodFilial)
										{
											comprometidaDe += lista[j].ItemQuantidade;
										}

										if (usarSaldo == "C" && lista[i].CodCCusto == lista[j].CodCCusto)
										{
											comprometidaDe += lista[j].ItemQuantidade;
										}
									}
								}
							}

							lista[i].ItemDisponivel = lista[i].ItemSaldo - comprometidaDe;							
							
							for (int j = 0; j < i; j++)
                            {
								if (lista[j].ItemTipo == "C")
                                {
									if (lista[i].ItemCodProduto == lista[j].ItemCodProduto && i != j)
									{
										if (lista[i].ItemCodProduto == lista[j].ItemCodProduto)
										{
											if (usarSaldo == "G")
											{
												lista[i].ItemDisponivel -= lista[j].ItemQuantidade;
											}

											if (usarSaldo == "F" && lista[i].CodFilial == lista[j].CodFilial)
											{
												lista[i].ItemDisponivel -= lista[j].ItemQuantidade;
											}

											if (usarSaldo == "C" && lista[i].CodCCusto == lista[j].CodCCusto)
											{
												lista[i].ItemDisponivel -= lista[j].ItemQuantidade;
											}
										}
									}
								}
							}
						}

						// For a "B" item, availability is ItemSaldo minus all "N" rows of the same
						// product, then minus earlier "B" rows. For example, saldo 20 with N rows
						// of 5 and 3 and one earlier B row of 4 leaves 20 - 8 - 4 = 8.
						if (lista[i].ItemTipo == "B")
						{
							decimal comprometidaDe;

							comprometidaDe = 0;

							for (int j = 0; j < lista.Count; j++)
							{
								if (lista[i].ItemCodProduto == lista[j].ItemCodProduto)
								{
									if (lista[j].ItemTipo == "N")
									{
										if (usarSaldo == "G")
										{
											comprometidaDe += lista[j].ItemQuantidade;
										}

										if (usarSaldo == "F" && lista[i].CodFilial == lista[j].CodFilial)
										{
											comprometidaDe += lista[j].ItemQuantidade;
										}

										if (usarSaldo == "C" && lista[i].CodCCusto == lista[j].CodCCusto)
										{
											comprometidaDe += lista[j].ItemQuantidade;
										}
									}
								}
							}

							lista[i].ItemDisponivel = lista[i].ItemSaldo - comprometidaDe;
							
							for (int j = 0; j < i; j++)
							{
								if (lista[j].ItemTipo == "B")
								{
									if (lista[i].ItemCodProduto == lista[j].ItemCodProduto && i != j)
									{
										if (usarSaldo == "G")
										{
											lista[i].ItemDisponivel -= lista[j].ItemQuantidade;
										}

										if (usarSaldo == "F" && lista[i].CodFilial == lista[j].CodFilial)
										{
											lista[i].ItemDisponivel -= lista[j].ItemQuantidade;
										}

										if (usarSaldo == "C" && lista[i].CodCCusto == lista[j].CodCCusto)
										{
											lista[i].ItemDisponivel -= lista[j].ItemQuantidade;
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception erro)
			{
				// Every failure, SQL or parsing, is rethrown as a plain Exception. Only the
				// original Message is kept, and it is not attached as InnerException.
				throw new Exception("PedidoDAL - Falha na leitura de painel de pedido." + Environment.NewLine + erro.Message);
			}

			return lista;
		}

		/// <summary>
		/// Looks up the Pedido number of the item with the given Seq, then hands the Pedido to Ler
		/// to fill. When no item matches, a new Pedido comes back untouched. Failures in cn.Open
		/// happen before the try, so they are not wrapped.
		/// </summary>
		public static Pedido GetPedidoItem(int seqPedidoItem)
		{
			Pedido pedido = new Pedido();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				cn.Open();

				SqlCommand cmm = cn.CreateCommand();

				cmm.Connection = cn;

				try
				{
					string sql = "select Pedido ";
					sql += "        from PedidosItens (ReadUncommitted) ";
					sql += "       where PedidosItens.Seq = @SeqPedidoItem ";

					cmm.CommandText = sql;
					cmm.Parameters.Clear();
					cmm.Parameters.Add(new SqlParameter("@SeqPedidoItem", seqPedidoItem));

					using (SqlDataReader dr = cmm.ExecuteReader())
					{
						while (dr.Read())
						{
							pedido.Id = int.Parse(dr["Pedido"].ToString());

							Ler(pedido);
						}
					}
				}
				catch (Exception erro)
				{
					throw new Exception("PedidoDAL - Falha na busca do numero exter do pedido \n" + erro.Message);
				}
			}

			return pedido;
		}

		/// <summary>
		/// Sets Razao to (base + all expenses) / base, passed through Util.Truncar with 8. The base
		/// is Valor minus VrDespesaDentro, or Valor alone if that difference is negative. For
		/// example, Valor 110 with 10 inside and 5 outside gives 115 / 100 = 1.15. A zero base
		/// leaves Razao at 1.
		/// </summary>
		public static void CalculoRazao(Pedido pedido)
		{
			pedido.Razao = 1;

			decimal valorPed;

			valorPed = pedido.Valor - pedido.VrDespesaDentro;

			if (valorPed < 0)
			{
				valorPed = pedido.Valor;
			}

			decimal despesas;

			despesas = pedido.VrDespesaDentro + pedido.VrDespesaFora;

			if (valorPed != 0)
			{
				pedido.Razao = Util.Truncar( (valorPed + despesas) / valorPed, 8);
			}
		}

		/// <summary>
		/// Counts Pedidos dated strictly before midnight of data, so the given day is excluded.
		/// count(*) returns an int, which makes the cast valid.
		/// </summary>
		public static int Contar(DateTime data)
		{
			int contador = 0;

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = cn.CreateCommand())
				{
					try
					{
						cn.Open();

						cmm.CommandText = " select count(*) from Pedidos (ReadUncommitted) where Data  < @Data ";
						cmm.Parameters.Add(new SqlParameter("@Data", data.Date));

						contador = (int)cmm.ExecuteScalar();
					}
					catch (Exception erro)
					{
						throw new Exception("PedidoDAL - Falha na contagem de pedidos. \n" + erro.Message);
					}

					return contador;
				}
			}
		}


		/// <summary>
		/// Phase one reads the numbers of all Pedidos dated before data.Date. Phase two deletes
		/// them in one transaction. If any Excluir throws, Commit is skipped and disposing the
		/// transaction rolls back every deletion.
		/// </summary>
		public static void Limpar(DateTime data)
        {
			List<int> listaId = new List<int>();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
				using (SqlCommand cmm = cn.CreateCommand())
                {
					// Uses the same Data < @Data cutoff as Contar, so Contar with the same date
					// counts the rows selected here.
					string sql = "select Pedidos.Numero as PedidoNumero\r\n from Pedidos (ReadUncommitted)\r\nwhere Pedidos.Data < @Data\r\norder by PedidoNumero";

					cmm.CommandText = sql;
                    cmm.Parameters.Clear();
                    cmm.Parameters.Add(new SqlParameter("@Data", data.Date));

                    cn.Open();

                    using (SqlDataReader dr = cmm.ExecuteReader())
                    {
                        if (dr != null)
                        {
                            while (dr.Read())
                            {
								int pedidoId = int.Parse(dr["PedidoNumero"]?.ToString() ?? "0");
								listaId.Add(pedidoId);
							}
                        }
                    }
				}
            }

        

			using (SqlConnection cn2 = new SqlConnection(RegraNegocio.Conexao))
			{
				cn2.Open();

				using (SqlTransaction trn = cn2.BeginTransaction())
				{
					using (SqlCommand cmm = cn2.CreateCommand())
					{
						try
						{
							cmm.Transaction = trn;

							foreach (var item in listaId)
                            {
								Pedido pedido = new Pedido();

								pedido.Id = item;

								// Each deletion reuses the one command bound to trn, which keeps
								// all of them inside the same transaction.
								PedidoDAL.Excluir(pedido, cmm);
							}

							trn.Commit();

							// The success log sits inside the try after Commit. An exception from
							// it therefore reaches the catch, which logs a failure and rethrows
							// even though the deletions were already committed.
							LoggDAL.Incluir("Pedido", "Coleção", "LIMPEZA", "Limpeza de pedidos anteriores a " + data.ToString("dd/MM/yyyy"));
						}
						catch (Exception erro)
						{
							LoggDAL.Incluir("Pedido", "Coleção", "FALHA", "Falha na limpeza de pedidos anteriores a " + data.ToString("dd/MM/yyyy") + " " + erro.Message.Trim());
							throw new Exception("PedidoDAL - Falha na limpeza de pedidos. \n" + erro.Message);
						}
					}
				}
			}
		}
	}
}
