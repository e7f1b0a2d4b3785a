/*
 * Loads data related to a product from SQL Server into the Produto model, and lists products for
 * searches. AgregarComposicao runs on a command the caller already holds open. Every other method
 * opens and disposes its own connection from RegraNegocio.Conexao. The Agregar methods either
 * append to collections on the given Produto or return a new list. LerColecao maps the rows of a
 * query the caller supplies. The two listing methods start from a fixed product join and pass the
 * command and search parameters to FiltraQuery before running it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Modelo._Util;
using Persistencia.Base;

namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : PersistenciaBase<Produto>
    {        
        /// <summary>
        /// Uses the caller's SqlCommand, so the caller owns the connection and any transaction on
        /// it. Rows are appended to produto.Componentes without clearing it first, so calling this
        /// twice duplicates the components. On success it returns the empty msg.
        /// </summary>
        public static string AgregarComposicao(Produto produto, SqlCommand command)
		{
			string msg = "";

			// A component code can be an alternate code in ProdutosCodigos. CustoMedio and Saldo
			// come from the Produtos row of its CodigoPrincipal. The inner joins drop any
			// component whose code has no ProdutosCodigos row or no principal product.
			string sql = @" select 
   ProdutosComposicoes.Produto, 
   ProdutosComposicoes.Componente, 
   ProdutosComposicoes.Quantidade, 
   ProdutosComposicoes.Batelada,
   ProdutosComposicoes.IndicePerda, 
   ProdutosCodigos.Nome, 
   ProdutosCodigos.Unidade, 
   Produtos.CustoMedio,
   (select PC.Saldo from Produtos PC where Pc.Codigo = ProdutosCodigos.CodigoPrincipal) as Saldo
  from ProdutosComposicoes, Produtos, ProdutosCodigos 
 where ProdutosComposicoes.Produto = @Codigo 
   and ProdutosCodigos.Codigo = ProdutosComposicoes.Componente 
   and Produtos.Codigo = ProdutosCodigos.CodigoPrincipal ";
			try
			{
				command.CommandText = sql;
				// The command is shared with the caller, so parameters left from earlier
				// statements must be removed before @Codigo is added.
				command.Parameters.Clear();
				command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
				using (SqlDataReader dr = command.ExecuteReader())
				{
					if (dr != null && dr.HasRows)
					{
						while (dr.Read())
						{
							ProdutoComposicao componente = new ProdutoComposicao();
							componente.CodProduto = dr["Produto"].ToString();
							componente.CodComponente = dr["Componente"].ToString();
							componente.NomeComponente = dr["Nome"].ToString();
							// Numbers go through ToString and decimal.Parse with the current
							// culture. A NULL column becomes an empty string, Parse throws, and
							// the catch below wraps the error.
							componente.Quantidade = decimal.Parse(dr["Quantidade"].ToString());
							componente.Batelada = decimal.Parse(dr["Batelada"].ToString());
							componente.IndicePerda = decimal.Parse(dr["IndicePerda"].ToString());
							componente.Unidade = dr["Unidade"].ToString();
							componente.CustoMedio = decimal.Parse(dr["CustoMedio"].ToString());
							// Only Quantidade and CustoMedio enter Valor; Batelada and IndicePerda
							// do not. For example, 2.5 × 1.123456789 = 2.8086419725, which is then
							// passed to Util.Truncar with 8.
							componente.Valor = Util.Truncar(componente.Quantidade * componente.CustoMedio, 8);
							// The lower-case "saldo" still finds the Saldo alias, because the
							// SqlDataReader indexer falls back to a case-insensitive name match.
							componente.Saldo = decimal.Parse(dr["saldo"].ToString());
							produto.Componentes.Add(componente);
						}
					}
				}

				return msg;
			}
			catch (Exception erro)
			{
				// The new exception carries only the original message text under a fixed prefix.
				throw new Exception("ProdutoDAL - Falha na leitura de componentes de produto. \n" + erro.Message);
			}
		}

		/// <summary>
		/// Each similarity pair is stored once in ProdutosSimilares. The query reads it in both
		/// directions, so product A lists B whether A was saved as Produto or as ProdutoSimilar.
		/// Results are appended to produto.Similares and msg is returned empty.
		/// </summary>
		public static string AgregarSimilares(Produto produto)
		{
			string msg = "";

			try
			{
				using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					conexao.Open();
					using (SqlCommand command = conexao.CreateCommand())
					{
						command.Connection = conexao;
						string sql = "";
						// UNION, rather than UNION ALL, collapses identical rows, for example a
						// pair stored in both directions with the same attributes. Tipo codes F, M
						// and A become readable names, and any other code passes through unchanged
						// as TipoNome.
						sql = @"select 
      ProdutosSimilares.ProdutoSimilar as Similar,
      P1.Nome as Nome,
      ProdutosSimilares.Proporcao as Proporcao,
      ProdutosSimilares.Tipo as Tipo,
      case 
        when ProdutosSimilares.Tipo = 'F' then 'Fiscal' 
        when ProdutosSimilares.Tipo = 'M' then 'Material' 
        when ProdutosSimilares.Tipo = 'A' then 'Ambos' 
        else ProdutosSimilares.Tipo
      end as TipoNome,
      P1.PrecoVenda1 as Preco,
      P1.Saldo as Saldo,
      P1.Marca as Marca
 from ProdutosSimilares, Produtos P1 
where ProdutosSimilares.Produto = @Codigo
  and P1.Codigo = ProdutosSimilares.ProdutoSimilar

union 

select 
      ProdutosSimilares.Produto as Similar,
      P1.Nome as Nome,
      ProdutosSimilares.Proporcao as Proporcao,
      ProdutosSimilares.Tipo as Tipo,
      case 
          when ProdutosSimilares.Tipo = 'F' then 'Fiscal' 
          when ProdutosSimilares.Tipo = 'M' then 'Material' 
          when ProdutosSimilares.Tipo = 'A' then 'Ambos' 
      else ProdutosSimilares.Tipo
      end as TipoNome,
      P1.PrecoVenda1 as Preco,
      P1.Saldo as Saldo,
      P1.Marca as Marca
 from ProdutosSimilares, Produtos P1 
where ProdutosSimilares.ProdutoSimilar = @Codigo
  and P1.Codigo = ProdutosSimilares.Produto
";
						command.CommandText = sql;
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
						using (SqlDataReader dr = command.ExecuteReader())
						{
							if (dr != null && dr.HasRows)
							{
								while (dr.Read())
								{
									ProdutoSimilar similar = new ProdutoSimilar();
									similar.CodSimilar = dr["Similar"].ToString();
									similar.NomeSimilar = dr["Nome"].ToString();
									similar.Proporcao = decimal.Parse(dr["Proporcao"].ToString());
									similar.Tipo = dr["Tipo"].ToString();
									similar.TipoNome = dr["TipoNome"].ToString();
									similar.Marca = dr["Marca"].ToString();
									// Saldo and Preco (PrecoVenda1) belong to the other product of
									// the pair, not to the product given.
									similar.Saldo = decimal.Parse(dr["Saldo"].ToString());
									similar.Preco = decimal.Parse(dr["Preco"].ToString());
									produto.Similares.Add(similar);
								}
							}
						}
					}
				}

				return msg;
			}
			catch (Exception erro)
			{
				throw new Exception("ProdutoDAL - Falha na leitura de similares de produto. \n" + erro.Message);
			}
		}

		/// <summary>
		/// Returns one entry for each row of TabPrecos, including tables with no price for this
		/// product, which get 0 through coalesce. Within each table, the row with the greatest
		/// ValidadeInicio for the product is taken. If two rows share that maximum date, the scalar
		/// subquery returns several rows, SQL Server raises an error, and it arrives here as the
		/// wrapped exception.
		/// </summary>
		public static IList<TabelaPreco> AgregarTabelasPrecos(Produto produto)
		{
			IList<TabelaPreco> tabelasPreco = new List<TabelaPreco>();
			try
			{
				using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					conexao.Open();
					using (SqlCommand command = conexao.CreateCommand())
					{
						command.Connection = conexao;
						string sql = "";
						sql = @"select tp.Codigo, 
       tp.Nome,
       coalesce((select Preco 
                   from TabPrecosProdutos tpp 
                  where tpp.TabPreco = tp.Codigo 
                    and tpp.Produto = @Codigo
                    and tpp.ValidadeInicio = (select max(tppm.ValidadeInicio)
                                                from TabPrecosProdutos tppm
                                               where tppm.TabPreco = tpp.TabPreco
                                                 and tppm.Produto = @Codigo)
                 ), 0) as Preco,
       coalesce((select PrecoMinimo 
                   from TabPrecosProdutos tpp 
                  where tpp.TabPreco = tp.Codigo 
                    and tpp.Produto = @Codigo
                    and tpp.ValidadeInicio = (select max(tppm.ValidadeInicio)
                                                from TabPrecosProdutos tppm
                                               where tppm.TabPreco = tpp.TabPreco
                                                 and tppm.Produto = @Codigo)
                 ), 0) as Minimo
from TabPrecos tp";
						command.CommandText = sql;
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
						using (SqlDataReader dr = command.ExecuteReader())
						{
							if (dr != null && dr.HasRows)
							{
								while (dr.Read())
								{
									TabelaPreco tabelaPreco = new TabelaPreco();
									tabelaPreco.Id = dr["Codigo"].ToString();
									tabelaPreco.Nome = dr["Nome"].ToString();
									tabelaPreco.Preco = decimal.Parse(dr["Preco"].ToString());
									tabelaPreco.PrecoMinimo = decimal.Parse(dr["Minimo"].ToString());
									// PrecoNovo and PrecoMinimoNovo start as copies of the values
									// just read.
									tabelaPreco.PrecoNovo = decimal.Parse(dr["Preco"].ToString());
									tabelaPreco.PrecoMinimoNovo = decimal.Parse(dr["Minimo"].ToString());
									tabelasPreco.Add(tabelaPreco);
								}
							}
						}
					}
				}

				return tabelasPreco;
			}
			catch (Exception erro)
			{
				throw new Exception("ProdutoDAL - Falha na leitura de tabelas de preços. \n" + erro.Message);
			}
		}

		
		/// <summary>
		/// Runs the query text exactly as given, with no parameters. Its result must contain every
		/// column read below under exactly those names; a missing column makes the indexer throw,
		/// which is wrapped. If there are no rows, the list comes back empty.
		/// </summary>
		public static IList<Produto> LerColecao(string query)
		{
			try
			{
				IList<Produto> colecao = new List<Produto>();
				using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					conexao.Open();
					using (SqlCommand command = conexao.CreateCommand())
					{
						command.Connection = conexao;						
						command.CommandText = query;
						using (SqlDataReader dr = command.ExecuteReader())
						{
							if (dr == null)
								return colecao;

							while (dr.Read())
							{
								Produto produto = new Produto();
								produto.Codigo = dr["Codigo"].ToString();
								produto.Nome = dr["Nome"].ToString();
								produto.Saldo = decimal.Parse(dr["Saldo"].ToString());
								produto.Disponivel = decimal.Parse(dr["Disponivel"].ToString());
								produto.Unidade = dr["Unidade"].ToString();
								produto.PrecoVenda1 = decimal.Parse(dr["PrecoVenda1"].ToString());
								produto.CodMarca = dr["CodMarca"].ToString();
								produto.NomeExtra = dr["NomeExtra"].ToString();
								produto.FornecedorNome = dr["FornecedorNome"].ToString();
								produto.GTIN = dr["GTIN"].ToString();
								produto.StatusNome = dr["StatusNome"].ToString();
								// Categoria is filled in place, so the Produto constructor must
								// have created it.
								produto.Categoria.Id = dr["CategoriaCodigo"].ToString();
								produto.Categoria.Nome = dr["CategoriaNome"].ToString();
								produto.Texto = dr["Texto"].ToString();	
								colecao.Add(produto);
							}
						}
					}
				}
				return colecao;
			}
			catch (Exception erro)
			{
				throw new Exception("ProdutoDAL - Falha leitura de coleção.\n" + erro.Message + "\n");
			}
		}

		/// <summary>
		/// Returns distinct principal product codes. Joining ProdutosCodigos and ProdutosFiliais
		/// gives one row for each alternate code and branch row, so DISTINCT is needed to collapse
		/// them. The base text ends inside the WHERE clause, so any condition added after it
		/// continues that clause. Unlike the methods above, exceptions propagate unwrapped.
		/// </summary>
		public static List<string> ListarCodigos(ParametrosPesquisaProduto parametrosConsulta)
		{
			string query = @"SELECT DISTINCT
    Produtos.Codigo 
FROM 
    ProdutosCodigos, Produtos, ProdutosCategorias, ProdutosMarcas, ProdutosFiliais 
WHERE 
    Produtos.Codigo = ProdutosCodigos.CodigoPrincipal 
    and ProdutosCategorias.Codigo = Produtos.Categoria 
    and ProdutosMarcas.Codigo = Produtos.Marca 
    and ProdutosFiliais.Produto = ProdutosCodigos.Codigo ";
			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand command = conexao.CreateCommand())
				{
					command.Connection = conexao;
					command.CommandText = query;
					command.Parameters.Clear();
					// A blank or missing Ordenacao is replaced with "Produtos.Codigo" on the
					// caller's own object, so the default stays set after the call.
					parametrosConsulta.Ordenacao = (Util.StringVaziaNulaEmBranco(parametrosConsulta.Ordenacao)) ? "Produtos.Codigo" : parametrosConsulta.Ordenacao;
					FiltraQuery(command, parametrosConsulta, false);
					// The connection is opened only after FiltraQuery has shaped the command.
					conexao.Open();
					using (SqlDataReader dr = command.ExecuteReader())
					{
						if (dr == null)
							return new List<string>();

						List<string>colecao = new List<string>();
						while (dr.Read())
						{
							colecao.Add(Util.ConverteParaString(dr["Codigo"]));
						}

						return colecao;
					}
				}
			}
		}

		/// <summary>
		/// Same join and filtering as ListarCodigos, but returns code and name pairs. DISTINCT
		/// applies to the pair, and the default ordering here is "Produtos.Nome".
		/// </summary>
		public static List<CodigoNomeModelo> ListarCodigoNome(ParametrosPesquisaProduto parametrosConsulta)
		{
			string query = @" SELECT DISTINCT
     Produtos.Codigo, 
     Produtos.Nome 
 FROM 
       ProdutosCodigos, Produtos, ProdutosCategorias, ProdutosMarcas, ProdutosFiliais 
 WHERE 
     Produtos.Codigo = ProdutosCodigos.CodigoPrincipal 
     and ProdutosCategorias.Codigo = Produtos.Categoria 
     and ProdutosMarcas.Codigo = Produtos.Marca 
     and ProdutosFiliais.Produto = ProdutosCodigos.Codigo ";

			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand command = conexao.CreateCommand())
				{
					command.Connection = conexao;
					command.CommandText = query;
					command.Parameters.Clear();
					// As in ListarCodigos, the default is written back into the caller's
					// parametrosConsulta.
					parametrosConsulta.Ordenacao = (Util.StringVaziaNulaEmBranco(parametrosConsulta.Ordenacao)) ? "Produtos.Nome" : parametrosConsulta.Ordenacao;					
					FiltraQuery(command, parametrosConsulta, false);
					conexao.Open();
					using (SqlDataReader dr = command.ExecuteReader())
					{
						if (dr == null)
							return new List<CodigoNomeModelo>();

						List<CodigoNomeModelo> colecao = new();
						while (dr.Read())
						{
							// Both columns are read through Util.ConverteParaString rather than
							// ToString.
							colecao.Add(new CodigoNomeModelo(Util.ConverteParaString(dr["Codigo"]), Util.ConverteParaString(dr["Nome"])));
						}

						return colecao;
					}
				}
			}
		}
	}
}
