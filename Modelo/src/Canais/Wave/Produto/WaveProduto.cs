/*
 * Builds the Wave product payload from a CanalProduto. Converte copies names, prices and sizes,
 * scales the weight, and takes a thumbnail and photos from Produto.Imagens. It also places one
 * category built by WaveProdutoCategoria.Converte. Marca and Frete get fixed values, and
 * TabelasPreco is left empty.
 */
using System.Collections.Generic;
using System.Linq;
using Modelo._Util;

namespace Modelo.Canais.Wave.Produto
{
    public class WaveProduto
    {
        public int CdProduto { get; set; } = 0;
        public string CdProdutoCustom { get; set; } = string.Empty;
        public string NomeProd { get; set; } = string.Empty;
        public string NomeProdSecundario { get; set; } = string.Empty;
        public bool Ativo { get; set; } = true;
        public decimal PrecoAtual { get; set; } = 0;
        public decimal PrecoAntigo { get; set; } = 0;
        public int Peso { get; set; } = 0;
        public int Altura { get; set; } = 0;
        public int Comprimento { get; set; } = 0;
        public int Largura { get; set; } = 0;
        public string Descricao { get; set; } = string.Empty;
        public string DescricaoB { get; set; } = string.Empty;
        public string DescricaoC { get; set; } = string.Empty;
        public int Marca { get; set; } = 0;
        public string Miniatura { get; set; } = string.Empty;
        public int Frete { get; set; } = 0;
        /// <summary>
        /// Unlike Categoria and TabelasPreco, Fotos starts as null, so a product built only by the
        /// constructor has no photo list.
        /// </summary>
        public List<WaveProdutoFoto> Fotos { get; set; } = null;
        public List<WaveProdutoCategoria> Categoria { get; set; } = new List<WaveProdutoCategoria>();
        public List<WaveProdutoTabelaPreco> TabelasPreco { get; set; } = new List<WaveProdutoTabelaPreco>();

        public WaveProduto()
        {
        }

        public static WaveProduto Converte(
            Comercial.CanalProduto produtoCanal
        ){            
            WaveProduto waveProduto = new WaveProduto();
            // IdNoCanal is a string on the channel side and is turned into an int with
            // Util.ConverteParaInteiro.
            waveProduto.CdProduto = Util.ConverteParaInteiro(produtoCanal.IdNoCanal);
            waveProduto.CdProdutoCustom = produtoCanal.IdProduto;
            waveProduto.NomeProd = produtoCanal.Nome;
            waveProduto.NomeProdSecundario = produtoCanal.Nome;
            // Only the exact, case-sensitive status "A" marks the product as active.
            waveProduto.Ativo = produtoCanal.Status == "A";
            waveProduto.PrecoAtual = produtoCanal.PrecoDireto;
            waveProduto.PrecoAntigo = produtoCanal.PrecoReferencia;
            // PesoBruto is multiplied by 1000 before the integer conversion, so 1.25 becomes 1250.
            waveProduto.Peso = Util.ConverteParaInteiro(produtoCanal.PesoBruto * 1000);
            waveProduto.Altura = Util.ConverteParaInteiro(produtoCanal.Altura);
            waveProduto.Largura = Util.ConverteParaInteiro(produtoCanal.Largura);
            // Wave's length field is filled from the channel's depth.
            waveProduto.Comprimento = Util.ConverteParaInteiro(produtoCanal.Profundidade);
            waveProduto.Descricao = produtoCanal.Descricao;
            // The value is fixed and does not depend on produtoCanal. The same holds for Frete
            // below.
            waveProduto.Marca = 4;
            // Takes the Conteudo of the first image flagged FlagPrincipal, or "" when there is
            // none or its Imagem or Conteudo is null. Produto.Imagens itself must not be null.
            waveProduto.Miniatura = produtoCanal.Produto.Imagens.FirstOrDefault(x=>x.FlagPrincipal)?.Imagem?.Conteudo ?? "";
            waveProduto.Frete = 3;
            // Every image becomes a photo in its original order, including the one used as
            // Miniatura.
            waveProduto.Fotos = produtoCanal.Produto.Imagens
                .Select(x=> WaveProdutoFoto.Converte(x)).ToList();
            // Categoria always holds exactly one entry, built by splitting produtoCanal.Categoria.
            waveProduto.Categoria = new List<WaveProdutoCategoria>
            {
                WaveProdutoCategoria.Converte (produtoCanal.Categoria)
            };

            return waveProduto;
        }
    }
}
