/*
 * Holds one subcategory's code, name and order. WaveProdutoCategoria fills these with Ordem 0.
 */
namespace Modelo.Canais.Wave.Produto
{
    public class WaveProdutoSubCategoria
    {
        public int CdSubCategoria { get; set; }
        public string NmSubCategoria { get; set; }
        public int Ordem { get; set; }

        public WaveProdutoSubCategoria()
        {
        }
    }
}
