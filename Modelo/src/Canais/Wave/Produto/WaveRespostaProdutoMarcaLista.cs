/*
 * A response body that holds a Cadastro list of WaveProdutoMarca records and is empty by default.
 */
using System.Collections.Generic;

namespace Modelo.Canais.Wave.Produto
{
    public class WaveRespostaProdutoMarcaLista
    {
        public List<WaveProdutoMarca> Cadastro { get; set; } = new List<WaveProdutoMarca>();

        public WaveRespostaProdutoMarcaLista()
        {
        }
    }
}
