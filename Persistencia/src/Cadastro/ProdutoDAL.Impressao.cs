/*
 * Reads products from SQL Server for three uses: a point-of-sale (PDV) feed, a product print list
 * and a label print list. ListarPdv builds its SQL either as a full load or as an incremental read
 * driven by the Logg change log. It then maps each row into a ProdutoPdv, choosing the sale price
 * by the stored PrecoPdv rule. ListarImpressao and ListarEtiquetaImpressao share one query shape
 * whose columns and joins depend on whether a Filial is given; they hand the command to
 * FiltraQuery before opening the connection, and the label version adds a quantity. Each call
 * opens and disposes its own connection, and the methods share only static RegraNegocio values
 * (the connection string and PrecoPdv).
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia.Base;
using Persistencia.Configuracao;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : PersistenciaBase<Produto>
    {
        /// <summary>
        /// Returns one ProdutoPdv per matching ProdutosCodigos row, or null only if the reader
        /// comes back null. idUltimoProc is a Logg.Numero mark, and each row carries the operation
        /// that caused it to be sent.
        /// </summary>
        public static List<ProdutoPdv>? ListarPdv(long idUltimoProc = 0)
        {
            // Refreshes the static RegraNegocio.PrecoPdv from the stored rule 'PrecoPdv'. The
            // value is copied only when Ler returns an empty string; on any other return the
            // static keeps what it held before, and every row below reads that static.
            var preco = new RegraNegocio
            {
                Codigo = "PrecoPdv"
            };
            if (RegraNegocioDAL.Ler(preco) == "")
            {
                RegraNegocio.PrecoPdv = preco.Valor;
            }

            // The column list is shared by both branches, and the FROM and WHERE parts are
            // appended below. Tax data comes from REGRASTRIBUTACOESPDV through a left join, so a
            // product with no matching rule gets 0 for the rates. It gets '' for the CSTs because
            // combining OrigemFiscal with a null CST yields null, which the coalesce then
            // replaces.
            var query = @"
                select 
                  ProdutosCodigos.Codigo,   
                  Produtos.Codigo as CodigoPrincipal,   
                  ProdutosCodigos.Nome,   
                  Produtos.Nome as NomePrincipal,   
                  ProdutosCodigos.Unidade,   
                  Produtos.Unidade as UnidadePrincipal,   
                  Produtos.Saldo,   
                  Produtos.PrecoVenda1,   
                  Produtos.PrecoVenda2,   
                  Produtos.PrecoVenda3,   
                  Produtos.PrecoVenda4,   
                  Produtos.Categoria,   
                  coalesce(Produtos.CodTributacao, '') as CodTributacao,   
                  coalesce(Produtos.CodTributacaoPDV, '') as CodTributacaoPDV,   
                  Produtos.NCM,   
                  Produtos.OrigemFiscal,   
                  Produtos.Estocavel,   
                  Produtos.Grade,   
                  Produtos.Guelta,   
                  Produtos.Status,   
                  Produtos.Pesavel,   
                  Produtos.Fracao,   
                  Produtos.GTIN,   
                  Produtos.Tipo,   
                  Produtos.DiasValidade,   
                  Produtos.GrupoPrecos,   
                  Produtos.QuantPorEmbalagem,   
                  Produtos.Cest,   
                  Produtos.FiliaisRestritasLista,                
                  ProdutosCodigos.Tipo as TipoCodigo,   
                  ProdutosCodigos.PrecoBase,
                  ProdutosCodigos.Proporcao,    
                  ProdutosCodigos.Grade as CodGrade,    
                  ProdutosCodigos.VaiParaCupom,    
                  ProdutosCodigos.GTIN as GtinAlternativo,    
                  NCM.AliquotaImpostoFederal,
                  NCM.AliquotaImpostoEstadual,
                  NCM.AliquotaImpostoMunicipal,
                  NCM.AliquotaImpostoData,
                  Coalesce(REGRASTRIBUTACOESPDV.AliquotaIcms,0) as AliquotaIcms,
                  Coalesce(REGRASTRIBUTACOESPDV.ReducaoICMS,0) as PercRedBaseIcms,
                  Coalesce(Produtos.OrigemFiscal + REGRASTRIBUTACOESPDV.CstIcms,'') as CstIcms,
                  Coalesce(REGRASTRIBUTACOESPDV.AliquotaPis,0) as AliquotaPis,
                  Coalesce(Produtos.OrigemFiscal + REGRASTRIBUTACOESPDV.CstPis,'') as CstPis,
                  Coalesce(REGRASTRIBUTACOESPDV.AliquotaCofins,0) as AliquotaCofins,
                  Coalesce(Produtos.OrigemFiscal + REGRASTRIBUTACOESPDV.CstCofins,'') as CstCofins";

            // Zero means a full load. Any other value returns only products logged after that
            // number. Both branches add the column Operacao after CstCofins: the literal
            // 'INCL' here, or the logged operation below; a deleted product ('EXCL') is sent with
            // Status 'I'. Then comes CodigoLog, the main product
            // code, which the incremental branch takes from the log so a deletion still carries
            // it. That keeps the row shape the same for either branch.
            if (idUltimoProc == 0)
            {
                query += @" ,'INCL' as Operacao, Produtos.Codigo as CodigoLog ";
                // These are inner joins, so a product without a ProdutosCodigos row or without a
                // matching NCM row is not sent, and a product comes back once per code it has.
                query += "from Produtos inner join ProdutosCodigos on Produtos.Codigo = ProdutosCodigos.CodigoPrincipal ";
                query += " inner join NCM on NCM.Codigo = Produtos.NCM ";
                query += " left join REGRASTRIBUTACOESPDV on Produtos.CodTributacaoPDV = REGRASTRIBUTACOESPDV.CodTributacaoLista ";
                // The full load keeps only Status 'A', codes flagged VaiParaCupom 'S' and Natureza
                // 'M'. The incremental branch has no Status filter, so a product changed after the
                // mark is sent with whatever Status it holds.
                query += " where Produtos.Status = 'A' ";
                query += " and ProdutosCodigos.VaiParaCupom = 'S' ";
                query += " and Produtos.Natureza = 'M' ";
            }
            else
            {
                query += @",lg.Operacao, Lg.Codigo as CodigoLog FROM ";
                query += "  (SELECT Numero, Tabela, Codigo, Operacao, ";
                // ROW_NUMBER numbers each product's log entries from the newest down, so rn = 1 is
                // its latest operation. Example: with idUltimoProc 55 and entries 57 ALTE and 60
                // EXCL for one product, entry 60 gets rn 1 and entry 57 gets rn 2; entries at or
                // below 55 are not read at all.
                query += "   ROW_NUMBER() OVER(PARTITION BY Tabela, Codigo ORDER BY Numero DESC) as rn ";
                query += "   FROM Logg ";
                query += "   WHERE Tabela = 'Produto' ";
                // Only these three operations are read, compared after lowering and trimming, so
                // 'INCL', 'incl ' and 'Incl' all count.
                query += "   and lower(trim(Operacao)) in ('incl', 'alte', 'excl') ";
                query += "   and Numero > " + idUltimoProc.ToString();
                // The LEFT JOIN keeps log rows whose product no longer exists. Those rows come
                // back with null product columns, which is why Codigo falls back to CodigoLog when
                // the row is read.
                query += "  ) AS Lg LEFT JOIN ";
                query += "  (Produtos inner join ProdutosCodigos on Produtos.Codigo = ProdutosCodigos.CodigoPrincipal ";
                query += "   inner join NCM on NCM.Codigo = Produtos.NCM ";
                query += "   left join REGRASTRIBUTACOESPDV on Produtos.CodTributacaoPDV = REGRASTRIBUTACOESPDV.CodTributacaoLista ";
                // Because rn = 1 sits in the ON clause, older entries still appear but without
                // product data. The WHERE below then drops them, since their VaiParaCupom is null
                // and the EXCL test also requires rn = 1. In the example above, only entry 60
                // survives.
                query += "  ) ON Lg.Codigo = Produtos.Codigo AND rn = 1";
                // A row is kept when its product is still a cupom code of Natureza 'M', or when
                // its latest operation is an exclusion, even if the product row is gone.
                query += " where (ProdutosCodigos.VaiParaCupom = 'S' ";
                query += " and Produtos.Natureza = 'M') ";
                query += " or (Lg.Operacao = 'EXCL' and Lg.rn = 1) ";
            }

            var produtos = new List<ProdutoPdv>();

            // A new connection is made per call and disposed, together with its command and
            // reader, when the using blocks end. The CommandTimeout of 60 seconds applies to the
            // execution of this query.
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = cn.CreateCommand())
                {
                    sqlCmd.Connection = cn;
                    sqlCmd.CommandText = query;
                    sqlCmd.Parameters.Clear();
                    sqlCmd.CommandTimeout = 60;
                    cn.Open();

                    using (SqlDataReader datareader = sqlCmd.ExecuteReader())
                    {
                        if (datareader != null)
                        {
                            while (datareader.Read())
                            {
                                var produto = new ProdutoPdv();
                                // For a deleted product the join finds nothing and Codigo is
                                // DBNull, so the logged code is used instead. CodigoPrincipal
                                // always comes from CodigoLog, which in the full load is
                                // Produtos.Codigo and so matches the main product either way.
                                produto.Codigo = Util.ConverteParaString(datareader["Codigo"] is DBNull ? datareader["CodigoLog"] : datareader["Codigo"]);
                                produto.CodigoPrincipal = Util.ConverteParaString(datareader["CodigoLog"]);
                                produto.Nome = Util.ConverteParaString(datareader["Nome"]);
                                produto.NomePrincipal = Util.ConverteParaString(datareader["NomePrincipal"]);
                                produto.Unidade = Util.ConverteParaString(datareader["Unidade"]);
                                produto.UnidadePrincipal = Util.ConverteParaString(datareader["UnidadePrincipal"]);
                                produto.Saldo = Util.ConverteParaDecimal(datareader["Saldo"]);

                                // PrecoPdv is compared after upper-casing and trimming: PV1 to PV4
                                // select the matching PrecoVenda column, so ' pv2 ' reads
                                // PrecoVenda2, and REGRA sends 0. Any other value falls through to
                                // the price-table lookup.
                                if (RegraNegocio.PrecoPdv.ToUpper().Trim() == "PV1")
                                    produto.PrecoVenda = Util.ConverteParaDecimal(datareader["PrecoVenda1"]);
                                else if (RegraNegocio.PrecoPdv.ToUpper().Trim() == "PV2")
                                    produto.PrecoVenda = Util.ConverteParaDecimal(datareader["PrecoVenda2"]);
                                else if (RegraNegocio.PrecoPdv.ToUpper().Trim() == "PV3")
                                    produto.PrecoVenda = Util.ConverteParaDecimal(datareader["PrecoVenda3"]);
                                else if (RegraNegocio.PrecoPdv.ToUpper().Trim() == "PV4")
                                    produto.PrecoVenda = Util.ConverteParaDecimal(datareader["PrecoVenda4"]);
                                else if (RegraNegocio.PrecoPdv.ToUpper().Trim() == "REGRA")
                                    produto.PrecoVenda = 0;
                                else
                                {
                                    // TabelaPrecoDAL.Ler is called once per row while this reader
                                    // is still open, using the PrecoPdv value as the table code,
                                    // the row's Codigo and the current time; its Preco is used as
                                    // returned.
                                    var tabelapreco = TabelaPrecoDAL.Ler(RegraNegocio.PrecoPdv, produto.Codigo, DateTime.Now);
                                    produto.PrecoVenda = tabelapreco.Preco;
                                }

                                produto.Categoria = Util.ConverteParaString(datareader["Categoria"]);
                                produto.CodTributacao = Util.ConverteParaString(datareader["CodTributacao"]);
                                produto.CodTributacaoPDV = Util.ConverteParaString(datareader["CodTributacaoPDV"]);
                                produto.GrupoPreco = Util.ConverteParaString(datareader["GrupoPrecos"]);
                                produto.NCM = Util.ConverteParaString(datareader["NCM"]);
                                produto.OrigemFiscal = Util.ConverteParaString(datareader["OrigemFiscal"]);
                                produto.Grade = Util.ConverteParaString(datareader["Grade"]);
                                produto.Guelta = Util.ConverteParaString(datareader["Guelta"]);
                                // A row whose operation is EXCL is sent with Status 'I' regardless
                                // of the product row. Any other operation, including the full
                                // load's literal 'INCL', keeps the product's own Status.
                                produto.Status = Util.ConverteParaString(datareader["Operacao"]).ToUpper() == "EXCL" ? "I" : Util.ConverteParaString(datareader["Status"]);
                                produto.Pesavel = Util.ConverteParaString(datareader["Pesavel"]);
                                produto.Multiplo = Util.ConverteParaDecimal(datareader["Fracao"]);
                                produto.GTIN = Util.ConverteParaString(datareader["GTIN"]);
                                produto.Tipo = Util.ConverteParaString(datareader["Tipo"]);
                                produto.DiasValidade = Util.ConverteParaInteiro(datareader["DiasValidade"]);
                                produto.QPorEmbalagem = Util.ConverteParaDecimal(datareader["QuantPorEmbalagem"]);
                                produto.CodCest = Util.ConverteParaString(datareader["Cest"]);
                                produto.FiliaisRestritasLista = Util.ConverteParaString(datareader["FiliaisRestritasLista"]);
                                produto.TipoCodigo = Util.ConverteParaString(datareader["TipoCodigo"]);
                                produto.ProporcaoPreco = Util.ConverteParaDecimal(datareader["Proporcao"]);
                                produto.CodGrade = Util.ConverteParaString(datareader["CodGrade"]);
                                produto.VaiParaCupom = Util.ConverteParaString(datareader["VaiParaCupom"]);
                                produto.GtinAlternativo = Util.ConverteParaString(datareader["GtinAlternativo"]);
                                produto.AliquotaImpostoFederal = Util.ConverteParaDecimal(datareader["AliquotaImpostoFederal"]);
                                produto.AliquotaImpostoEstadual = Util.ConverteParaDecimal(datareader["AliquotaImpostoEstadual"]);
                                produto.AliquotaImpostoMunicipal = Util.ConverteParaDecimal(datareader["AliquotaImpostoMunicipal"]);
                                produto.AliquotaImpostoData = Util.ConverteParaData(datareader["AliquotaImpostoData"]);
                                produto.AliquotaIcms = Util.ConverteParaDecimal(datareader["AliquotaIcms"]);
                                produto.CstIcms = Util.ConverteParaString(datareader["CstIcms"]);
                                produto.PercRedBaseIcms = Util.ConverteParaDecimal(datareader["PercRedBaseIcms"]);
                                produto.AliquotaPis = Util.ConverteParaDecimal(datareader["AliquotaPis"]);
                                produto.CstPis = Util.ConverteParaString(datareader["CstPis"]);
                                produto.AliquotaCofins = Util.ConverteParaDecimal(datareader["AliquotaCofins"]);
                                produto.CstCofins = Util.ConverteParaString(datareader["CstCofins"]);

                                produtos.Add(produto);
                            }
                        }
                        else
                            return null;
                    }
                }
            }

            return produtos;
        }

        /// <summary>
        /// Returns print-list rows, one per ProdutosCodigos row that passes the joins and
        /// FiltraQuery, or null only if the reader is null. When Filial is not blank, the branch's
        /// saldo and code are added both to the SELECT and to the row mapping.
        /// </summary>
        public static List<ProdutoImpressao>? ListarImpressao(ParametrosPesquisaProduto parametrosConsulta)
        {
            // Inner joins to categories and brands leave out any product whose Categoria or Marca
            // has no matching row. With Filial, the inner join to ProdutosFiliais matches on
            // product code, so a product with no branch row drops out. The image subquery takes
            // the row with the highest FlagPrincipal, or '' when there is none. The WHERE ends in
            // 1 = 1, so the text as built filters nothing.
            string query = @$"SELECT
    ProdutosCodigos.Codigo,
    ProdutosCodigos.Nome,
    Produtos.NomeExtra,
    ProdutosCodigos.Unidade,
    Produtos.Marca,
    ProdutosMarcas.Nome as MarcaNome,
    Produtos.Categoria,
    ProdutosCategorias.Nome as CategoriaNome,
    Produtos.Status,
    Produtos.Saldo,
    {(!Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial) ? " ProdutosFiliais.Saldo as SaldoFilial, ProdutosFiliais.Filial, " : "")}
    ProdutosCodigos.Gtin, 
    Produtos.PesoBruto,
    Produtos.NCM,
    Produtos.PrecoVenda1,
    Produtos.PrecoVenda2,
    Produtos.PrecoVenda3,
    Produtos.PrecoVenda4,
    coalesce((select top 1 Imagem from ProdutosImagens where ProdutosCodigos.Codigo = ProdutosImagens.Produto order by ProdutosImagens.FlagPrincipal DESC), '') as Imagem
FROM ProdutosCodigos
    inner join Produtos on  Produtos.Codigo = ProdutosCodigos.CodigoPrincipal
    inner join ProdutosCategorias on ProdutosCategorias.Codigo = Produtos.Categoria
    inner join ProdutosMarcas on ProdutosMarcas.Codigo = Produtos.Marca
     {(!Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial) ? " inner join ProdutosFiliais on ProdutosFiliais.Produto = ProdutosCodigos.Codigo " : "")}
WHERE
    1 = 1";

            var listaRetorno = new List<ProdutoImpressao>();

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = cn.CreateCommand())
                {
                    sqlCmd.Connection = cn;
                    sqlCmd.CommandText = query;
                    sqlCmd.Parameters.Clear();
                    // Ordenacao defaults to Produtos.Nome when blank. It is set on
                    // parametrosConsulta before FiltraQuery, so that call sees the default.
                    // FiltraQuery is the only step between setting CommandText and executing it.
                    parametrosConsulta.Ordenacao = Util.StringVaziaNulaEmBranco(parametrosConsulta.Ordenacao) ? "Produtos.Nome" : parametrosConsulta.Ordenacao;
                    FiltraQuery(sqlCmd, parametrosConsulta, true);
                    cn.Open();

                    using (SqlDataReader datareader = sqlCmd.ExecuteReader())
                    {
                        if (datareader != null)
                        {
                            while (datareader.Read())
                            {
                                var produto = new ProdutoImpressao();

                                produto.Codigo = Util.ConverteParaString(datareader["Codigo"]);
                                produto.Nome = Util.ConverteParaString(datareader["Nome"]);
                                produto.NomeExtra = Util.ConverteParaString(datareader["NomeExtra"]);
                                produto.Unidade = Util.ConverteParaString(datareader["Unidade"]);
                                produto.MarcaCodigo = Util.ConverteParaString(datareader["Marca"]);
                                produto.MarcaNome = Util.ConverteParaString(datareader["MarcaNome"]);
                                produto.CategoriaCodigo = Util.ConverteParaString(datareader["Categoria"]);
                                produto.CategoriaNome = Util.ConverteParaString(datareader["CategoriaNome"]);
                                produto.Status = Util.ConverteParaString(datareader["Status"]);
                                produto.Saldo = Util.ConverteParaDecimal(datareader["Saldo"]);
                                // This uses the same test as the SELECT. Reading SaldoFilial when
                                // it was not selected would throw, since SqlDataReader's name
                                // indexer rejects unknown columns.
                                if (!Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial))
                                {
                                    produto.SaldoFilial = Util.ConverteParaDecimal(datareader["SaldoFilial"]);
                                    produto.FilialCodigo = Util.ConverteParaString(datareader["Filial"]);
                                }
                                produto.GTIN = Util.ConverteParaString(datareader["Gtin"]);
                                produto.NCM = Util.ConverteParaString(datareader["NCM"]);
                                produto.PesoBruto = Util.ConverteParaDecimal(datareader["PesoBruto"]);
                                produto.PrecoVenda1 = Util.ConverteParaDecimal(datareader["PrecoVenda1"]);
                                produto.PrecoVenda2 = Util.ConverteParaDecimal(datareader["PrecoVenda2"]);
                                produto.PrecoVenda3 = Util.ConverteParaDecimal(datareader["PrecoVenda3"]);
                                produto.PrecoVenda4 = Util.ConverteParaDecimal(datareader["PrecoVenda4"]);
                                // TabelaPrecoCadastroProdutoVerificar is used as a column name
                                // only when it exactly equals one of the four PrecoVenda columns,
                                // which keeps the reader's indexer from receiving an unknown name.
                                // For example, 'PrecoVenda3' reads PrecoVenda3, while
                                // 'precovenda3' or a blank value gives -1.
                                produto.PrecoVendaExibir = parametrosConsulta.TabelaPrecoCadastroProdutoVerificar == "PrecoVenda1" ||
                                                           parametrosConsulta.TabelaPrecoCadastroProdutoVerificar == "PrecoVenda2" ||
                                                           parametrosConsulta.TabelaPrecoCadastroProdutoVerificar == "PrecoVenda3" ||
                                                           parametrosConsulta.TabelaPrecoCadastroProdutoVerificar == "PrecoVenda4" ?
                                                           Util.ConverteParaDecimal(datareader[parametrosConsulta.TabelaPrecoCadastroProdutoVerificar]) : -1;
                                produto.Imagem = Util.ConverteParaString(datareader["Imagem"]);
                                listaRetorno.Add(produto);
                            }
                        }
                        else
                            return null;
                    }
                }
            }

            return listaRetorno;
        }

        /// <summary>
        /// Builds the same query and mapping as ListarImpressao, plus a Quantidade per row for
        /// labels. SeqNota.Valores must not be null, because its Count is read directly while the
        /// text is built.
        /// </summary>
        public static List<ProdutoEtiquetaImpressao>? ListarEtiquetaImpressao(ParametrosPesquisaProduto parametrosConsulta)
        {
            // When SeqNota has values, an inner join to MVItens on product code supplies
            // Quantidade, using 1 when it is null. A product with no MVItens row then drops out,
            // and one with several rows appears once per row. Without values, Quantidade is the
            // literal string '1'. The Filial handling and the image subquery work as in
            // ListarImpressao.
            string query = @$"SELECT
    ProdutosCodigos.Codigo,
    ProdutosCodigos.Nome,
    Produtos.NomeExtra,
    ProdutosCodigos.Unidade,
    Produtos.Marca,
    ProdutosMarcas.Nome as MarcaNome,
    Produtos.Categoria,
    ProdutosCategorias.Nome as CategoriaNome,
    Produtos.Status,
    Produtos.Saldo,
    {(!Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial) ? " ProdutosFiliais.Saldo as SaldoFilial, ProdutosFiliais.Filial, " : "")}
    ProdutosCodigos.Gtin, 
    Produtos.PesoBruto,
    Produtos.NCM,
    Produtos.PrecoVenda1,
    Produtos.PrecoVenda2,
    Produtos.PrecoVenda3,
    Produtos.PrecoVenda4,
    coalesce((select top 1 Imagem from ProdutosImagens where ProdutosCodigos.Codigo = ProdutosImagens.Produto order by ProdutosImagens.FlagPrincipal DESC), '') as Imagem,
    {(parametrosConsulta.SeqNota.Valores.Count > 0 ? "coalesce(MVItens.Quantidade, 1) Quantidade" : "'1' as Quantidade")}                        
FROM ProdutosCodigos
    inner join Produtos on  Produtos.Codigo = ProdutosCodigos.CodigoPrincipal
    inner join ProdutosCategorias on ProdutosCategorias.Codigo = Produtos.Categoria
    inner join ProdutosMarcas on ProdutosMarcas.Codigo = Produtos.Marca
    {(parametrosConsulta.SeqNota.Valores.Count > 0 ? "inner join MVItens on MVItens.Produto = ProdutosCodigos.Codigo" : "")}
     {(!Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial) ? " inner join ProdutosFiliais on ProdutosFiliais.Produto = ProdutosCodigos.Codigo " : "")}
WHERE
    1 = 1";

            var listaRetorno = new List<ProdutoEtiquetaImpressao>();

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = cn.CreateCommand())
                {
                    sqlCmd.Connection = cn;
                    sqlCmd.CommandText = query;
                    sqlCmd.Parameters.Clear();
                    // This uses the same default ordering and the same FiltraQuery call as
                    // ListarImpressao, both applied before the connection opens.
                    parametrosConsulta.Ordenacao = Util.StringVaziaNulaEmBranco(parametrosConsulta.Ordenacao) ? "Produtos.Nome" : parametrosConsulta.Ordenacao;
                    FiltraQuery(sqlCmd, parametrosConsulta, true);
                    cn.Open();

                    using (SqlDataReader datareader = sqlCmd.ExecuteReader())
                    {
                        if (datareader != null)
                        {
                            while (datareader.Read())
                            {
                                var produto = new ProdutoEtiquetaImpressao();

                                produto.Codigo = Util.ConverteParaString(datareader["Codigo"]);
                                produto.Nome = Util.ConverteParaString(datareader["Nome"]);
                                produto.NomeExtra = Util.ConverteParaString(datareader["NomeExtra"]);
                                produto.Unidade = Util.ConverteParaString(datareader["Unidade"]);
                                produto.MarcaCodigo = Util.ConverteParaString(datareader["Marca"]);
                                produto.MarcaNome = Util.ConverteParaString(datareader["MarcaNome"]);
                                produto.CategoriaCodigo = Util.ConverteParaString(datareader["Categoria"]);
                                produto.CategoriaNome = Util.ConverteParaString(datareader["CategoriaNome"]);
                                produto.Status = Util.ConverteParaString(datareader["Status"]);
                                produto.Saldo = Util.ConverteParaDecimal(datareader["Saldo"]);
                                // This uses the same Filial test as the SELECT, so SaldoFilial and
                                // Filial are read only when they were selected.
                                if (!Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial))
                                {
                                    produto.SaldoFilial = Util.ConverteParaDecimal(datareader["SaldoFilial"]);
                                    produto.FilialCodigo = Util.ConverteParaString(datareader["Filial"]);
                                }
                                produto.GTIN = Util.ConverteParaString(datareader["Gtin"]);
                                produto.NCM = Util.ConverteParaString(datareader["NCM"]);
                                produto.PesoBruto = Util.ConverteParaDecimal(datareader["PesoBruto"]);
                                produto.PrecoVenda1 = Util.ConverteParaDecimal(datareader["PrecoVenda1"]);
                                produto.PrecoVenda2 = Util.ConverteParaDecimal(datareader["PrecoVenda2"]);
                                produto.PrecoVenda3 = Util.ConverteParaDecimal(datareader["PrecoVenda3"]);
                                produto.PrecoVenda4 = Util.ConverteParaDecimal(datareader["PrecoVenda4"]);
                                // This is the same whitelist as in ListarImpressao: only an exact
                                // PrecoVenda1 to PrecoVenda4 name is read, and anything else gives
                                // -1.
                                produto.PrecoVendaExibir = parametrosConsulta.TabelaPrecoCadastroProdutoVerificar == "PrecoVenda1" ||
                                                           parametrosConsulta.TabelaPrecoCadastroProdutoVerificar == "PrecoVenda2" ||
                                                           parametrosConsulta.TabelaPrecoCadastroProdutoVerificar == "PrecoVenda3" ||
                                                           parametrosConsulta.TabelaPrecoCadastroProdutoVerificar == "PrecoVenda4" ?
                                                           Util.ConverteParaDecimal(datareader[parametrosConsulta.TabelaPrecoCadastroProdutoVerificar]) : -1;
                                produto.Imagem = Util.ConverteParaString(datareader["Imagem"]);
                                // Quantidade goes through ConverteParaDecimal first, so both the
                                // string '1' and a numeric MVItens.Quantidade take the same path
                                // before ConverteParaInteiro.
                                produto.Quantidade = Util.ConverteParaInteiro(Util.ConverteParaDecimal(datareader["Quantidade"]));
                                listaRetorno.Add(produto);
                            }
                        }
                        else
                            return null;
                    }
                }
            }

            return listaRetorno;
        }
    }
}
