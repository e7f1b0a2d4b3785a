/*
 * A response body that lists product codes as CdProdutoCustom strings and starts as an empty list.
 */
using System.Collections.Generic;

namespace Modelo.Canais.Wave.Produto
{
    public class WaveRespostaProdutoCodigosLista
    {
        public List<string> CdProdutoCustom { get; set; } = new List<string>();

        public WaveRespostaProdutoCodigosLista() { }

    }
}
