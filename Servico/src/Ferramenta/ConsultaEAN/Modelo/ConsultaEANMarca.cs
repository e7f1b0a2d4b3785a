/*
 * Brand block of a GTIN lookup reply, held in ConsultaEANProduto.Brand.
 */
namespace Servico.Ferramenta.ConsultaEAN.Modelo
{
    public class ConsultaEANMarca
    {
        public string Name { get; set; }
        public string Picture { get; set; }

        public ConsultaEANMarca() { }
    }
}
