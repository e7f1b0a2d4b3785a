/*
 * Wraps a list of Wave orders that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Modelo.Canais.Wave.Pedido
{
    public class WavePedidoLista
    {
        public List<WavePedido> Pedidos { get; set; } = new List<WavePedido>();

        public WavePedidoLista() { }
    }
}
