/*
 * NCM block of a GTIN lookup reply. The three-argument constructor lets ConsultaEANProduto build
 * it from separate code and description strings.
 */
namespace Servico.Ferramenta.ConsultaEAN.Modelo
{
    public class ConsultaEANNCM
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public string Full_description { get; set; }

        public ConsultaEANNCM() { }
        public ConsultaEANNCM(string codigo, string descricao, string descricaoCompleta)
        {
            Code = codigo;
            Description = descricao;
            Full_description = descricaoCompleta;
        }
    }
}
