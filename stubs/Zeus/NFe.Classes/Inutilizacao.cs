// Stand-in for the NFe.Classes assembly of the Zeus NF-e library (not served by NuGet).
// Number-range voiding (inutilização) of the NF-e layout: request, reply and the pair as filed.
using System.Xml.Serialization;
using DFe.Classes.Flags;

namespace NFe.Classes.Servicos.Inutilizacao
{
    [XmlRoot("inutNFe", Namespace = DFe.Classes.NamespacesXml.NFe)]
    public class inutNFe
    {
        [XmlAttribute] public string versao { get; set; }
        public infInutEnv infInut { get; set; }
    }

    public class infInutEnv
    {
        [XmlAttribute] public string Id { get; set; }
        public TipoAmbiente tpAmb { get; set; }
        public string xServ { get; set; }
        /// <summary>
        /// The state code is a plain int here, whereas Zeus types cUF as its Estado enum. The same
        /// numeric element still deserializes, but code that uses Estado values needs a cast
        /// against this stub.
        /// </summary>
        public int cUF { get; set; }
        public int ano { get; set; }
        public string CNPJ { get; set; }
        public ModeloDocumento mod { get; set; }
        public int serie { get; set; }
        public int nNFIni { get; set; }
        public int nNFFin { get; set; }
        public string xJust { get; set; }
    }

    [XmlRoot("retInutNFe", Namespace = DFe.Classes.NamespacesXml.NFe)]
    public class retInutNFe
    {
        [XmlAttribute] public string versao { get; set; }
        public infInutRet infInut { get; set; }
    }

    public class infInutRet
    {
        [XmlAttribute] public string Id { get; set; }
        public TipoAmbiente tpAmb { get; set; }
        public string verAplic { get; set; }
        public int cStat { get; set; }
        public string xMotivo { get; set; }
        public int cUF { get; set; }
        public string CNPJ { get; set; }
        public int? serie { get; set; }
        public int? nNFIni { get; set; }
        public int? nNFFin { get; set; }
        [XmlIgnore] public DateTime? dhRecbto { get; set; }
        [XmlElement("dhRecbto")]
        public string ProxyDhRecbto
        {
            get => dhRecbto.HasValue ? DataXml.Escreve(dhRecbto.Value) : null;
            set => dhRecbto = string.IsNullOrWhiteSpace(value) ? (DateTime?)null : DataXml.Le(value).DateTime;
        }
        public string nProt { get; set; }
    }

    /// <summary>The voiding request and its reply, as filed.</summary>
    [XmlRoot("procInutNFe", Namespace = DFe.Classes.NamespacesXml.NFe)]
    public class procInutNFe
    {
        [XmlAttribute] public string versao { get; set; }
        public inutNFe inutNFe { get; set; }
        public retInutNFe retInutNFe { get; set; }
    }
}
