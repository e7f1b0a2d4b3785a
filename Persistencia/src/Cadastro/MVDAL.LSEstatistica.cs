/*
 * Builds the SQL text for a statistics listing of movement items (MV joined to MVItens, Produtos
 * and related registers) from a ParametrosPesquisaMVLSEstatistica, and sets it on a SqlCommand the
 * caller supplies. The fato flags decide which side tables are joined and which CASE branches fill
 * the counterpart, seller and team columns. The chosen totalizers add grouping label expressions
 * and ORDER BY columns. After the base SELECT is set as CommandText, each optional filter goes
 * through UtilPersistencia.FiltraQuery with an "and" connector, and ORDER BY is added last. The
 * same command object that was passed in is returned.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro;
public partial class MVDAL
{
	/// <summary>
	/// Replaces the command's text and builds it in this order: counterpart CASE fragments,
	/// counterpart search, fato and note-type lists, grouping expressions, the SELECT/FROM/WHERE
	/// body, the FiltraQuery filters and finally ORDER BY. Any exception is rethrown as a plain
	/// Exception that carries the method name and the original message only.
	/// </summary>
	static SqlCommand MontaQueryLSEstatistica( ParametrosPesquisaMVLSEstatistica parametros, SqlCommand command )
	{
		try
		{
			// Each of these strings collects WHEN branches keyed on mv.fato and is wrapped in CASE
			// ... END further down. innerMVCliFor collects the LEFT JOINs those branches read
			// from.
			string Fato = "";
			string FiscalFato = "";
			string VendedorCodigo = "";
			string VendedorNome = "";
			string VendedorEquipe = "";
			string VendedorEquipeNome = "";
			string Territorio = "";
			string innerMVCliFor = "";

			// This condition is true for every combination of flags: if FatoSAI and FatoENT are
			// both false, the conjunction is false and its negation is true. So the mvclifor,
			// clifor and Territorios joins are always emitted. The fixed joins to Vendedores and
			// Centralizadoras and the Clifor/MVCliFor filters below depend on these aliases.
			if ( parametros.FatoSAI || parametros.FatoENT || !( parametros.FatoSAI && parametros.FatoENT && parametros.FatoSTF && parametros.FatoETF ) )
			{
				innerMVCliFor += "        LEFT JOIN mvclifor                ON mvclifor.seqnota = mv.seq ";

				Fato += "          WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN mvclifor.clifor ";
				FiscalFato += "                    WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN clifor.nome ";

				VendedorCodigo += "          WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN Vendedores.Codigo ";
				VendedorNome += "          WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN Vendedores.Nome ";
				VendedorEquipe += "          WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN Equipes.Codigo ";
				VendedorEquipeNome += "          WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN Equipes.Nome";
				// clifor is joined after mvclifor because its ON uses mvclifor.clifor, and
				// Territorios comes after clifor for the same reason. Appends to innerMVCliFor
				// must keep these dependencies in order.
				innerMVCliFor += "         LEFT JOIN clifor                ON clifor.codigo = mvclifor.clifor ";

				Territorio += "     WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN Territorios.Nome + ' (' + Territorios.Codigo + ') '  ";
				innerMVCliFor += "        LEFT JOIN Territorios                ON Territorios.codigo = clifor.Territorio ";
			}

			if ( parametros.FatoSTF || parametros.FatoETF )
			{
				// For transfers, every counterpart, seller and team column takes the filial code
				// or name from mvtransferencias. Filiais gets its own alias here because the main
				// FROM joins Filiais again for MV.Filial.
				innerMVCliFor += "        LEFT JOIN mvtransferencias                ON mvtransferencias.seqnota = mv.seq ";
				innerMVCliFor += "        LEFT JOIN filiais as filiaistransferencia                ON filiaistransferencia.codigo = mvtransferencias.filial ";
				Fato += "          WHEN mv.fato IN ( 'STF', 'ETF' ) THEN mvtransferencias.filial ";
				FiscalFato += "                    WHEN mv.fato IN ( 'STF', 'ETF' ) THEN filiaistransferencia.nome ";

				VendedorCodigo += "          WHEN mv.fato IN (  'STF', 'ETF' ) THEN mvtransferencias.filial ";
				VendedorNome += "          WHEN mv.fato IN (  'STF', 'ETF' ) THEN filiaistransferencia.nome ";
				VendedorEquipe += "          WHEN mv.fato IN (  'STF', 'ETF' ) THEN mvtransferencias.filial ";
				VendedorEquipeNome += "          WHEN mv.fato IN (  'STF', 'ETF' ) THEN filiaistransferencia.nome";
			}

			if ( parametros.FatoSIN || parametros.FatoEIN )
			{
				// Internal movements put the cost centre in all these columns. ccustos.nome comes
				// from the CCustos join in the main FROM, which is keyed on MV.CCusto, while the
				// code comes from mvinternos.ccusto.
				innerMVCliFor += "        LEFT JOIN mvinternos                ON mvinternos.seqnota = mv.seq ";
				Fato += "          WHEN mv.fato IN ( 'SIN', 'EIN' ) THEN mvinternos.ccusto ";
				FiscalFato += "                    WHEN mv.fato IN ( 'SIN', 'EIN' ) THEN ccustos.nome ";

				VendedorCodigo += "          WHEN mv.fato IN (  'SIN', 'EIN' ) THEN mvinternos.ccusto ";
				VendedorNome += "          WHEN mv.fato IN (  'SIN', 'EIN' ) THEN ccustos.nome ";
				VendedorEquipe += "          WHEN mv.fato IN ( 'SIN', 'EIN' ) THEN mvinternos.ccusto ";
				VendedorEquipeNome += "          WHEN mv.fato IN (  'SIN', 'EIN' ) THEN ccustos.nome ";
			}

			// A string that got no branch becomes an empty literal, so the SELECT still has an
			// expression. Example: with only FatoSTF set, Fato becomes CASE WHEN mv.fato IN
			// ('SAI','ENT') THEN mvclifor.clifor WHEN mv.fato IN ('STF','ETF') THEN
			// mvtransferencias.filial END. Rows of any other fato get NULL.
			Fato = Util.StringVaziaNulaEmBranco( Fato ) ? " '' " : " CASE " + Fato + " END ";
			FiscalFato = Util.StringVaziaNulaEmBranco( FiscalFato ) ? " ''  " : " CASE " + FiscalFato + " END ";
			VendedorCodigo = Util.StringVaziaNulaEmBranco( VendedorCodigo ) ? " '' " : " CASE " + VendedorCodigo + " END ";
			VendedorNome = Util.StringVaziaNulaEmBranco( VendedorNome ) ? " '' " : " CASE " + VendedorNome + " END ";
			VendedorEquipe = Util.StringVaziaNulaEmBranco( VendedorEquipe ) ? " '' " : " CASE " + VendedorEquipe + " END ";
			VendedorEquipeNome = Util.StringVaziaNulaEmBranco( VendedorEquipeNome ) ? " '' " : " CASE " + VendedorEquipeNome + " END ";
			// Territorio only ever receives the SAI/ENT branch, so the column is NULL for transfer
			// and internal rows.
			Territorio = Util.StringVaziaNulaEmBranco( Territorio ) ? " '' " : " CASE " + Territorio + " END ";

			string strPesquisaFato = "";
			// The counterpart search runs only when CliFor is not blank. It adds one Inicia__
			// clause per enabled fato family, each on the column that holds that family's
			// counterpart code. Each clause names only a table that the matching flag check above
			// has joined.
			if ( !Util.StringVaziaNulaEmBranco( parametros.CliFor ) )
			{
				List<string> ListaOrPesquisaFato = new();
				if ( parametros.FatoSAI || parametros.FatoENT )
					ListaOrPesquisaFato.Add(
						new ValorClausulaSQL(
								parametros.CliFor,
								EnumSQLClausulaOperador.Inicia__)
							.GeraQueryCampo( "MVCliFor.Clifor", "", "", "or" ) );

				if ( parametros.FatoSIN || parametros.FatoEIN )
					ListaOrPesquisaFato.Add(
						new ValorClausulaSQL(
								parametros.CliFor,
								EnumSQLClausulaOperador.Inicia__)
							.GeraQueryCampo( "MVInternos.CCusto", "", "", "or" ) );

				if ( parametros.FatoSTF || parametros.FatoETF )
					ListaOrPesquisaFato.Add(
						new ValorClausulaSQL(
								parametros.CliFor,
								EnumSQLClausulaOperador.Inicia__)
							.GeraQueryCampo( "MVTransferencias.Filial", "", "", "or" ) );

				if ( ListaOrPesquisaFato.Count > 0 )
				{
					// Example: CliFor set with FatoSAI and FatoSTF gives " and ( <MVCliFor.Clifor
					// clause> or <MVTransferencias.Filial clause> ) ", placed after the STATUS
					// test in WHERE. If no fato flag is set, the list stays empty and no search is
					// added.
					strPesquisaFato = " and ( " + string.Join( " or ", ListaOrPesquisaFato ) + " ) ";
				}
			}

			// The codes follow the flag order SAI, SIN, STF, ENT, EIN, ETF. This list feeds the
			// MV.Fato filter and is empty when no flag is set.
			List<string> ListaFato = new();
			if ( parametros.FatoSAI ) ListaFato.Add( "SAI" );
			if ( parametros.FatoSIN ) ListaFato.Add( "SIN" );
			if ( parametros.FatoSTF ) ListaFato.Add( "STF" );
			if ( parametros.FatoENT ) ListaFato.Add( "ENT" );
			if ( parametros.FatoEIN ) ListaFato.Add( "EIN" );
			if ( parametros.FatoETF ) ListaFato.Add( "ETF" );

			// Holds one code per enabled Mostrar flag (R, S, N) and feeds the MV.TipoNota filter.
			List<string> ListaTipoNota = new();
			if ( parametros.MostrarTipoRemessa ) ListaTipoNota.Add( "R" );
			if ( parametros.MostrarTipoSimbolica ) ListaTipoNota.Add( "S" );
			if ( parametros.MostrarTipoNormal ) ListaTipoNota.Add( "N" );

			// The three grouping lists grow together, one entry per recognised totalizer, so
			// position k in each refers to the same grouping. Select collects the matching ORDER
			// BY columns. A name that matches no case adds nothing.
			List<string> ListaGroupByTitulo = new();
			List<string> ListaGroupByCabecalho = new();
			List<string> ListaGroupByValor = new();
			List<string> Select = new();
			// Totalizers are handled in the order given. That order sets the sequence of parts in
			// the labels and the precedence in ORDER BY.
			for ( int i = 0; i < parametros.ListaTotalizadoresSelecionados.Count; i++ )
			{
				string totalizar = parametros.ListaTotalizadoresSelecionados[ i ];

				switch ( totalizar )
				{
					case "TotalizarClienteNome":
						Select.Add( "MVCliFor.CliFor" );
						// Client grouping reuses the FiscalFato CASE. Depending on the row's fato,
						// it shows the client, filial or cost centre name, or 'ñ localizado' when
						// the value is NULL.
						ListaGroupByCabecalho.Add( "'CliFor: ' + ltrim(rtrim(coalesce(upper(" + FiscalFato + "), 'ñ localizado')))" );
						ListaGroupByTitulo.Add( "'CliFor'" );
						ListaGroupByValor.Add( "ltrim(rtrim(coalesce(" + FiscalFato + ", 'ñ localizado')))" );
						break;
					case "TotalizarClienteBairro":
						Select.Add( "Clifor.Bairro" );
						// Bairro, Cidade and Estado are uppercased under an explicit collation and
						// trimmed. A NULL value falls back to 'ñ localizado'.
						ListaGroupByCabecalho.Add( "'Bairro: ' + ltrim(rtrim(coalesce(upper(Clifor.Bairro collate SQL_Latin1_General_Cp1251_CS_AS), 'ñ localizado')))" );
						ListaGroupByTitulo.Add( "'Bairro'" );
						ListaGroupByValor.Add( "ltrim(rtrim(coalesce(upper(Clifor.Bairro collate SQL_Latin1_General_Cp1251_CS_AS), 'ñ localizado')))" );
						break;
					case "TotalizarClienteCidade":
						Select.Add( "Clifor.Cidade" );
						ListaGroupByCabecalho.Add( "'Cidade: ' + ltrim(rtrim(coalesce(upper(Clifor.Cidade collate SQL_Latin1_General_Cp1251_CS_AS), 'ñ localizado')))" );
						ListaGroupByTitulo.Add( "'Cidade'" );
						ListaGroupByValor.Add( "ltrim(rtrim(coalesce(upper(Clifor.Cidade collate SQL_Latin1_General_Cp1251_CS_AS), 'ñ localizado')))" );
						break;
					case "TotalizarClienteUF":
						Select.Add( "Clifor.Estado" );
						ListaGroupByCabecalho.Add( "'Estado: ' + ltrim(rtrim(coalesce(upper(Clifor.Estado collate SQL_Latin1_General_Cp1251_CS_AS), 'ñ localizado')))" );
						ListaGroupByTitulo.Add( "'Estado'" );
						ListaGroupByValor.Add( "ltrim(rtrim(coalesce(upper(Clifor.Estado collate SQL_Latin1_General_Cp1251_CS_AS), 'ñ localizado')))" );
						break;
					case "TotalizarClienteTerritorio":
						Select.Add( "Clifor.Territorio" );
						// Name and code are joined as "NAME [code]". These expressions have no
						// coalesce, so a NULL Territorios column makes the whole label NULL.
						ListaGroupByCabecalho.Add( "'Território: ' + ltrim(rtrim(upper(Territorios.Nome) + ' [' + Territorios.Codigo + ']' ))" );
						ListaGroupByTitulo.Add( "'Território'" );
						ListaGroupByValor.Add( "ltrim(rtrim(upper(Territorios.Nome) + ' [' + Territorios.Codigo + ']' ))" );
						break;
					case "TotalizarDataEmissao":
						Select.Add( "MV.DataEmissao" );

						// The date is turned into dd-MM-yyyy text, so the label groups rows by
						// day. Sorting still uses MV.DataEmissao from Select, not this text.
						ListaGroupByCabecalho.Add( "'Data Emissão: ' + format(dataemissao, 'dd-MM-yyyy')" );
						ListaGroupByTitulo.Add( "'Data Emissão'" );
						ListaGroupByValor.Add( "format(dataemissao, 'dd-MM-yyyy')" );
						break;
					case "TotalizarCentralizadora":
						Select.Add( "Clifor.Centralizadora" );

						ListaGroupByCabecalho.Add( "'Centralizadora: ' + ltrim(rtrim(upper(Centralizadoras.Nome) + ' [' + Centralizadoras.Codigo + ']' ))" );
						ListaGroupByTitulo.Add( "'Centralizadora'" );
						ListaGroupByValor.Add( "ltrim(rtrim(upper(Centralizadoras.Nome) + ' [' + Centralizadoras.Codigo + ']' ))" );
						break;
					case "TotalizarCentroCustoNome":
						Select.Add( "MV.CCusto" );

						ListaGroupByCabecalho.Add( "'Centro Custo: ' + ltrim(rtrim(upper(CCustos.Nome) + ' [' + MV.CCusto + ']' ))" );
						ListaGroupByTitulo.Add( "'Centro Custo'" );
						ListaGroupByValor.Add( "ltrim(rtrim(upper(CCustos.Nome) + ' [' + MV.CCusto + ']' ))" );
						break;
					case "TotalizarVendedorEquipeNome":
						Select.Add( "Vendedores.Equipe" );

						ListaGroupByCabecalho.Add( "'Equipe Venda: ' + ltrim(rtrim(upper(Equipes.Nome) + ' [' + Vendedores.Equipe + ']' ))" );
						ListaGroupByTitulo.Add( "'Equipe Venda'" );
						ListaGroupByValor.Add( "ltrim(rtrim(upper(Equipes.Nome) + ' [' + Vendedores.Equipe + ']' ))" );
						break;
					case "TotalizarFornecedorNome":
						Select.Add( "Produtos.Fornecedor" );

						ListaGroupByCabecalho.Add( "'Fornecedor: ' + ltrim(rtrim(upper(Fornecedores.Nome) + ' [' + Fornecedores.Codigo + ']' ))" );
						ListaGroupByTitulo.Add( "'Fornecedor'" );
						ListaGroupByValor.Add( "ltrim(rtrim(upper(Fornecedores.Nome) + ' [' + Fornecedores.Codigo + ']' ))" );
						break;
					case "TotalizarProdutoCategoriaNome":
						Select.Add( "Produtos.Categoria" );
						ListaGroupByCabecalho.Add( "'Categoria: ' + ltrim(rtrim(upper(ProdutosCategorias.Nome) + ' [' + ProdutosCategorias.Codigo + ']' ))" );
						ListaGroupByTitulo.Add( "'Categoria'" );
						ListaGroupByValor.Add( "ltrim(rtrim(upper(ProdutosCategorias.Nome) + ' [' + ProdutosCategorias.Codigo + ']' ))" );
						break;
					case "TotalizarNatureza":
						Select.Add( "MV.Natureza" );

						ListaGroupByCabecalho.Add( "'Natureza: ' + ltrim(rtrim(upper(Naturezas.Nome) + ' [' + Naturezas.Id + ']' ))" );
						ListaGroupByTitulo.Add( "'Natureza'" );
						ListaGroupByValor.Add( "ltrim(rtrim(upper(Naturezas.Nome) + ' [' + Naturezas.Id + ']' ))" );
						break;
					case "TotalizarProdutoNCM":
						Select.Add( "Produtos.NCM" );

						ListaGroupByCabecalho.Add( "'NCM: ' + ltrim(rtrim(Produtos.NCM))" );
						ListaGroupByTitulo.Add( "'NCM'" );
						ListaGroupByValor.Add( "ltrim(rtrim(Produtos.NCM))" );
						break;
					case "TotalizarVendedorNome":
						Select.Add( "MVClifor.Vendedor" );

						ListaGroupByCabecalho.Add( "'Vendedor: ' + ltrim(rtrim(Vendedores.Nome + ' [' + MVClifor.Vendedor + ']' ))" );
						ListaGroupByTitulo.Add( "'Vendedor'" );
						ListaGroupByValor.Add( "ltrim(rtrim(Vendedores.Nome + ' [' + MVClifor.Vendedor + ']' ))" );
						break;
					case "TotalizarFilial":
						Select.Add( "MV.Filial" );

						ListaGroupByCabecalho.Add( "'Filial: ' + ltrim(rtrim(Filiais.Nome + ' [' + Filiais.Codigo + ']' ))" );
						ListaGroupByTitulo.Add( "'Filial'" );
						ListaGroupByValor.Add( "ltrim(rtrim(Filiais.Nome + ' [' + Filiais.Codigo + ']' ))" );
						break;
					case "TotalizarOperacao":
						Select.Add( "MV.Operacao" );

						ListaGroupByCabecalho.Add( "'Operação: ' + ltrim(rtrim(Operacoes.Nome + ' [' + Operacoes.Codigo + ']' ))" );
						ListaGroupByTitulo.Add( "'Operação'" );
						ListaGroupByValor.Add( "ltrim(rtrim(Operacoes.Nome + ' [' + Operacoes.Codigo + ']' ))" );
						break;
					case "TotalizarEspecie":

						// "Especie" in ORDER BY is the Especie alias from the SELECT list, which
						// repeats this same subquery.
						Select.Add( "Especie" );
						// FOR XML PATH concatenates '; ' plus the name for every CPGParcelas row
						// of the movement's CPG, then STUFF removes the first character, so names
						// A and B give ' A; B'. If no parcel matches, the subquery is NULL and
						// coalesce returns 'naoDefinida'.
						string NomeEspecie =
							"   coalesce( (SELECT \r\n" +
							"   STUFF((SELECT '; ' + Especies.Nome \r\n" +
							"          FROM Especies\r\n\t\t\tinner join CPGParcelas on CPGParcelas.Especie = Especies.Codigo\r\n\t\t\twhere CPGParcelas.Codigo = MV.CPG\r\n          FOR XML PATH('')), 1, 1, '')), 'naoDefinida')";

						ListaGroupByCabecalho.Add( "'Espécie(s): ' + " + NomeEspecie + "  " );
						ListaGroupByTitulo.Add( "'Espécie(s)'" );
						ListaGroupByValor.Add( NomeEspecie );
						break;
					case "TotalizarProdutoTipo":
						Select.Add( "Produtos.Tipo" );

						ListaGroupByCabecalho.Add( "'Tipo Produto: ' + ltrim(rtrim(Produtos.Tipo))" );
						ListaGroupByTitulo.Add( "'Tipo Produto'" );
						ListaGroupByValor.Add( "ltrim(rtrim(Produtos.Tipo))" );
						break;
					// This totalizer adds no Select entry. Ordering by product comes from
					// Produtos.Codigo, which is always appended at the end.
					case "TotalizarProduto":
						ListaGroupByCabecalho.Add( "'Produto: ' + ltrim(rtrim(Produtos.Nome))" );
						ListaGroupByTitulo.Add( "'Produto'" );
						ListaGroupByValor.Add( "ltrim(rtrim(Produtos.Nome))" );
						break;
					case "TotalizarCategoriaPrincipalProduto":
						// Takes the first value STRING_SPLIT returns from the dotted categoria
						// code and looks up its name. For a categoria such as 01.04, the result is
						// the name of category 01 followed by ' (01) '. A missing name or code
						// becomes an empty string instead of NULL.
						string nomeCategoriaPrincipal =
							"coalesce((select ProdutosCategorias.Nome from ProdutosCategorias where ProdutosCategorias.Codigo = (select top 1 value from STRING_SPLIT(categoria, '.'))), '') " +
							"\r\n+ ' ('\r\n+ coalesce((select top 1 value from STRING_SPLIT(categoria, '.')), '') \r\n+ ') '";

						// Sorts by the CategoriaPrincipalProduto alias, which the SELECT list
						// computes with the same expression.
						Select.Add( "CategoriaPrincipalProduto" );
						ListaGroupByCabecalho.Add( "'Categoria Principal: ' + " + nomeCategoriaPrincipal + "  " );
						ListaGroupByTitulo.Add( "'Categoria Principal'" );
						ListaGroupByValor.Add( nomeCategoriaPrincipal );
						break;
				}
			}

			// The parts are joined with ' / ' into one SQL expression, and with no totalizers each
			// becomes an empty literal. Example: TotalizarClienteUF then TotalizarFilial give the
			// title 'Estado' + ' / ' + 'Filial', which reads "Estado / Filial". The ORDER BY
			// becomes Clifor.Estado, MV.Filial, Produtos.Codigo, MV.Fato.
			string groupByTitulo = ListaGroupByTitulo.Count == 0 ? "''" : string.Join( " + ' / ' + ", ListaGroupByTitulo );
			string groupByCabecalho = ListaGroupByCabecalho.Count == 0 ? "''" : string.Join( " + ' / ' + ", ListaGroupByCabecalho );
			string groupByValor = ListaGroupByValor.Count == 0 ? "''" : string.Join( " + ' / ' + ", ListaGroupByValor );

			// With SomarItensProporcao, the real quantity is paired with the product's unit.
			// Otherwise the item's own quantity is paired with the item's unit. Either way the
			// values land in the ProdutoQuantidade and ProdutoUnidade aliases, so the result
			// columns keep the same names.
			string agrupamentoSomaItemUnidade = parametros.SomarItensProporcao ? "Produtos.Unidade" : "MVItens.Unidade";
			string agrupamentoSomaItemQuantidade = parametros.SomarItensProporcao ? "MVItens.QuantidadeReal" : "MVItens.Quantidade";

			// SET DATEFORMAT ymd applies to the session before the SELECT, so date strings in the
			// command are read as year-month-day. The MVItemCFOP clause sits right after the
			// MVItens ON condition with "AND" as its connector, so its text extends that join
			// condition. The inner joins to ProdutosCategorias and Filiais drop items without a
			// match. MV.STATUS <> 'C' also drops rows whose STATUS is NULL. WHERE ends after the
			// counterpart search, so the filters below can continue it.
			string sql =
				 "SET DATEFORMAT ymd; " +
				 "SELECT " +
				 groupByCabecalho + " as Agrupamento " +
				 " , " + groupByTitulo + " as AgrupamentoCabecalho " +
				 " , " + groupByValor + " as AgrupamentoValor " +
				 " , MV.Filial " +
				 " , MV.Seq " +
				 " , MV.Numero " +
				 " , MV.Serie " +
				 " , MV.Valor " +
				 " , MV.VrMercadoria " +
				 " , MV.VrServico " +
				 " , MV.Tiponota " +
				 " , MV.Operacao " +
				 " , MV.Fato " +
				 " , MV.Natureza " +
				 " , MV.DataEmissao " +
				 " , MV.DataEntSai " +
				 " , MV.Razao " +
				 " , Produtos.Natureza as ProdutoNatureza " +
				 " , MVItens.Produto as ProdutoCodigo " +
				 " , MVItens.Nome as ProdutoNome" +
				 " , " + agrupamentoSomaItemQuantidade + " as ProdutoQuantidade " +
				 " , MVItens.Valor as ProdutoValorTotal" +
				 " , MVItens.Desconto as ProdutoDesconto" +
				 " , MVItens.PrecoUnit as ProdutoValorUnitario" +
				 " , MVItens.Proporcao as ProdutoProporcao" +
				 " , " + agrupamentoSomaItemUnidade + " as ProdutoUnidade" +
				 " , MVItens.Peso as ProdutoPeso" +
				 " , Produtos.NCM as ProdutoNCM " +
				 " , Produtos.Tipo as ProdutoTipo " +
				 " , Produtos.Categoria as ProdutoCategoriaCodigo" +
				 " , ProdutosCategorias.Nome as ProdutoCategoriaNome" +
				 " , MVItens.Bonificacao as ProdutoBonificado" +
				 " , " + VendedorCodigo + " as VendedorCodigo" +
				 " , " + VendedorNome + " as VendedorNome" +
				 " , " + VendedorEquipe + " as VendedorEquipeCodigo" +
				 " , " + VendedorEquipeNome + " as VendedorEquipeNome" +
				 " , CCustos.Codigo as CentroCustoCodigo" +
				 " , CCustos.Nome as CentroCustoNome" +
				 " , " + FiscalFato + " as ClienteNome" +
				 " , " + Fato + " as ClienteCodigo" +
				 " , " + Territorio + " as ClienteTerritorio" +
				 " , Clifor.Cidade as ClienteCidade" +
				 " , Clifor.Bairro as ClienteBairro" +
				 " , Clifor.Centralizadora as Centralizadora" +
				 " , coalesce(Clifor.Estado, '-') as ClienteUF" +
				 " , Fornecedores.Codigo as FornecedorCodigo" +
				 " , Fornecedores.Nome as FornecedorNome   " +
				 " , coalesce( (SELECT" +
				 "       STUFF((SELECT '; ' + Especies.Nome " +
				 "              FROM Especies" +
				 "\r\n\t\t\t    inner join CPGParcelas on CPGParcelas.Especie = Especies.Codigo" +
				 "\r\n\t\t\t    where CPGParcelas.Codigo = MV.CPG" +
				 "              FOR XML PATH('')), 1, 1, '')), 'naoDefinida') as Especie" +
				 "   " +
				 " , coalesce((select ProdutosCategorias.Nome from ProdutosCategorias where ProdutosCategorias.Codigo = (select top 1 value from STRING_SPLIT(categoria, '.'))), '') " +
				 "\r\n    + ' ('\r\n    + coalesce((select top 1 value from STRING_SPLIT(categoria, '.')), '') \r\n    + ') ' as CategoriaPrincipalProduto" +
				 " " +
				 " FROM MV" +
				 "   " + innerMVCliFor +
				 " " +
				 "\t INNER JOIN MVItens ON MV.Seq = MVItens.SeqNota" +
				 " " + new ValorClausulaSQL( parametros.MVItemCFOP, EnumSQLClausulaOperador.Inicia__ ).GeraQueryCampo( "MVItens.CFOP", "AND", "", "or" ) +

				 "\r\n\t INNER JOIN Produtos ON MVItens.Produto = Produtos.Codigo" +
				 "\r\n\t INNER JOIN ProdutosCategorias ON ProdutosCategorias.Codigo = Produtos.Categoria " +

				 "\r\n\t LEFT OUTER JOIN CCustos ON MV.CCusto  = CCustos.Codigo " +

				 "\r\n\t INNER JOIN Filiais ON MV.Filial  = Filiais.Codigo" +

				 "\r\n\t LEFT OUTER JOIN Vendedores ON MVCliFor.Vendedor = Vendedores.Codigo" +
				 "\r\n\t LEFT JOIN Equipes ON Vendedores.Equipe = Equipes.Codigo" +

				 "\r\n\t LEFT JOIN Clifor as Centralizadoras ON Centralizadoras.Codigo = Clifor.Centralizadora" +
				 "\r\n\t LEFT JOIN Clifor as Fornecedores ON Fornecedores.Codigo = Produtos.Fornecedor " +
				 "   " +
				 "  LEFT JOIN CPG ON CPG.Codigo = MV.CPG " +
				 "  LEFT JOIN Naturezas ON Naturezas.Id = MV.Natureza " +
				 "  LEFT JOIN Operacoes ON Operacoes.Codigo = MV.Operacao" +
				 "\r\n\t   WHERE MV.STATUS <> 'C' " +
				 " " + strPesquisaFato + " ";

			// Replaces whatever text the command held. The filters and ORDER BY below come after
			// this body.
			command.CommandText = "" + sql + "";

			// The note-type and fato lists go in with EnumSQLClausulaOperador.NotIn. The two date
			// ranges use NotBetween and the other parameters use Inicia__, each with "and" as
			// connector.
			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.TipoNota", new ValorClausulaSQL( ListaTipoNota, EnumSQLClausulaOperador.NotIn ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.Fato", new ValorClausulaSQL( ListaFato, EnumSQLClausulaOperador.NotIn ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.DataEmissao", new ValorClausulaSQL( parametros.DataEmissao, EnumSQLClausulaOperador.NotBetween, "", "" ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.DataEntSai", new ValorClausulaSQL( parametros.DataEntradaSaida, EnumSQLClausulaOperador.NotBetween, "", "" ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.Operacao", new ValorClausulaSQL( parametros.Operacao, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.Serie", new ValorClausulaSQL( parametros.Serie, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.Natureza", new ValorClausulaSQL( parametros.Natureza, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.CCusto", new ValorClausulaSQL( parametros.CentroCusto, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.Tic", new ValorClausulaSQL( parametros.TIC, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MV.Filial", new ValorClausulaSQL( parametros.Filial, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			// Filters on Clifor, MVCliFor and Vendedores rely on aliases that exist because the
			// counterpart block always emits its joins.
			Persistencia._Util.UtilPersistencia.FiltraQuery( "Clifor.Perfil", new ValorClausulaSQL( parametros.CliForPerfil, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "Clifor.Centralizadora", new ValorClausulaSQL( parametros.CliForCentralizadora, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "Clifor.Territorio", new ValorClausulaSQL( parametros.Territorio, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MVCliFor.Vendedor", new ValorClausulaSQL( parametros.Vendedor, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "Vendedores.Equipe", new ValorClausulaSQL( parametros.EquipeVenda, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "MVItens.Produto", new ValorClausulaSQL( parametros.Produto, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "Produtos.Categoria", new ValorClausulaSQL( parametros.ProdutoCategoria, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "Produtos.NCM", new ValorClausulaSQL( parametros.ProdutoNCM, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "Produtos.Tipo", new ValorClausulaSQL( parametros.ProdutoTipo, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			Persistencia._Util.UtilPersistencia.FiltraQuery( "Produtos.Fornecedor", new ValorClausulaSQL( parametros.ProdutoFornecedor, EnumSQLClausulaOperador.Inicia__ ), command, "and" );

			// Produtos.Codigo and MV.Fato follow the totalizer columns. Rows are therefore ordered
			// by the chosen groupings first, then by product and fato. With no totalizers, these
			// two are the whole ORDER BY.
			Select.Add( "Produtos.Codigo" );
			Select.Add( "MV.Fato" );
			// ORDER BY is added with += only after every FiltraQuery call, so it follows all the
			// WHERE conditions.
			command.CommandText += " ORDER BY " + string.Join( ", ", Select ) + " ";

			return command;
		}
		catch ( Exception ex )
		{
			// Only the original message is carried into the new exception, with the method name in
			// front.
			throw new Exception( "Erro ao executar MontaQueryLSEstatistica." + Environment.NewLine + ex.Message );
		}
	}
}
