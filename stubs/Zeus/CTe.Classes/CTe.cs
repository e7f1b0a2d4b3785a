// Stand-in for the CTe.Classes assembly of the Zeus CT-e library (not served by NuGet).
// The CT-e layout (SEFAZ, version 4.00) as the program reads it: the classes and members it calls,
// with the layout's element names, so that a cteProc XML file deserializes through XmlSerializer.
using System.Xml.Serialization;
using DFe.Utils;
using CTe.Classes.Informacoes;
using CTe.Classes.Protocolo;

namespace CTe.Classes
{
    [XmlRoot("CTe", Namespace = DFe.Classes.NamespacesXml.CTe)]
    public class CTe
    {
        public infCte infCte { get; set; }
    }

    /// <summary>Authorized CT-e: the document and its protocol.</summary>
    [XmlRoot("cteProc", Namespace = DFe.Classes.NamespacesXml.CTe)]
    public class cteProc
    {
        [XmlAttribute] public string versao { get; set; }
        public CTe CTe { get; set; }
        public protCTe protCTe { get; set; }

        public static cteProc LoadXmlString(string xml)
        {
            return FuncoesXml.XmlStringParaClasse<cteProc>(xml);
        }
    }
}

namespace CTe.Classes.Informacoes
{
    using global::CTe.Classes.Informacoes.Complemento;
    using global::CTe.Classes.Informacoes.Impostos;
    using global::CTe.Classes.Informacoes.infCTeNormal;

    /// <summary>
    /// The library's infCte also maps the layout's exped and receb groups, among others; none of
    /// them is declared here, and XmlSerializer skips an undeclared element without error, so those
    /// parts of a cteProc are simply not read.
    /// </summary>
    public class infCte
    {
        [XmlAttribute] public string versao { get; set; }
        [XmlAttribute] public string Id { get; set; }
        public ide ide { get; set; }
        public compl compl { get; set; }
        public emit emit { get; set; }
        public rem rem { get; set; }
        public dest dest { get; set; }
        public vPrest vPrest { get; set; }
        public imp imp { get; set; }
        public infCTeNorm infCTeNorm { get; set; }
    }

    /// <summary>
    /// Only a few of the layout's ide fields are declared, so mod, tpAmb, tpCTe and the rest, which
    /// the library maps, are skipped on reading.
    /// </summary>
    public class ide
    {
        public int cUF { get; set; }
        public string CFOP { get; set; }
        public string natOp { get; set; }
        public int serie { get; set; }
        public long nCT { get; set; }
        /// <summary>Emission date-time as the XML gives it (AAAA-MM-DDThh:mm:ssTZD).</summary>
        public string dhEmi { get; set; }
    }

    public class endereco
    {
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public long cMun { get; set; }
        public string xMun { get; set; }
        public string CEP { get; set; }
        public string UF { get; set; }
        public string fone { get; set; }
    }

    public class emit
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string xNome { get; set; }
        public string xFant { get; set; }
        public endereco enderEmit { get; set; }
    }

    public class rem
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string xNome { get; set; }
        public endereco enderReme { get; set; }
    }

    public class dest
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string xNome { get; set; }
        public endereco enderDest { get; set; }
    }

    /// <summary>Values of the service.</summary>
    public class vPrest
    {
        /// <summary>
        /// The layout's Comp components of the price, which the library maps as a list, have no
        /// property here and are dropped on reading.
        /// </summary>
        public decimal vTPrest { get; set; }
        public decimal vRec { get; set; }
    }
}

namespace CTe.Classes.Informacoes.Complemento
{
    public class compl
    {
        public string xObs { get; set; }
        [XmlElement("ObsCont")] public List<ObsCont> ObsCont { get; set; } = new List<ObsCont>();
    }

    public class ObsCont
    {
        [XmlAttribute] public string xCampo { get; set; }
        public string xTexto { get; set; }
    }
}

namespace CTe.Classes.Informacoes.Impostos
{
    public class imp
    {
        public ICMS ICMS { get; set; }
        public decimal? vTotTrib { get; set; }
    }

