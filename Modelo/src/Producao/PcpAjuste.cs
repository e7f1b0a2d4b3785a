/*
 * Holds a FatorAjuste for a Fase under a sequence number, with lower and upper quantity values.
 * Everything starts at zero or empty.
 */
namespace Modelo.Producao
{
   public class PcpAjuste
    {


        public long Seq { get; set; } = 0;
        public string Fase { get; set; } = string.Empty;
        public decimal QuantidadeInf { get; set; } = 0;
        public decimal QuantidadeSup { get; set; } = 0;
    
        public decimal FatorAjuste { get; set; } = 0;

    }
}
