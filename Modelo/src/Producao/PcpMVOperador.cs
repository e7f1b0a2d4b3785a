/*
 * Pairs a PcpOperador with an MV in Nota, plus a weight and a volume. The two objects start as new
 * instances and the weight and volume start at zero.
 */
using Modelo.Cadastro;

namespace Modelo.Producao
{
   public class PcpMVOperador
    {
        public PcpOperador Operador { get; set; } = new PcpOperador();
        public MV Nota { get; set; } = new MV();
        decimal fPeso = 0;
        decimal fVolume = 0;

        public decimal Peso { get => fPeso; set => fPeso = value; }
        public decimal Volume { get => fVolume; set => fVolume = value; }
    }
}