    /// <summary>The ICMS group of the CT-e: exactly one variant element.</summary>
    public class ICMS
    {
        [XmlElement("ICMS00", typeof(ICMS00))]
        [XmlElement("ICMS20", typeof(ICMS20))]
        [XmlElement("ICMS45", typeof(ICMS45))]
        [XmlElement("ICMS60", typeof(ICMS60))]
        [XmlElement("ICMS90", typeof(ICMS90))]
        [XmlElement("ICMSOutraUF", typeof(ICMSOutraUF))]
        [XmlElement("ICMSSN", typeof(ICMSSN))]
        public ICMSBasico TipoICMS { get; set; }
    }

    /// <summary>ICMS CST of the CT-e; the name is "ICMS" and the code.</summary>
    public enum CST
    {
        [XmlEnum("00")] ICMS00, [XmlEnum("20")] ICMS20, [XmlEnum("40")] ICMS40, [XmlEnum("41")] ICMS41,
        [XmlEnum("51")] ICMS51, [XmlEnum("60")] ICMS60, [XmlEnum("90")] ICMS90
    }

    public abstract class ICMSBasico
    {
        public CST CST { get; set; }
    }

    public class ICMS00 : ICMSBasico
    {
        public decimal vBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
    }

    public class ICMS20 : ICMS00
    {
        public decimal pRedBC { get; set; }
    }

    public class ICMS45 : ICMSBasico
    {
    }

    public class ICMS60 : ICMSBasico
    {
        public decimal vBCSTRet { get; set; }
        public decimal vICMSSTRet { get; set; }
        public decimal pICMSSTRet { get; set; }
        public decimal? vCred { get; set; }
    }

    public class ICMS90 : ICMS20
    {
        public decimal? vCred { get; set; }
    }

    public class ICMSOutraUF : ICMSBasico
    {
        public decimal? pRedBCOutraUF { get; set; }
        public decimal vBCOutraUF { get; set; }
        public decimal pICMSOutraUF { get; set; }
        public decimal vICMSOutraUF { get; set; }
    }

    public class ICMSSN : ICMSBasico
    {
        public int indSN { get; set; }
    }
}

namespace CTe.Classes.Informacoes.infCTeNormal
{
    using global::CTe.Classes.Informacoes.infCTeNormal.infCargas;
    using global::CTe.Classes.Informacoes.infCTeNormal.infDocumentos;

    public class infCTeNorm
    {
        public infCarga infCarga { get; set; }
        public infDoc infDoc { get; set; }
    }
}

namespace CTe.Classes.Informacoes.infCTeNormal.infCargas
{
    public class infCarga
    {
        public decimal? vCarga { get; set; }
        public string proPred { get; set; }
        [XmlElement("infQ")] public List<infQ> infQ { get; set; } = new List<infQ>();
    }

    /// <summary>Unit of a cargo quantity (tag cUnid).</summary>
    public enum CUnid
    {
        [XmlEnum("00")] M3, [XmlEnum("01")] KG, [XmlEnum("02")] TON, [XmlEnum("03")] UNIDADE, [XmlEnum("04")] LITROS, [XmlEnum("05")] MMBTU
    }

    public class infQ
    {
        public CUnid cUnid { get; set; }
        public string tpMed { get; set; }
        public decimal qCarga { get; set; }
    }
}

namespace CTe.Classes.Informacoes.infCTeNormal.infDocumentos
{
    /// <summary>
    /// Only infNFe is declared, so the library's infNF and infOutros lists are skipped; a CT-e that
    /// carries those documents reads with an empty infNFe list.
    /// </summary>
    public class infDoc
    {
        [XmlElement("infNFe")] public List<infNFe> infNFe { get; set; } = new List<infNFe>();
    }

    /// <summary>An NF-e carried by the CT-e, by its access key.</summary>
    public class infNFe
    {
        public string chave { get; set; }
    }
}

namespace CTe.Classes.Protocolo
{
    public class protCTe
    {
        [XmlAttribute] public string versao { get; set; }
        public infProt infProt { get; set; }
    }

    public class infProt
    {
        public DFe.Classes.Flags.TipoAmbiente tpAmb { get; set; }
        public string verAplic { get; set; }
        public string chCTe { get; set; }
        public string dhRecbto { get; set; }
        public string nProt { get; set; }
        public string digVal { get; set; }
        public int cStat { get; set; }
        public string xMotivo { get; set; }
    }
}
