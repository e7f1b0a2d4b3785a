/*
 * Lists accounts from the Contas table that match a search, as ContaImpressao objects.
 * ContaListagem opens a connection, lets MontaQueryContasListagem write the select text,
 * parameters and order by into the same SqlCommand, and then maps each reader row to an object by
 * column alias. The query joins Contas to Clifor, Especies, Naturezas, Carteiras and CCustos, and
 * turns single-letter Situacao, Motivo and Posicao codes into names. DelimitaIdentificador quotes
 * the caller-chosen sort field before it enters the order by.
 */
namespace Persistencia.Financeiro
{
    using Modelo.Configuracao;
    using Modelo.Financeiro;
    using Modelo.Pesquisa;
    using Microsoft.Data.SqlClient;
    using Modelo._Util;
    using Modelo._Util.Enums;
    using Persistencia._Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class ContaDAL
    {

		/// <summary>
		/// Runs the built query and returns one ContaImpressao per result row, in the query's
		/// order; an empty result gives an empty list, never null. Any failure is rethrown as a
		/// plain Exception whose message carries the original message text but not the original
		/// exception object. This includes a column alias missing from the select list.
		/// </summary>
		public static List<ContaImpressao> ContaListagem(ParametrosPesquisaContas parametros)
		{
			List<ContaImpressao> lista = new List<ContaImpressao>();

			try
			{
				// Each using disposes its object on exit, so the reader, command and connection
				// are closed in reverse order even when mapping throws.
				using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCommand = Conexao.CreateCommand())
					{
                        // The query is assembled before Open, so the connection is held only for
                        // execution. The returned command is ignored because the method fills this
                        // same instance.
                        MontaQueryContasListagem(parametros, sqlCommand);

						Conexao.Open();
						using (SqlDataReader reader = sqlCommand.ExecuteReader())
						{
							if (reader != null)
							{
								while (reader.Read())
								{
									ContaImpressao conta = new ContaImpressao();

									// Columns are read by the aliases given in
									// MontaQueryContasListagem, so renaming an alias there needs
									// the same change here. MVNumero arrives as text from the
									// query (a cast to varchar, or '' when no mv row matches) and
									// is handed to ConverteParaDecimal.
									conta.Numero = Util.ConverteParaInteiro(reader["Numero"]);
									conta.Essencia = Util.ConverteParaString(reader["Essencia"]);
									conta.CarteiraCodigo = Util.ConverteParaString(reader["CarteiraCodigo"]);
									conta.CarteiraNome = Util.ConverteParaString(reader["CarteiraNome"]);
									conta.EspecieCodigo = Util.ConverteParaString(reader["EspecieCodigo"]);
									conta.EspecieNome = Util.ConverteParaString(reader["EspecieNome"]);
									conta.NaturezaCodigo = Util.ConverteParaString(reader["NaturezaCodigo"]);
									conta.NaturezaNome = Util.ConverteParaString(reader["NaturezaNome"]);
									conta.Parcela = Util.ConverteParaString(reader["Parcela"]);
									conta.MVSeq = Util.ConverteParaInteiro(reader["MVSeq"]);
									conta.MVNumero = Util.ConverteParaDecimal(reader["MVNumero"]);
									conta.MVSerie = Util.ConverteParaString(reader["MVSerie"]);
									conta.Situacao = Util.ConverteParaString(reader["Situacao"]);
									conta.SituacaoNome = Util.ConverteParaString(reader["SituacaoNome"]);
									conta.Motivo = Util.ConverteParaString(reader["Motivo"]);
									conta.MotivoNome = Util.ConverteParaString(reader["MotivoNome"]);
										conta.Posicao = Util.ConverteParaString(reader["Posicao"]);
										conta.PosicaoNome = Util.ConverteParaString(reader["PosicaoNome"]);
										conta.DataEmissao = Util.ConverteParaData(reader["DataEmissao"]);
									conta.DataVencOriginal = Util.ConverteParaData(reader["DataVencOriginal"]);
									conta.DataVencimento = Util.ConverteParaData(reader["DataVencimento"]);
									conta.Prazo = Util.ConverteParaInteiro(reader["Prazo"]);
									conta.DataPagamento = Util.ConverteParaData(reader["DataPagamento"]);
									conta.ValorOriginal = Util.ConverteParaDecimal(reader["ValorOriginal"]);
									conta.Valor = Util.ConverteParaDecimal(reader["Valor"]);
									conta.ValorPago = Util.ConverteParaDecimal(reader["ValorPago"]);
									conta.ValorCancelado = Util.ConverteParaDecimal(reader["ValorCancelado"]);
									conta.ValorDesconto = Util.ConverteParaDecimal(reader["ValorDesconto"]);
									conta.ValorAcrescimo = Util.ConverteParaDecimal(reader["ValorAcrescimo"]);
									conta.ValorVariacao = Util.ConverteParaDecimal(reader["ValorVariacao"]);
									conta.Comissao = Util.ConverteParaDecimal(reader["Comissao"]);
									conta.NumeroExterno = Util.ConverteParaString(reader["NumeroExterno"]);
									conta.NumeroInterno = Util.ConverteParaString(reader["NumeroInterno"]);
									conta.Documento = Util.ConverteParaString(reader["Documento"]);
									conta.DescontoIncondicional = Util.ConverteParaDecimal(reader["DescontoIncondicional"]);
									conta.TaxaPermanencia = Util.ConverteParaDecimal(reader["TaxaPermanencia"]);
									conta.DiasPermanencia = Util.ConverteParaDecimal(reader["DiasPermanencia"]);
									conta.TaxaAdminist = Util.ConverteParaDecimal(reader["TaxaAdminist"]);
									conta.Tic = Util.ConverteParaString(reader["Tic"]);
									conta.Bordero = Util.ConverteParaString(reader["Bordero"]);
									conta.Texto = Util.ConverteParaString(reader["Texto"]);
									conta.Liberacao = Util.ConverteParaString(reader["Liberacao"]);
									conta.LiberacaoNome = Util.ConverteParaString(reader["LiberacaoNome"]);
									conta.LiberacaoOperador = Util.ConverteParaString(reader["LiberacaoOperador"]);
									conta.DataEmissaoBoleto = Util.ConverteParaData(reader["DataEmissaoBoleto"]);
									conta.FormaReajuste = Util.ConverteParaString(reader["FormaReajuste"]);
									conta.FormaReajusteNome = Util.ConverteParaString(reader["FormaReajusteNome"]);
									conta.ValorIndexado = Util.ConverteParaDecimal(reader["ValorIndexado"]);
									conta.ValorDespesas = Util.ConverteParaDecimal(reader["ValorDespesas"]);
									conta.CentroCustoCodigo = Util.ConverteParaString(reader["CentroCustoCodigo"]);
									conta.CentroCustoNome = Util.ConverteParaString(reader["CentroCustoNome"]);
									conta.PercentualMulta = Util.ConverteParaDecimal(reader["PercentualMulta"]);
									conta.CodigoBarra = Util.ConverteParaString(reader["CodigoBarra"]);
									conta.FlagEmitido = Util.ConverteParaString(reader["FlagEmitido"]);
									conta.EmissorCodigo = Util.ConverteParaString(reader["EmissorCodigo"]);
									conta.SacadoCodigo = Util.ConverteParaString(reader["SacadoCodigo"]);
									conta.SacadoNome = Util.ConverteParaString(reader["SacadoNome"]);
									conta.SacadoNomeReduzido = Util.ConverteParaString(reader["SacadoNomeReduzido"]);
									conta.SacadoCNPJ = Util.ConverteParaString(reader["SacadoCNPJ"]);
									conta.VendedorCodigo = Util.ConverteParaString(reader["VendedorCodigo"]);
									
									lista.Add(conta);
								}
							}
						}
					}
				}

				return lista;
			}
			catch (Exception excessao)
			{
				throw new Exception("MVDAL - Falha ao executar LS." + Environment.NewLine + excessao.Message);
			}
		}

		/// <summary>
		/// Writes the select text, the search filters as parameters and the order by clause into
		/// command, and returns that same command. Filters are appended in a fixed order because
		/// each step appends to CommandText: the Numero list first, then Situacao, Motivo and
		/// Essencia through UtilPersistencia.FiltraQuery, and the order by last.
		/// </summary>
		public static SqlCommand MontaQueryContasListagem(ParametrosPesquisaContas parametros, SqlCommand command)
		{
			#region SQL Command

			string sqlCommand = "";

			sqlCommand += " select ";

			sqlCommand += " Contas.Numero as Numero, ";
			sqlCommand += " Contas.NumExterno as NumeroExterno, ";
			sqlCommand += " Contas.NumInterno as NumeroInterno, ";
			sqlCommand += " Contas.Documento as Documento, ";
			sqlCommand += " Contas.Parcela as Parcela, ";

			sqlCommand += " Contas.Especie as EspecieCodigo,";
			sqlCommand += " Especies.Nome as EspecieNome, ";

			sqlCommand += " Contas.Situacao as  Situacao, ";
			// In this and the next two case expressions, a code that is not listed falls through
			// unchanged, so the name column then equals the raw code.
			sqlCommand += " case ";
			sqlCommand += " when Contas.Situacao = 'A' then 'Aberta' ";
			sqlCommand += " when Contas.Situacao = 'L' then 'Liquidada' ";
			sqlCommand += " else Contas.Situacao ";
			sqlCommand += " end as SituacaoNome, ";

			sqlCommand += " Contas.Motivo as Motivo , ";
			sqlCommand += " case ";
			sqlCommand += " when Contas.Motivo = 'A' then 'Aberta' ";
			sqlCommand += " when Contas.Motivo = 'P' then 'Pago' ";
			sqlCommand += " when Contas.Motivo = 'D' then 'Aplicado' ";
			sqlCommand += " when Contas.Motivo = 'C' then 'Cancelado' ";
			sqlCommand += " when Contas.Motivo = 'R' then 'Renegociado' ";
			sqlCommand += " else Contas.Motivo ";
			sqlCommand += " end as MotivoNome, ";

			sqlCommand += " Contas.Posicao as Posicao, ";
			sqlCommand += " case ";
			sqlCommand += " when Contas.Posicao = 'P' then 'Carteira' ";
			sqlCommand += " when Contas.Posicao = 'D' then 'Desconto' ";
			sqlCommand += " when Contas.Posicao = 'C' then 'Cobrança' ";
			sqlCommand += " when Contas.Posicao = 'V' then 'Vinculada' ";
			sqlCommand += " when Contas.Posicao = 'E' then 'Execução' ";
			sqlCommand += " else Contas.Posicao ";
			sqlCommand += " end as PosicaoNome, ";

			// Days late, floored at zero. For a settled account ('L') it counts from the due date
			// to the payment date, for an open one ('A') from the due date to today, and it is 0
			// otherwise. Example: due on the 10th and paid on the 15th gives 5; paid on the 8th
			// gives -2, shown as 0.
			sqlCommand += " case ";
			sqlCommand += " when Contas.Situacao = 'L'  then ";
			sqlCommand += " 	case ";
			sqlCommand += " 		when 0 > dateDiff(Day, Contas.DataVencimento, Contas.DataPagamento) then 0 ";
			sqlCommand += " 		else dateDiff(Day, Contas.DataVencimento, Contas.DataPagamento) ";
			sqlCommand += " 	end";
			sqlCommand += " when Contas.Situacao = 'A'  then  ";
			sqlCommand += " 	case ";
			sqlCommand += " 		when 0 > dateDiff(Day, Contas.DataVencimento, getDate()) then 0";
			sqlCommand += " 		else dateDiff(Day, Contas.DataVencimento, getDate())";
			sqlCommand += " 	end ";
			sqlCommand += " else 0 ";
			sqlCommand += " end as Atraso, ";

			sqlCommand += " Contas.Natureza as NaturezaCodigo, ";
			sqlCommand += " Naturezas.Nome as NaturezaNome, ";

			sqlCommand += " Contas.Carteira as CarteiraCodigo, ";
			sqlCommand += " Carteiras.Nome as CarteiraNome, ";

			sqlCommand += " Contas.CCusto as CentroCustoCodigo, ";
			sqlCommand += " CCustos.Nome as CentroCustoNome, ";

			sqlCommand += " Contas.Clifor as SacadoCodigo, ";
			sqlCommand += " Clifor.Nome as SacadoNome, ";
			sqlCommand += " Clifor.CNPJ as SacadoCNPJ, ";
			sqlCommand += " Clifor.NomeReduzido as SacadoNomeReduzido, ";

			sqlCommand += " Contas.DataEmissao as DataEmissao, ";
			sqlCommand += " Contas.DataVencimento as DataVencimento, ";
			sqlCommand += " Contas.DataVencimentoOriginal as DataVencOriginal, ";
			sqlCommand += " Contas.DataPagamento as DataPagamento, ";
			sqlCommand += " Contas.DataEmissaoBoleto as DataEmissaoBoleto, ";

			sqlCommand += " Contas.ValorOriginal as ValorOriginal, ";
			sqlCommand += " Contas.Valor as Valor, ";
			// Nullable amounts and texts are coalesced to 0 or '' so the reader sees a value.
			// Columns not wrapped this way, such as Valor, Prazo and VrPago, can still arrive as
			// NULL.
			sqlCommand += " coalesce(Contas.VrDesconto, 0) as ValorDesconto, ";
			sqlCommand += " coalesce(Contas.VrAcrescimo, 0) as ValorAcrescimo, ";
			sqlCommand += " coalesce(Contas.VrCancelado, 0) as ValorCancelado, ";
			sqlCommand += " coalesce(Contas.VrVariacao, 0) as ValorVariacao, ";
			sqlCommand += " coalesce(Contas.Comissao, 0) as Comissao, ";
			sqlCommand += " coalesce(Contas.DescIncondicional, 0) as DescontoIncondicional, ";
			sqlCommand += " coalesce(Contas.TaxaPermanencia, 0) as TaxaPermanencia, ";
			sqlCommand += " coalesce(Contas.TaxaAdminist, 0) as TaxaAdminist, ";
			sqlCommand += " coalesce(Contas.DiasPermanencia, 0) as DiasPermanencia, ";
			sqlCommand += " coalesce(Contas.VrIndexado, 0) as ValorIndexado, ";
			sqlCommand += " coalesce(Contas.VrDespesas, 0) as ValorDespesas, ";
			sqlCommand += " coalesce(Contas.PercMulta, 0) as PercentualMulta, ";
			sqlCommand += " coalesce(Contas.CodigoBarra, '') as CodigoBarra, ";
			sqlCommand += " coalesce(Contas.FlagEmitido, '') as FlagEmitido, ";
			sqlCommand += " coalesce(Contas.TIC, '') as Tic, ";
			sqlCommand += " coalesce(Contas.Liberacao, '') as Liberacao, ";
			sqlCommand += " coalesce(Contas.Liberacao, '') as LiberacaoNome, ";
			sqlCommand += " coalesce(Contas.LiberacaoUsuario, '') as LiberacaoOperador, ";

			sqlCommand += " Contas.FormaReajuste as FormaReajuste, ";
			sqlCommand += " Contas.FormaReajuste as FormaReajusteNome, ";

			sqlCommand += " Contas.Prazo as Prazo, ";

			sqlCommand += " Contas.VrPago as ValorPago, ";
			sqlCommand += " Contas.SeqNota as MVSeq, ";
			// Correlated lookups on mv by Contas.SeqNota; when no row matches, isnull turns the
			// result into ''. As scalar subqueries, they make SQL Server raise an error if more
			// than one mv row shares the seq.
			sqlCommand += " isnull((select Trim(mv.serie)  from mv where mv.seq = Contas.SeqNota), '') as MVSerie, ";
			sqlCommand += " isnull((select cast (mv.numero as varchar) from mv where mv.seq = Contas.SeqNota), '') as MVNumero, ";

			sqlCommand += " coalesce(Trim(Contas.Bordero), ' ') as Bordero, ";
			sqlCommand += " Trim(Contas.Vendedor) as VendedorCodigo, ";
			sqlCommand += " Trim(Contas.Filial) as EmissorCodigo, ";

			sqlCommand += " coalesce(Trim(Contas.Texto), ' ') as Texto, ";

			sqlCommand += " coalesce(Contas.Essencia, '') as Essencia ";

			// The ReadUncommitted hint reads Contas without shared locks, so rows from
			// transactions not yet committed can appear in the list. The inner joins drop any
			// account whose Clifor, Especie, Natureza, Carteira or CCusto has no matching row.
			sqlCommand += " from Contas (ReadUncommitted) ";
			sqlCommand += " inner join Clifor ON Clifor.Codigo =Contas.Clifor";
			sqlCommand += " inner join Especies ON Especies.Codigo = Contas.Especie";
			sqlCommand += " inner join Naturezas ON Naturezas.Id = Contas.Natureza";
			sqlCommand += " inner join Carteiras ON Carteiras.Codigo = Contas.Carteira";
			sqlCommand += " inner join CCustos ON CCustos.Codigo = Contas.CCusto";

			// The where clause opens the predicate so that every later filter can begin with and.
			sqlCommand += " where Clifor.Codigo = Contas.Clifor ";

			#region parâmetros de pesquisa

			#region status de conta

			// Each selected status adds one Situacao code and one Motivo code. The three Liquidada
			// flags all add 'L', so Situacao may repeat, which an IN list accepts. Example:
			// StatusAberta plus StatusLiquidadaPaga gives Situacao values A and L and Motivo
			// values A and P, passed to FiltraQuery with the In operator.
			List<string> status = new List<string>();
			List<string> motivo = new List<string>();
			List<string> posicoes = new List<string>();
			if (parametros.StatusAberta)
			{
				status.Add("A");
				motivo.Add("A");
			}

			if (parametros.StatusLiquidadaPaga)
			{
				status.Add("L");
				motivo.Add("P");
			}

			if (parametros.StatusLiquidadaRenegociada)
			{
				status.Add("L");
				motivo.Add("R");
			}

			if (parametros.StatusLiquidadaCancelada)
			{
				status.Add("L");
				motivo.Add("C");
			}

			// The receivable and payable flags give the codes 'R' and 'P', which are filtered
			// against Contas.Essencia below.
			if (parametros.ContaReceber)
			{
				posicoes.Add("R");
			}

			if (parametros.ContaPagar)
			{
				posicoes.Add("P");
			}


			#endregion

			#region Numero
			// CommandText is set here because every later step, including FiltraQuery, appends to
			// the command rather than to the local string.
			command.CommandText = sqlCommand;
			// Numero is a comma-separated list, and each item is trimmed and bound as its own
			// parameter. Example: '10, 20' gives @Numero0 = '10' and @Numero1 = '20', and appends
			// and Contas.Numero in (@Numero0,@Numero1). A null or empty Numero still yields a
			// single parameter, @Numero0, bound to an empty string.
			string[] numeros = (parametros.Numero ?? "").Split(',');
			List<string> nomesParametros = new List<string>();
			for (int i = 0; i < numeros.Length; i++)
			{
				string nomeParametro = "@Numero" + i;
				command.Parameters.AddWithValue(nomeParametro, numeros[i].Trim());
				nomesParametros.Add(nomeParametro);
			}
			command.CommandText = command.CommandText + $" and Contas.Numero in ({string.Join(",", nomesParametros)}) ";

			// The status, motive and side lists narrow the numbers given; the values go as parameters.
			UtilPersistencia.FiltraQuery("Contas.Situacao", new ValorClausulaSQL(status, EnumSQLClausulaOperador.In), command);
			UtilPersistencia.FiltraQuery("Contas.Motivo", new ValorClausulaSQL(motivo, EnumSQLClausulaOperador.In), command);
			UtilPersistencia.FiltraQuery("Contas.Essencia", new ValorClausulaSQL(posicoes, EnumSQLClausulaOperador.In), command);


			#endregion
 #endregion

			#region Ordenação de acordo com parâmetro

			// OrdenarMaiorParaMenor picks one direction that applies to every sort key.
			string ordenarCampo = parametros.OrdenarPor ?? "";
			string ordem = parametros.OrdenarMaiorParaMenor ? " DESC " : " ASC ";

			// The comparison with GRID is exact and case-sensitive, so any other value, including
			// 'grid', takes the per-field branch. The grid sort uses select-list aliases, which
			// SQL Server accepts in order by.
			if (Modelo._Util.Util.StringVaziaNulaEmBranco(ordenarCampo) == false && "GRID" == ordenarCampo)
			{
				#region ordenação específica para a grid

				command.CommandText += $" order by Numero {ordem}, CentroCustoCodigo {ordem}, NaturezaCodigo {ordem} ";

				#endregion
			}
			else
			{
				#region ordenação por campo forno

				// The default keys are CentroCustoCodigo then NaturezaCodigo. A chosen field that
				// matches one of them by substring is removed and put first, so it is not listed
				// twice. Example: OrdenarPor 'NaturezaCodigo' with descending order gives order by
				// [NaturezaCodigo] DESC, CentroCustoCodigo DESC.
				List<string> lista = new List<string>();
				lista.Add($"CentroCustoCodigo  {ordem}");
				lista.Add($"NaturezaCodigo  {ordem}");

				int localizador;
				localizador = lista.FindLastIndex(m => m.Contains(ordenarCampo));
				if (localizador > -1)
				{
					lista.RemoveAt(localizador);
				}

				if (Util.StringVaziaNulaEmBranco(ordenarCampo) == false)
				{
					// DelimitaIdentificador bracket-quotes the caller's field name, so it is read
					// as a column or alias name and not as SQL text.
					lista.Insert(0, $" {DelimitaIdentificador(ordenarCampo)} {ordem} ");
				}

				command.CommandText += $" order by {string.Join(", ", lista)} ";

				#endregion
			}

			#endregion

			#endregion

			// The same command instance is returned, so callers may use either the return value or
			// their own reference.
			return command;
		}

		/// <summary>
		/// Splits a possibly qualified name on dots, trims each part, doubles any closing bracket
		/// and wraps the part in brackets. Example: 'Contas.Numero' becomes [Contas].[Numero], and
		/// 'a]b' becomes [a]]b].
		/// </summary>
		private static string DelimitaIdentificador(string nome)
		{
			return string.Join(".", nome.Split('.').Select(parte => "[" + parte.Trim().Replace("]", "]]") + "]"));
		}

    }
}
