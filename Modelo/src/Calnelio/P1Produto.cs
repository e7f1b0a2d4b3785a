/*
 * Describes a product registered for a contributor, with its barcode, previous code, unit, NCM,
 * IPI exception, genre code, CEST and internal ICMS rate.
 */
using Modelo.Cadastro;

namespace Modelo.Calnelio
{
    public class P1Produto
    {
        public string Contribuinte { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string CodBarra { get; set; }
        public string CodAnterior { get; set; }
        public string Unidade { get; set; }
        public string Tipo { get; set; }
        public string NCM { get; set; }
        public string CodExcecaoIPI { get; set; }
        public string CodGenero { get; set; }
        public decimal AliqIcmsInterna { get; set; }
        public string Cest { get; set; }

        public P1Produto()
        {
            Contribuinte = "";
            Codigo = "";
            Descricao = "";
            CodBarra = "";
            CodAnterior = "";
            Unidade = "";
            // Tipo defaults to "REV". Every other text field starts empty and AliqIcmsInterna at
            // 0.
            Tipo = "REV";
            NCM = "";
            CodExcecaoIPI = "";
            CodGenero = "";
            AliqIcmsInterna = 0;
            Cest = "";
        }
    }
}
