/*
 * Models a price table and the row shapes built from it. TabelaPreco owns product rows and client
 * links, and TabelaPrecoImpressao.Converter flattens a table into one printable row per product.
 * TabelaPrecoAPI and TabelaPrecoProdutoImpressao are plain carriers with no logic. Prices are
 * decimal throughout, kept in private backing fields behind plain get/set properties.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Modelo.Cadastro
{
    public class TabelaPreco
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        /// <summary>
        /// Both validity bounds start at today's date at midnight (DateTime.Now.Date), so a new
        /// table starts with equal start and end.
        /// </summary>
        public DateTime ValidadeInicio { get; set; } = DateTime.Now.Date;
        public DateTime ValidadeFim { get; set; } = DateTime.Now.Date;
        private decimal preco = 0;
        private decimal precoNovo = 0;
        private decimal precoMinimo = 0;
        private decimal precoMinimoNovo = 0;
        public bool Existe { get; set; } = false;
        /// <summary>
        /// These are public fields rather than properties, created empty so Add works right away;
        /// Converter reads Produtos by index.
        /// </summary>
        public IList<TabelaPrecoProduto> Produtos = new List<TabelaPrecoProduto>();
        public IList<TabelaPrecoClifor> Clientes = new List<TabelaPrecoClifor>();
        /// <summary>
        /// A static array shared by all instances. Each entry pairs a three-letter price code with
        /// its display label: four sale prices, then cost and average cost.
        /// </summary>
        public static Tupla[] Precos = {   new Tupla("PV1","Preço 1"),
                                            new Tupla("PV2","Preço 2"),
                                            new Tupla("PV3","Preço 3"),
                                            new Tupla("PV4","Preço 4"),
                                            new Tupla("CST","Custo"),
                                            new Tupla("CMD","Custo Médio")};
        public TabelaPreco()
        {

        }
        /// <summary>
        /// Sets only Id; Nome stays empty and both validity dates keep their today defaults.
        /// </summary>
        public TabelaPreco(string codigo)
        {
            this.Id = codigo;
        }

        public decimal Preco { get => preco; set => preco = value; }
        public decimal PrecoNovo { get => precoNovo; set => precoNovo = value; }
        public decimal PrecoMinimo { get => precoMinimo; set => precoMinimo = value; }
        public decimal PrecoMinimoNovo { get => precoMinimoNovo; set => precoMinimoNovo = value; }
    }


    /// <summary>
    /// Links one client to a table through IdTabelaPreco; all strings start empty and Existe starts
    /// false.
    /// </summary>
    public class TabelaPrecoClifor
    {
        public string IdClifor { get; set; } = "";
        public string NomeClifor { get; set; } = "";
        public string IdTabelaPreco { get; set; } = "";
        public bool Existe { get; set; } = false;
        public TabelaPrecoClifor()
        {

        }
    }

    /// <summary>
    /// These properties have no initializers, so the strings start null and Existe starts false.
    /// </summary>
    public class TabelaPrecoProduto
    {
        private decimal preco;
        private decimal precoMinimo;
        private decimal precoOnerado;
        public string Marca { get; set; }
        public string IdProduto { get; set; }
        public string NomeProduto { get; set; }
        public string Status { get; set; }
        public string Categoria { get; set; }
        public string CategoriaNome { get; set; }
        public decimal Preco { get => preco; set => preco = value; }
        public decimal PrecoMinimo { get => precoMinimo; set => precoMinimo = value; }
        public decimal PrecoOnerado { get => precoOnerado; set => precoOnerado = value; }
        public string IdTabelaPreco { get; set; }
        public string TabelaPrecoNome { get; set; }
        public DateTime ValidadeInicio { get; set; }
        public string IdUsuario { get; set; }
        public string Edicao { get; set; }
        public bool Existe { get; set; }
    }

    public class TabelaPrecoAPI
    {
        private decimal produtoPreco;

        public string TabelaCodigo { get; set; }
        public string TabelaNome { get; set; }
        public string ProdutoCodigo { get; set; }
        public decimal ProdutoPreco { get => produtoPreco; set => produtoPreco = value; }
        public DateTime ValidadeInicio { get; set; }
    }

    public class TabelaPrecoImpressao
    {
        private decimal produtoPreco;

        public string TabelaCodigo { get; set; }
        public string TabelaNome { get; set; }
        public DateTime TabelaValidadeInicio { get; set; }
        public DateTime TabelaValidadeFim { get; set; }
        public string ProdutoCodigo { get; set; }
        public string ProdutoNome { get; set; }
        public decimal ProdutoPreco { get => produtoPreco; set => produtoPreco = value; }
        public string ProdutoCategoriaCodigo { get; set; }
        public string ProdutoCategoriaNome { get; set; }
        public DateTime ProdutoValidadeInicio { get; set; }

        /// <summary>
        /// Walks Produtos in order and builds one row per product, copying the table's Id, Nome and
        /// ValidadeInicio into each. An empty Produtos gives an empty list. A null table throws
        /// NullReferenceException when Produtos is read. TabelaValidadeFim and
        /// ProdutoValidadeInicio are not copied, so they keep default(DateTime). For example, a
        /// table with two products yields two rows with the same TabelaCodigo, each with its own
        /// product's Preco.
        /// </summary>
        public static List<TabelaPrecoImpressao> Converter(TabelaPreco tabelaConverter)
        {
            List<TabelaPrecoImpressao> lstRetorno = new List<TabelaPrecoImpressao>();
            for (int i = 0; i < tabelaConverter.Produtos.Count; i++)
            {
                TabelaPrecoProduto itemAtual = tabelaConverter.Produtos[i];
                lstRetorno.Add(new TabelaPrecoImpressao
                {
                    TabelaCodigo = tabelaConverter.Id,
                    TabelaNome = tabelaConverter.Nome,
                    TabelaValidadeInicio = tabelaConverter.ValidadeInicio,
                    ProdutoCodigo = itemAtual.IdProduto,
                    ProdutoNome = itemAtual.NomeProduto,
                    ProdutoCategoriaCodigo = itemAtual.Categoria,
                    ProdutoCategoriaNome = itemAtual.CategoriaNome,
                    ProdutoPreco = itemAtual.Preco
                });
            }
            return lstRetorno;
        }
    }

    public class TabelaPrecoProdutoImpressao
    {
        private decimal preco;

        public string Codigo { get; set; }
        public string Nome { get; set; }
        public decimal Preco { get => preco; set => preco = value; }
        public string Categoria { get; set; }
        public DateTime ValidadeInicio { get; set; }
        public DateTime ValidadeFim { get; set; }
    }
}
