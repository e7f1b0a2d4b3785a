/*
 * One entry of ConsultaEANProduto.Gtins, pairing a GTIN code with its commercial unit.
 */
namespace Servico.Ferramenta.ConsultaEAN.Modelo
{
    public class ConsutaEANGTIN
    {
        public string Gtin { get; set; }
        public ConsultaEANUnidadeComercial Commercial_unit { get; set; }

        public ConsutaEANGTIN() { }
    }
}
