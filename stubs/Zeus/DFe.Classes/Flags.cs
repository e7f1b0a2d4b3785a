// Stand-in for the DFe.Classes assembly of the Zeus NF-e/CT-e/MDF-e library (not served by NuGet).
// Holds only the flags the program reads; the XmlEnum values are the codes of the SEFAZ layouts.
using System.Xml.Serialization;

namespace DFe.Classes.Flags
{
    /// <summary>Fiscal document model (tag mod).</summary>
    public enum ModeloDocumento
    {
        [XmlEnum("55")] NFe = 55,
        [XmlEnum("57")] CTe = 57,
        [XmlEnum("58")] MDFe = 58,
        [XmlEnum("65")] NFCe = 65
    }

    /// <summary>Environment (tag tpAmb).</summary>
    public enum TipoAmbiente
    {
        [XmlEnum("1")] Producao = 1,
        [XmlEnum("2")] Homologacao = 2
    }
}

namespace DFe.Classes
{
    /// <summary>XML namespaces of the SEFAZ layouts.</summary>
    public static class NamespacesXml
    {
        public const string NFe = "http://www.portalfiscal.inf.br/nfe";
        public const string CTe = "http://www.portalfiscal.inf.br/cte";
        public const string MDFe = "http://www.portalfiscal.inf.br/mdfe";
    }
}
