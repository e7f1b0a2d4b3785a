/*
 * Holds the delivery data of a Wave order, which WavePedido.Converte reads for freight, carrier
 * code, delivery days and address. ToString builds the note text and shows "Gratis" when
 * ValorFrete is zero.
 */
using Modelo.Canais.Wave.Cadastro;

namespace Modelo.Canais.Wave.Pedido
{
    public class WavePedidoEntrega
    {
        public decimal ValorFrete { get; set; } = 0;

        public string TipoEnvio { get; set; } = string.Empty;

        public int DiasEntrega { get; set; } = 0;

        public WaveEndereco Endereco { get; set; } = new WaveEndereco();

        public WavePedidoEntrega() { }

        public override string ToString()
        {
            return $"FRETE: {TipoEnvio} {(ValorFrete == 0 ? "Gratis" : $"R$ {ValorFrete}")} - PRAZO: {DiasEntrega} dias - {Endereco.ToString()}";
        }
    }
}
