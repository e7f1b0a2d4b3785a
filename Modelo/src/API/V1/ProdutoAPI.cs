/*
 * Converts products between the cadastro model and the V1 API shape, in both directions. The
 * explicit cast copies and trims the descriptive fields but leaves Preco at 0. Converter then
 * picks the price from the requested table, scales it by the secondary proportion, hides cost
 * unless asked to show it, and can mark price-less products inactive. The reverse Converter
 * rebuilds a cadastro Produto with a single secondary record and writes the one API price into all
 * four sale price tables.
 */
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.API.V1
{
    public class ProdutoAPI
    {
        public string Codigo { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public string NomeExtra { get; set; } = string.Empty;
        public string Unidade { get; set; } = string.Empty;
        public string Origem { get; set; } = string.Empty;
        public decimal Preco { get; set; } = decimal.Zero;
        public decimal Custo { get; set; } = decimal.Zero;
        public string MarcaCodigo { get; set; } = string.Empty;
        public string CategoriaCodigo { get; set; } = string.Empty;
        public string CategoriaNome { get; set; } = string.Empty;
        public string NCMCodigo { get; set; } = string.Empty;
        public string NCMNome { get; set; } = string.Empty;
        public string StatusCodigo { get; set; } = string.Empty;
        public string StatusNome { get; set; } = string.Empty;
        public string Texto { get; set; } = string.Empty;
        public decimal Multiplo { set; get; } = decimal.One;
        public string GTIN { set; get; } = string.Empty;
        public string CestCodigo { get; set; } = string.Empty;
        public int DiasValidade { set; get; } = 0;
        public decimal QuantidadeEmbalagem { set; get; } = decimal.One;
        public List<ProdutoImagemAPI> Imagens { set; get; } = new List<ProdutoImagemAPI>();
        public string GradeCodigo { set; get; } = string.Empty;
        public decimal Altura { get; set; } = decimal.Zero;
        public decimal Largura { get; set; } = decimal.Zero;
        public decimal Profundidade { get; set; } = decimal.Zero;
        public decimal Peso { get; set; } = decimal.Zero;
        public decimal Volume { get; set; } = decimal.Zero;
        public decimal PesoBruto { get; set; } = decimal.Zero;
        public decimal Estoque { set; get; } = 0;
        /// <summary>
        /// Tipo defaults to PAC. A null Tipo makes TipoDescricao an empty string, because ToString
        /// on an empty nullable returns one.
        /// </summary>
        public EnumTipoProduto? Tipo { set; get; } = EnumTipoProduto.PAC;
        public string TipoDescricao { get => Tipo.ToString(); }

        public ProdutoAPI() { }

        /// <summary>
        /// Only an exact zero price triggers this, so negative prices pass through unchanged. The
        /// product is modified in place: its status becomes I/INATIVO, and a note naming the table
        /// is prepended to Texto, separated by a line break.
        /// </summary>
        public static ProdutoAPI ConsiteInativaProdutoSemPreco(ProdutoAPI produto, EnumTabelaPrecoProdutoAPIV1 tabela)
        {
            if (produto.Preco == 0)
            {
                produto.StatusCodigo = "I";
                produto.StatusNome = "INATIVO";
                produto.Texto = $"Produto inativado na exportação por não ter preço válido na tabela de preços {tabela}.{Environment.NewLine}{produto.Texto}";
            }

            return produto;
        }

        /// <summary>
        /// A table not covered by the switch leaves preco at 0, which inactivates the product when
        /// inativaSemPreco is true. The chosen price is multiplied by v.Secundario.Proporcao, so
        /// Secundario must be set; for example, a PV1 price of 2.50 with proportion 12 gives Preco
        /// 30.00. Custo comes from the cast and is replaced by zero unless exibeCusto is true.
        /// </summary>
        public static ProdutoAPI Converter(Modelo.Cadastro.Produto v, EnumTabelaPrecoProdutoAPIV1 tabela, bool inativaSemPreco = true, bool exibeCusto = false)
        {
            decimal preco = 0;
            switch (tabela)
            {
                case EnumTabelaPrecoProdutoAPIV1.PV1:
                    preco = v.PrecoVenda1;
                    break;
                case EnumTabelaPrecoProdutoAPIV1.PV2:
                    preco = v.PrecoVenda2;
                    break;
                case EnumTabelaPrecoProdutoAPIV1.PV3:
                    preco = v.PrecoVenda3;
                    break;
                case EnumTabelaPrecoProdutoAPIV1.PV4:
                    preco = v.PrecoVenda4;
                    break;
                case EnumTabelaPrecoProdutoAPIV1.PENT:
                    preco = v.UltPrecoEntrada;
                    break;
                case EnumTabelaPrecoProdutoAPIV1.CST:
                    preco = v.Custo;
                    break;
                case EnumTabelaPrecoProdutoAPIV1.CMD:
                    preco = v.CustoMedio;
                    break;
            }

            ProdutoAPI produtoAPI = (ProdutoAPI)v;
            produtoAPI.Preco = preco * v.Secundario.Proporcao;
            produtoAPI.Custo = exibeCusto ? produtoAPI.Custo : decimal.Zero;
            return inativaSemPreco ? ConsiteInativaProdutoSemPreco(produtoAPI, tabela) : produtoAPI;
        }

        /// <summary>
        /// Builds a new cadastro Produto. The nested Categoria and NCM initializers assign into
        /// instances the Produto already holds instead of creating new ones, so the Produto must
        /// create those instances itself. An empty or null GradeCodigo becomes "N".
        /// </summary>
        public static Modelo.Cadastro.Produto Converter(ProdutoAPI produtoAPI)
        {
            Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto
            {
                Codigo = produtoAPI.Codigo,
                Nome = produtoAPI.Nome,
                NomeExtra = produtoAPI.NomeExtra,
                Unidade = produtoAPI.Unidade,
                CodMarca = produtoAPI.MarcaCodigo,
                PrecoVenda1 = produtoAPI.Preco,
                PrecoVenda2 = produtoAPI.Preco,
                PrecoVenda3 = produtoAPI.Preco,
                PrecoVenda4 = produtoAPI.Preco,
                Custo = produtoAPI.Custo,
                Categoria = { Id = produtoAPI.CategoriaCodigo, Nome = produtoAPI.CategoriaNome },
                NCM = { Codigo = produtoAPI.NCMCodigo, Nome = produtoAPI.NCMNome },
                Status = produtoAPI.StatusCodigo,
                StatusNome = produtoAPI.StatusNome,
                Texto = produtoAPI.Texto,
                Multiplo = produtoAPI.Multiplo,
                GTIN = produtoAPI.GTIN,
                CodCest = produtoAPI.CestCodigo,
                DiasValidade = produtoAPI.DiasValidade,
                QPorEmbalagem = produtoAPI.QuantidadeEmbalagem,
                Grade = string.IsNullOrEmpty(produtoAPI.GradeCodigo) ? "N" : produtoAPI.GradeCodigo
            };

            // The secondary record is created with fixed arguments plus the API height, width and
            // depth. It becomes both Secundario and the only entry in Secundarios.
            ProdutoSecundario produtoSecundario = ProdutoSecundario.Converte(produto, "PV1", "PRC", produtoAPI.Altura, produtoAPI.Largura, produtoAPI.Profundidade, 1, 1, "S", "S", "S", "F | V");
            produto.Secundario = produtoSecundario;
            produto.Secundarios = new() { produtoSecundario };
            produto.Peso = produtoAPI.Peso;
            produto.PesoBruto = produtoAPI.PesoBruto;
            // A zero or negative Volume is stored as 1. Tipo is written as the enum name, or as an
            // empty string when it is null.
            produto.Volume = produtoAPI.Volume <= 0 ? 1 : produtoAPI.Volume;
            produto.Saldo = produtoAPI.Estoque;
            produto.Tipo = produtoAPI.Tipo.ToString();
            return produto;
        }

        /// <summary>
        /// Every string is trimmed, and a null string becomes empty. Categoria, NCM, Secundario and
        /// Imagens are dereferenced without checks, so all of them must be non-null. Preco is 0
        /// here, and only Converter fills it. GTIN and GradeCodigo come from the secondary record,
        /// and each image goes through the ProdutoImagemAPI explicit cast.
        /// </summary>
        public static explicit operator ProdutoAPI(Modelo.Cadastro.Produto v)
        {
            return new ProdutoAPI
            {
                Codigo = v.Codigo?.Trim() ?? "",
                Nome = v.Nome?.Trim() ?? "",
                NomeExtra = v.NomeExtra?.Trim() ?? "",
                Unidade = v.Unidade?.Trim() ?? "",
                MarcaCodigo = v.CodMarca?.Trim() ?? "",
                Preco = 0,
                Custo = v.Custo,
                CategoriaCodigo = v.Categoria.Id?.Trim() ?? "",
                CategoriaNome = v.Categoria.Nome?.Trim() ?? "",
                NCMCodigo = v.NCM.Codigo?.Trim() ?? "",
                NCMNome = v.NCM.Nome?.Trim() ?? "",
                StatusCodigo = v.Status?.Trim() ?? "",
                StatusNome = v.StatusNome?.Trim() ?? "",
                Texto = v.Texto?.Trim() ?? "",
                Multiplo = v.Multiplo,
                GTIN = v.Secundario.GTIN?.Trim() ?? "",
                CestCodigo = v.CodCest?.Trim() ?? "",
                DiasValidade = v.DiasValidade,
                QuantidadeEmbalagem = v.QPorEmbalagem,
                Imagens = v.Imagens.Select(x => (ProdutoImagemAPI)x).ToList(),
                GradeCodigo = v.Secundario.CodGrade?.Trim() ?? "",
                Altura = v.Secundario.Altura,
                Largura = v.Secundario.Largura,
                Profundidade = v.Secundario.Profundidade,
                Peso = v.Peso,
                PesoBruto = v.PesoBruto,
                Volume = v.Volume,
                Estoque = v.Saldo,
                Tipo = Util.ConverteStringParaEnum<EnumTipoProduto>(v.Tipo)
            };
        }
    }
}
