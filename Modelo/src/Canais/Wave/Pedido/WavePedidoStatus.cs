/*
 * Pairs a Wave order number with its numeric status code.
 */
namespace Modelo.Canais.Wave.Pedido
{
    public class WavePedidoStatus
    {
        public int CdPedido { get; set; } = 0;

        public int StatusPed { get; set; } = 0;

        public WavePedidoStatus() { }
    }
}
