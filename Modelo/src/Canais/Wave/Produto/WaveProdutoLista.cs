/*
 * Wraps a converted product in the list container. After Converte, Produto holds exactly one
 * WaveProduto.
 */
using System.Collections.Generic;

namespace Modelo.Canais.Wave.Produto
{
    public class WaveProdutoLista
    {
        public List<WaveProduto> Produto { get; set; } = new List<WaveProduto>();

        public WaveProdutoLista()
        {
        }

        public static WaveProdutoLista Converte(Comercial.CanalProduto produto)
        {
            WaveProdutoLista waveProduto = new WaveProdutoLista();
            WaveProduto wave = WaveProduto.Converte(produto);

            waveProduto.Produto.Add(wave);

            return waveProduto;
        }
    }
}
