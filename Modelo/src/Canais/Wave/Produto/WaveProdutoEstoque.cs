/*
 * Builds the Wave stock payload. Each product code becomes a WaveProdutoEstoqueLista that holds a
 * single WaveProdutoEstoque. In that entry, Sku is the same code and Estoque is the available
 * balance converted to int. Both Converte overloads go through the two-argument constructor.
 */
using Modelo.Comercial;
using Modelo._Util;
using System.Collections.Generic;

namespace Modelo.Canais.Wave.Produto
{
    public class WaveProdutoEstoque
    {
        /// <summary>
        /// The shown code never sets the grade codes, so they keep their default of 0.
        /// </summary>
        public int CdGrade1 { get; set; }
        public int CdGrade2 { get; set; }
        public int Estoque { get; set; }
        public string Sku { get; set; }

        public WaveProdutoEstoque(){}

        public WaveProdutoEstoque(string codigoProduto, int estoque)
        {
            Sku = codigoProduto;
            Estoque = estoque;
        }
    }

    public class WaveProdutoEstoqueLista
    {
        public string CdProdutoCustom { get; set; }
        public List<WaveProdutoEstoque> Estoque { get; set; }

        public WaveProdutoEstoqueLista(){}

        /// <summary>
        /// Only this constructor fills Estoque. The decimal balance goes through
        /// Util.ConverteParaInteiro, and CdProdutoCustom and Sku both receive codigoProduto.
        /// </summary>
        public WaveProdutoEstoqueLista(string codigoProduto, decimal estoque)
        {
            CdProdutoCustom = codigoProduto;

            Estoque = new List<WaveProdutoEstoque>();

            WaveProdutoEstoque estoqueProduto = new WaveProdutoEstoque(
                codigoProduto,
                Util.ConverteParaInteiro(estoque)
            );

            Estoque.Add(estoqueProduto);
        }

        public static WaveProdutoEstoqueLista Converte(CanalProduto produtoCanal)
        {
            WaveProdutoEstoqueLista waveEstoque = new WaveProdutoEstoqueLista(
                produtoCanal.IdProduto, 
                produtoCanal.SaldoDisponivel
            );

            return waveEstoque;
        }

        /// <summary>
        /// Gives one entry per input product in the same order, and an empty input gives an empty
        /// list. The list itself must not be null.
        /// </summary>
        public static List<WaveProdutoEstoqueLista> Converte(List<CanalProduto> listaProdutoCanal)
        {
            List<WaveProdutoEstoqueLista> lista = new List<WaveProdutoEstoqueLista>();

            foreach (var item in listaProdutoCanal)
            {
                WaveProdutoEstoqueLista waveEstoque = new WaveProdutoEstoqueLista(
                    item.IdProduto, 
                    item.SaldoDisponivel
                );

                lista.Add(waveEstoque);
            }


            return lista;
        }

    }
}
