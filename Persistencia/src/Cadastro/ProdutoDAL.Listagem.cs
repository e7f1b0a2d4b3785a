/*
 * Reads products from SQL Server into model objects in two shapes: a full listing with one entry
 * per ProdutosCodigos row joined to its main product, category, brand and supplier, and a summary
 * listing tied to one branch and carrying an image. Both methods build a base SQL text and hand
 * the command to FiltraQuery, along with the search parameters and a flag saying whether
 * ProdutosFiliais is in the FROM clause. Only then do they open the connection and copy each
 * reader row field by field through the Util conversion helpers. The connection string comes from
 * RegraNegocio.Conexao. Neither method keeps state between calls.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia.Base;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : PersistenciaBase<Produto>
    {
        #region Metodos

        /// <summary>
        /// Builds one Produto per row of ProdutosCodigos, so a product with a principal code and,
        /// say, a barcode comes back as two entries that share CodigoPrincipal. The joins are
        /// written as a comma list with WHERE equalities, which makes them inner joins. A product
        /// whose category, brand or supplier code has no matching row is therefore left out
        /// entirely. The branch is optional here, unlike in ListarResumidos.
        /// </summary>
        public static List<Produto> Listar(ParametrosPesquisaProduto parametrosConsulta)
        {
            // One flag drives three parts of the SQL text: the SaldoFilial column, the FROM list
            // and the last join condition. For example, Filial "" or "  " gives false, so
            // SaldoFilial is the literal 0 and ProdutosFiliais is not joined at all.
            bool consultarFilial = !Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial);

            // The CASE columns turn stored codes into display text, and any unmatched value falls
            // to the else branch. A Natureza other than 'M' shows as 'Serviço', a Status other
            // than 'A' as 'Inativo', and an unknown Tipo as 'Revenda'. TipoCodigo falls back to
            // 'GRD' when the code row has a non-empty Grade, otherwise to 'EMB'. A PrecoBase
            // outside the seven listed codes is reported as 'PV1'. Minimo sums QMinima over every
            // ProdutosFiliais row of the product, whether or not a branch was requested. With the
            // branch join, each branch row of the product matches the same code row.
            string sql = $@"select 
   ProdutosCodigos.Codigo,   
   Produtos.Codigo as CodigoPrincipal,   
   ProdutosCodigos.Nome,   
   Produtos.Nome as NomePrincipal,   
   Produtos.NomeExtra,   
   ProdutosCodigos.Unidade,   
   Produtos.Unidade as UnidadePrincipal,   
   Produtos.Custo,   
   Produtos.UltPrecoEntrada,   
   Produtos.CustoVenda,   
   Produtos.XCustoVenda,   
   Produtos.CustoMedio,   
   {(consultarFilial ? "Produtosfiliais.saldo" : "0")} as SaldoFilial,
   Produtos.Saldo,   
   Produtos.SaldoTransito,   
   Produtos.Fornecedor,   
   Clifor.Nome as FornecedorNome,   
   Produtos.Marca,   
   ProdutosMarcas.Nome as MarcaNome,   
   Produtos.PrazoEntrega,   
   Produtos.Peso,   
   Produtos.Volume,   
   Produtos.PrecoVenda1,   
   Produtos.PrecoVenda2,   
   Produtos.PrecoVenda3,   
   Produtos.PrecoVenda4,   
   Produtos.Categoria,   
   ProdutosCategorias.Nome as CategoriaNome,   
   coalesce(Produtos.CodTributacao, '') as CodTributacao,   
   coalesce(Produtos.CodTributacaoPDV, '') as CodTributacaoPDV,   
   Produtos.NCM,   
   Produtos.OrigemFiscal,   
   Produtos.Natureza,   
   case  
     when Produtos.Natureza = 'M' then 'Material'  
   else  'Serviço'   
   end as NaturezaNome,   
   Produtos.Estocavel,   
   Produtos.Grade,   
   Produtos.Serie,   
   Produtos.Lote,   
   Produtos.Pecas,   
   Produtos.WMS,   
   Produtos.Guelta,   
   Produtos.CurvaABC,   
   Produtos.Status,   
   case  
     when Produtos.Status = 'A' then 'Ativo'  
   else  'Inativo'   
   end as StatusNome,   
   Produtos.Texto,   
   Produtos.XComissao,   
   Produtos.DataUltVenda,   
   Produtos.DataUltCompra,   
   Produtos.Pesavel,   
   Produtos.Fracao,   
   Produtos.DataUltPreco,   
   Produtos.PesoBruto,   
   Produtos.GTIN,   
   Produtos.ExtIPI,   
   Produtos.Tipo,   
   case  
     when Produtos.Tipo = 'REV' then 'Revenda'   
     when Produtos.Tipo = 'MAP' then 'Matéria Prima'   
     when Produtos.Tipo = 'PSA' then 'Semi Acabado'   
     when Produtos.Tipo = 'CON' then 'Consumo'   
     when Produtos.Tipo = 'SER' then 'Serviço'   
     when Produtos.Tipo = 'EMB' then 'Embalagem'   
     when Produtos.Tipo = 'IMO' then 'Imobilizado'   
     when Produtos.Tipo = 'OUT' then 'Outros'   
   else  'Revenda'   
   end as TipoNome,   
   coalesce(Produtos.CodServico, '') as CodServico,   
   Produtos.DiasValidade,   
   Produtos.MVA,   
   Produtos.GrupoPrecos,   
   Produtos.QuantPorEmbalagem,   
   Produtos.NatRecPISCofins,   
   Produtos.CustoMedioImp,   
   Produtos.Cest,   
   Produtos.CSTPisCofinsEntrada,   
   Produtos.CSTPisCofinsSaida,   
   Produtos.OrgaoFiscalizador,   
   Produtos.IsencaoST,   
   Produtos.FiliaisRestritasLista,

   case   
     when ProdutosCodigos.Tipo = 'PRC' then 'PRC'   
     when ProdutosCodigos.Tipo = 'BAR' then 'BAR'   
     when ProdutosCodigos.Tipo = 'GRD' then 'GRD'   
     when ProdutosCodigos.Tipo = 'EMB' then 'EMB'   
     when ProdutosCodigos.Grade <> '' then 'GRD'   
   else 'EMB'   
   end as TipoCodigo,   
   case   
     when ProdutosCodigos.Tipo = 'PRC' then 'Principal'   
     when ProdutosCodigos.Tipo = 'BAR' then 'Barras'   
     when ProdutosCodigos.Tipo = 'GRD' then 'Grade'   
     when ProdutosCodigos.Tipo = 'EMB' then 'Outra Embalagem'   
     when ProdutosCodigos.Grade <> '' then 'Grade'   
   else 'Outra Embalagem'   
   end as TipoCodigoNome,   
   ProdutosCodigos.TipoProporcao,    
   case   
     when ProdutosCodigos.TipoProporcao = 'F' then 'Fixa'   
     when ProdutosCodigos.TipoProporcao = 'V' then 'Variável'   
   else 'Fixa'   
   end as TipoProporcaoNome,   
   ProdutosCodigos.Proporcao,    
   case   
     when ProdutosCodigos.PrecoBase not in ('PV1', 'PV2', 'PV3', 'PV4', 'PENT', 'CST', 'CMD') then 'PV1'   
   else ProdutosCodigos.PrecoBase   
   end as PrecoBase,   
   case 
     when ProdutosCodigos.PrecoBase = 'PV1'  then 'Preço de Venda 1'   
     when ProdutosCodigos.PrecoBase = 'PV2'  then 'Preço de Venda 2'   
     when ProdutosCodigos.PrecoBase = 'PV3'  then 'Preço de Venda 3'   
     when ProdutosCodigos.PrecoBase = 'PV4'  then 'Preço de Venda 4'   
     when ProdutosCodigos.PrecoBase = 'PENT' then 'Preço de Entrada'   
     when ProdutosCodigos.PrecoBase = 'CST'  then 'Custo'   
     when ProdutosCodigos.PrecoBase = 'CMD'  then 'Custo Médio'   
   else 'Preço Venda 1'   
   end as PrecoBaseNome,   
   ProdutosCodigos.ProporcaoPrecoBase,    
   ProdutosCodigos.Grade as CodGrade,    
   ProdutosCodigos.VaiParaCupom,    
   ProdutosCodigos.VaiParaMobile,    
   ProdutosCodigos.GTIN as GTINSecundario,    
   ProdutosCodigos.VaiParaECommerce,    
   ProdutosCodigos.Altura,    
   ProdutosCodigos.Largura,    
   ProdutosCodigos.Profundidade,    
   coalesce((select sum(ProdutosFiliais.QMinima) from ProdutosFiliais where ProdutosFiliais.Produto = Produtos.Codigo), 0) as Minimo,   
   coalesce((select top 1 ProdutosFiliais.Markup from ProdutosFiliais where ProdutosFiliais.Produto = Produtos.Codigo), 0) as Markup  
from {(consultarFilial ? "ProdutosCodigos, Produtos, ProdutosCategorias, ProdutosMarcas, Clifor, ProdutosFiliais" : "ProdutosCodigos, Produtos, ProdutosCategorias, ProdutosMarcas, Clifor")}
where   
   Produtos.Codigo = ProdutosCodigos.CodigoPrincipal   
   and ProdutosCategorias.Codigo = Produtos.Categoria   
   and ProdutosMarcas.Codigo = Produtos.Marca   
   and Clifor.Codigo = Produtos.Fornecedor
    {(consultarFilial ? "and ProdutosFiliais.Produto = ProdutosCodigos.CodigoPrincipal" : "")}";

            // Filled inside the reader loop in query order; it is the return value unless the
            // reader branch below returns null.
            List<Produto> produtos = new List<Produto>();

            // The using blocks close the reader, command and connection on both the normal path
            // and the early null return.
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.Connection = connection;

                    command.CommandText = sql;

                    // CommandTimeout is in seconds, so this query may run for up to 220 s instead
                    // of SqlCommand's default 30 s; ListarResumidos keeps the default.
                    command.CommandTimeout = 220;

                    command.Parameters.Clear();

                    // Must run after CommandText is set and before ExecuteReader, so whatever
                    // FiltraQuery does to the command reaches this query. The flag tells it
                    // whether ProdutosFiliais is part of the FROM clause.
                    FiltraQuery(command, parametrosConsulta, consultarFilial);

                    // The connection is opened only once the command is fully prepared, which
                    // keeps it open just for the read.
                    connection.Open();

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        // Callers may get null from this branch or a list that is possibly empty,
                        // so they must handle both.
                        if (dr != null)
                        {
                            while (dr.Read())
                            {
                                var produto = new Produto();

                                produto.Codigo = Util.ConverteParaString(dr["Codigo"]);
                                produto.CodigoPrincipal = Util.ConverteParaString(dr["CodigoPrincipal"]);
                                produto.Nome = Util.ConverteParaString(dr["Nome"]);
                                produto.NomePrincipal = Util.ConverteParaString(dr["NomePrincipal"]);
                                produto.NomeExtra = Util.ConverteParaString(dr["NomeExtra"]);
                                produto.Unidade = Util.ConverteParaString(dr["Unidade"]);
                                produto.UnidadePrincipal = Util.ConverteParaString(dr["UnidadePrincipal"]);
                                produto.Custo = Util.ConverteParaDecimal(dr["Custo"]);
                                produto.UltPrecoEntrada = Util.ConverteParaDecimal(dr["UltPrecoEntrada"]);
                                produto.CustoVenda = Util.ConverteParaDecimal(dr["CustoVenda"]);
                                produto.XCustoVenda = Util.ConverteParaDecimal(dr["XCustoVenda"]);
                                produto.CustoMedio = Util.ConverteParaDecimal(dr["CustoMedio"]);
                                produto.Saldo = Util.ConverteParaDecimal(dr["Saldo"]);
                                produto.SaldoTransito = Util.ConverteParaDecimal(dr["SaldoTransito"]);
                                produto.CodFornecedor = Util.ConverteParaString(dr["Fornecedor"]);
                                produto.FornecedorNome = Util.ConverteParaString(dr["FornecedorNome"]);
                                produto.CodMarca = Util.ConverteParaString(dr["Marca"]);
                                produto.Peso = Util.ConverteParaDecimal(dr["Peso"]);
                                produto.Volume = Util.ConverteParaDecimal(dr["Volume"]);
                                produto.PrecoVenda1 = Util.ConverteParaDecimal(dr["PrecoVenda1"]);
                                produto.PrecoVenda2 = Util.ConverteParaDecimal(dr["PrecoVenda2"]);
                                produto.PrecoVenda3 = Util.ConverteParaDecimal(dr["PrecoVenda3"]);
                                produto.PrecoVenda4 = Util.ConverteParaDecimal(dr["PrecoVenda4"]);
                                // Categoria, GrupoPreco, NCM, Secundario and ProdutosFiliais are
                                // used without being created here. The code relies on a new
                                // Produto already holding these objects.
                                produto.Categoria.Id = Util.ConverteParaString(dr["Categoria"]);
                                produto.CodTributacao = Util.ConverteParaString(dr["CodTributacao"]);
                                produto.CodTributacaoPDV = Util.ConverteParaString(dr["CodTributacaoPDV"]);
                                produto.GrupoPreco.Id = Util.ConverteParaString(dr["GrupoPrecos"]);
                                produto.NCM.Codigo = Util.ConverteParaString(dr["NCM"]);
                                produto.OrigemFiscal = Util.ConverteParaString(dr["OrigemFiscal"]);
                                produto.Natureza = Util.ConverteParaString(dr["Natureza"]);
                                produto.NaturezaNome = Util.ConverteParaString(dr["NaturezaNome"]);

                                produto.Estocavel = Util.ConverteParaString(dr["Estocavel"]);
                                produto.Grade = Util.ConverteParaString(dr["Grade"]);
                                produto.Pecas = Util.ConverteParaString(dr["Pecas"]);
                                produto.Serie = Util.ConverteParaString(dr["Serie"]);
                                produto.Lote = Util.ConverteParaString(dr["Lote"]);
                                produto.WMS = Util.ConverteParaString(dr["WMS"]);
                                produto.Guelta = Util.ConverteParaString(dr["Guelta"]);
                                produto.CurvaABC = Util.ConverteParaString(dr["CurvaABC"]);
                                produto.Status = Util.ConverteParaString(dr["Status"]);
                                produto.StatusNome = Util.ConverteParaString(dr["StatusNome"]);
                                produto.Texto = Util.ConverteParaString(dr["Texto"]);
                                produto.XComissao = Util.ConverteParaDecimal(dr["XComissao"]);
                                produto.Pesavel = Util.ConverteParaString(dr["Pesavel"]);
                                // The database column Fracao is stored in the model property
                                // Multiplo.
                                produto.Multiplo = Util.ConverteParaDecimal(dr["Fracao"]);
                                produto.PesoBruto = Util.ConverteParaDecimal(dr["PesoBruto"]);
                                produto.GTIN = Util.ConverteParaString(dr["GTIN"]);
                                produto.ExtIPI = Util.ConverteParaString(dr["ExtIPI"]);
                                produto.Tipo = Util.ConverteParaString(dr["Tipo"]);
                                produto.CodServico = Util.ConverteParaString(dr["CodServico"]);
                                produto.DiasValidade = Util.ConverteParaInteiro(dr["DiasValidade"]);
                                produto.MVA = Util.ConverteParaDecimal(dr["MVA"]);
                                produto.QPorEmbalagem = Util.ConverteParaDecimal(dr["QuantPorEmbalagem"]);
                                produto.NatRecPISCOFINS = Util.ConverteParaString(dr["NatRecPisCofins"]);
                                produto.CustoMedioImp = Util.ConverteParaDecimal(dr["CustoMedioImp"]);
                                produto.CodCest = Util.ConverteParaString(dr["Cest"]);
                                produto.CodCSTPISCOFINSEntrada = Util.ConverteParaString(dr["CSTPisCofinsEntrada"]);
                                produto.CodCSTPISCOFINSSaida = Util.ConverteParaString(dr["CSTPisCofinsSaida"]);
                                produto.IsencaoST = Util.ConverteParaString(dr["IsencaoST"]);
                                produto.OrgaoFiscalizador = Util.ConverteParaString(dr["OrgaoFiscalizador"]);

                                // Minimo and Markup come from the correlated subqueries, and
                                // coalesce turns a product with no ProdutosFiliais rows into 0 for
                                // both.
                                produto.Minimo = Util.ConverteParaDecimal(dr["Minimo"]);
                                produto.Markup = Util.ConverteParaDecimal(dr["Markup"]);
                                produto.FiliaisRestritasLista = Util.ConverteParaString(dr["FiliaisRestritasLista"]);
                                // StringSplitOptions.None keeps empty pieces. For example,
                                // "01,,03" becomes ["01", "", "03"], and an empty column value
                                // becomes a one-element array holding "" rather than an empty
                                // array.
                                produto.FiliaisRestritas = produto.FiliaisRestritasLista.Split(',',StringSplitOptions.None);

                                // Secundario repeats the code-row values (Codigo, Nome, Unidade)
                                // already copied to the top level, plus the per-code columns
                                // computed by the CASE expressions.
                                produto.Secundario.CodigoSecundario = Util.ConverteParaString(dr["Codigo"]);
                                produto.Secundario.Nome = Util.ConverteParaString(dr["Nome"]);
                                produto.Secundario.Unidade = Util.ConverteParaString(dr["Unidade"]);
                                produto.Secundario.Tipo = Util.ConverteParaString(dr["TipoCodigo"]);
                                produto.Secundario.TipoNome = Util.ConverteParaString(dr["TipoCodigoNome"]);
                                produto.Secundario.TipoProporcao = Util.ConverteParaString(dr["TipoProporcao"]);
                                produto.Secundario.TipoProporcaoNome = Util.ConverteParaString(dr["TipoProporcaoNome"]);
                                produto.Secundario.Proporcao = Util.ConverteParaDecimal(dr["Proporcao"]);
                                produto.Secundario.PrecoBase = Util.ConverteParaString(dr["PrecoBase"]);
                                produto.Secundario.PrecoBaseNome = Util.ConverteParaString(dr["PrecoBaseNome"]);
                                produto.Secundario.ProporcaoPreco = Util.ConverteParaDecimal(dr["ProporcaoPrecoBase"]);
                                produto.Secundario.VaiParaCupom = Util.ConverteParaString(dr["VaiParaCupom"]);
                                produto.Secundario.VaiParaMobile = Util.ConverteParaString(dr["VaiParaMobile"]);
                                produto.Secundario.GTIN = Util.ConverteParaString(dr["GTINSecundario"]);
                                produto.Secundario.VaiParaECommerce = Util.ConverteParaString(dr["VaiParaECommerce"]);
                                produto.Secundario.Altura = Util.ConverteParaDecimal(dr["Altura"]);
                                produto.Secundario.Largura = Util.ConverteParaDecimal(dr["Largura"]);
                                produto.Secundario.Profundidade = Util.ConverteParaDecimal(dr["Profundidade"]);
                                produto.Secundario.CodGrade = Util.ConverteParaString(dr["CodGrade"]);

                                // Exactly one ProdutoFilial is added per row, even when no branch
                                // was requested. In that case CodFilial is the blank Filial value
                                // and Saldo is 0 from the SQL literal.
                                produto.ProdutosFiliais.Add(new ProdutoFilial { CodFilial = parametrosConsulta.Filial, Saldo = Util.ConverteParaDecimal(dr["SaldoFilial"]) });

                                produtos.Add(produto);
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }

            return produtos;
        }

        /// <summary>
        /// Returns a lighter ProdutoResumido per code row that has a ProdutosFiliais entry. Here
        /// the branch table is joined on ProdutosCodigos.Codigo, unlike Listar, which joins on
        /// CodigoPrincipal. Clifor is not joined, so the supplier does not restrict the rows. The
        /// branch is mandatory, and the image is the one with the highest FlagPrincipal, or '' when
        /// the code has none.
        /// </summary>
        public static List<ProdutoResumido> ListarResumidos(ParametrosPesquisaProduto parametrosConsulta)
        {
            // Fails before any database work when Filial is null, empty or whitespace. The
            // exception is a plain Exception, so callers cannot catch it by a specific type.
            if (Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial)) throw new Exception("O código da filial deve ser definido no parametrosConsulta.");

            // ProdutosFiliais is always in the FROM list here, so SaldoFilial is a real column
            // instead of the 0 literal used by Listar.
            string sql = @"SELECT
    ProdutosCodigos.Codigo,
    ProdutosCodigos.Nome,
    Produtos.NomeExtra,
    ProdutosCodigos.Unidade,
    Produtos.Marca,
    Produtos.Categoria,
    Produtos.Status,
    Produtos.Saldo,
    ProdutosFiliais.Filial,
    ProdutosFiliais.Saldo as SaldoFilial,
    coalesce((select top 1 Imagem from ProdutosImagens where ProdutosCodigos.Codigo = ProdutosImagens.Produto order by ProdutosImagens.FlagPrincipal DESC), '') as Imagem
FROM
    ProdutosCodigos, Produtos, ProdutosCategorias, ProdutosMarcas, ProdutosFiliais
WHERE
    Produtos.Codigo = ProdutosCodigos.CodigoPrincipal
    and ProdutosCategorias.Codigo = Produtos.Categoria
    and ProdutosMarcas.Codigo = Produtos.Marca
    and ProdutosFiliais.Produto = ProdutosCodigos.Codigo ";

            List<ProdutoResumido> produtos = new List<ProdutoResumido>();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.Connection = connection;

                    command.CommandText = sql;

                    command.Parameters.Clear();

                    // Writes the default back into the caller's parameters object, so after the
                    // call Ordenacao reads "Produtos.Nome" if it was blank. It is set before
                    // FiltraQuery so that FiltraQuery receives the filled value.
                    parametrosConsulta.Ordenacao = Util.StringVaziaNulaEmBranco(parametrosConsulta.Ordenacao) ? "Produtos.Nome" : parametrosConsulta.Ordenacao;

                    // The flag is always true because the branch table is always joined in this
                    // query.
                    FiltraQuery(command, parametrosConsulta, true);

                    connection.Open();

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        // As in Listar, callers must be ready for null as well as an empty list.
                        if (dr != null)
                        {
                            while (dr.Read())
                            {
                                var produtoResumido = new ProdutoResumido();

                                produtoResumido.Codigo = Util.ConverteParaString(dr["Codigo"]);
                                produtoResumido.Nome = Util.ConverteParaString(dr["Nome"]);
                                produtoResumido.NomeExtra = Util.ConverteParaString(dr["NomeExtra"]);
                                produtoResumido.Unidade = Util.ConverteParaString(dr["Unidade"]);
                                produtoResumido.MarcaCodigo = Util.ConverteParaString(dr["Marca"]);
                                produtoResumido.CategoriaCodigo = Util.ConverteParaString(dr["Categoria"]);
                                produtoResumido.Status = Util.ConverteParaString(dr["Status"]);
                                produtoResumido.Saldo = Util.ConverteParaDecimal(dr["Saldo"]);
                                produtoResumido.SaldoFilial = Util.ConverteParaDecimal(dr["SaldoFilial"]);
                                // Imagem is '' when the product code has no ProdutosImagens row,
                                // because of the coalesce in the subquery.
                                produtoResumido.Imagem = Util.ConverteParaString(dr["Imagem"]);

                                produtos.Add(produtoResumido);                            
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }

            return produtos;
        }

        #endregion
    }
}
