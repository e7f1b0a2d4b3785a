/*
 * Carries one document summary from the distribution query, with the raw XML and file path it came
 * with, and decides through Valido whether the summary is complete enough to use.
 */
using System;

namespace DfeClient.DistribuicaoDFeClient.Modelos
{
    public class DistribuicaoDfeDfeResumoResposta
    {
        public string CNPJCPF { get; set; }
        public string xNome { get; set; }
        public string IE { get; set; }
        public DateTime dhEmi { get; set; }
        public TipoNFe tpNF { get; set; }
        public decimal vNF { get; set; }
        public string digVal { get; set; }
        public DateTime dhRecbto { get; set; }
        public SituacaoDFe cSitNFe { get; set; }
        public string nProt { get; set; }
        public string NSU { get; set; }
        public string XML { get; set; }
        public string Arquivo { get; set; }
        public int schema { get; set; }
        public string chDFe { get; set; }
        public int IdXml { get; set; }
        public string tipoXML { get; set; }

        public bool Valido()
        {
            // The result is true only when all ten listed fields are filled and chDFe is not
            // blank; tpNF, cSitNFe, NSU, schema, IdXml and tipoXML are not checked. Filled means
            // strings not blank, both dates not MinValue and vNF not zero. Example: a zero vNF
            // makes the inner conjunction false, so x becomes true and the method returns false.
            var x = !(!string.IsNullOrWhiteSpace(CNPJCPF) &&
                     !string.IsNullOrWhiteSpace(xNome) &&
                     !string.IsNullOrWhiteSpace(IE) &&
                     !(DateTime.MinValue == dhEmi) &&
                     !(decimal.Zero == vNF) &&
                     !string.IsNullOrWhiteSpace(digVal) &&
                     !(DateTime.MinValue == dhRecbto) &&
                     !string.IsNullOrWhiteSpace(nProt) &&
                     !string.IsNullOrWhiteSpace(XML) &&
                     !string.IsNullOrWhiteSpace(Arquivo)) || string.IsNullOrWhiteSpace(chDFe);
            return !x;
        }
    }
}
