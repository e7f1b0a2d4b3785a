/*
 * A price table entry. WaveProduto keeps a list of these, which its Converte leaves empty.
 */
namespace Modelo.Canais.Wave.Produto
{
    public class WaveProdutoTabelaPreco
    {
        public int CdTabela { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorDe { get; set; }

        public WaveProdutoTabelaPreco()
        {
        }
    }
}
