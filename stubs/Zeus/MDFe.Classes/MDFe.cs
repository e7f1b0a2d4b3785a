// Stand-in for the MDFe.Classes assembly of the Zeus MDF-e library (not served by NuGet).
// The authorised MDF-e (mdfeProc) as the program loads it to print its DAMDFE: the document's
// identification and the authorisation protocol, with the layout's element names.
using System.Xml.Serialization;

namespace MDFe.Classes.Retorno
{
    using global::MDFe.Classes.Informacoes;

    [XmlRoot("mdfeProc", Namespace = DFe.Classes.NamespacesXml.MDFe)]
    public class MDFeProcMDFe
    {
        [XmlAttribute] public string versao { get; set; }
        public global::MDFe.Classes.Informacoes.MDFe MDFe { get; set; }
        public protMDFe protMDFe { get; set; }
    }
}

namespace MDFe.Classes.Informacoes
{
    public class MDFe
    {
        public infMDFe infMDFe { get; set; }
    }

    public class infMDFe
    {
        [XmlAttribute] public string versao { get; set; }
        [XmlAttribute] public string Id { get; set; }
        public ide ide { get; set; }
    }

    public class ide
    {
        public int cUF { get; set; }
        public int mod { get; set; }
        public int serie { get; set; }
        public long nMDF { get; set; }
        public string dhEmi { get; set; }
        public string UFIni { get; set; }
        public string UFFim { get; set; }
    }

    public class protMDFe
    {
        [XmlAttribute] public string versao { get; set; }
        public infProt infProt { get; set; }
    }

    public class infProt
    {
        [XmlAttribute] public string Id { get; set; }
        public DFe.Classes.Flags.TipoAmbiente tpAmb { get; set; }
        public string verAplic { get; set; }
        public string chMDFe { get; set; }
        public string dhRecbto { get; set; }
        public string nProt { get; set; }
        public string digVal { get; set; }
        public int cStat { get; set; }
        public string xMotivo { get; set; }
    }
}
