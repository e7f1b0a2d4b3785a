/*
 * Packaging data for one GTIN in a lookup reply: type, quantity and optional Ballast and Layer.
 */
namespace Servico.Ferramenta.ConsultaEAN.Modelo
{
    public class ConsultaEANUnidadeComercial
    {
        public string Type_packaging { get; set; }
        public int Quantity_packaging { get; set; }
        public int? Ballast { get; set; }
        public int? Layer { get; set; }

        public ConsultaEANUnidadeComercial() { }
    }
}
