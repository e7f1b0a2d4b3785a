// Stand-in for the NFe.Classes assembly of the Zeus NF-e library (not served by NuGet).
// IPI, PIS and COFINS groups of the NF-e layout 4.00, with the layout's element names.
using System.Xml.Serialization;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Federal.Tipos;

namespace NFe.Classes.Informacoes.Detalhe.Tributacao.Federal.Tipos
{
    /// <summary>IPI CST; the name is "ipi" and the code.</summary>
    public enum CSTIPI
    {
        [XmlEnum("00")] ipi00, [XmlEnum("01")] ipi01, [XmlEnum("02")] ipi02, [XmlEnum("03")] ipi03, [XmlEnum("04")] ipi04,
        [XmlEnum("05")] ipi05, [XmlEnum("49")] ipi49, [XmlEnum("50")] ipi50, [XmlEnum("51")] ipi51, [XmlEnum("52")] ipi52,
        [XmlEnum("53")] ipi53, [XmlEnum("54")] ipi54, [XmlEnum("55")] ipi55, [XmlEnum("99")] ipi99
    }

    /// <summary>PIS CST; the name is "pis" and the code.</summary>
    public enum CSTPIS
    {
        [XmlEnum("01")] pis01, [XmlEnum("02")] pis02, [XmlEnum("03")] pis03, [XmlEnum("04")] pis04, [XmlEnum("05")] pis05,
        [XmlEnum("06")] pis06, [XmlEnum("07")] pis07, [XmlEnum("08")] pis08, [XmlEnum("09")] pis09, [XmlEnum("49")] pis49,
        [XmlEnum("50")] pis50, [XmlEnum("51")] pis51, [XmlEnum("52")] pis52, [XmlEnum("53")] pis53, [XmlEnum("54")] pis54,
        [XmlEnum("55")] pis55, [XmlEnum("56")] pis56, [XmlEnum("60")] pis60, [XmlEnum("61")] pis61, [XmlEnum("62")] pis62,
        [XmlEnum("63")] pis63, [XmlEnum("64")] pis64, [XmlEnum("65")] pis65, [XmlEnum("66")] pis66, [XmlEnum("67")] pis67,
        [XmlEnum("70")] pis70, [XmlEnum("71")] pis71, [XmlEnum("72")] pis72, [XmlEnum("73")] pis73, [XmlEnum("74")] pis74,
        [XmlEnum("75")] pis75, [XmlEnum("98")] pis98, [XmlEnum("99")] pis99
    }

    /// <summary>COFINS CST; the name is "cofins" and the code.</summary>
    public enum CSTCOFINS
    {
        [XmlEnum("01")] cofins01, [XmlEnum("02")] cofins02, [XmlEnum("03")] cofins03, [XmlEnum("04")] cofins04, [XmlEnum("05")] cofins05,
        [XmlEnum("06")] cofins06, [XmlEnum("07")] cofins07, [XmlEnum("08")] cofins08, [XmlEnum("09")] cofins09, [XmlEnum("49")] cofins49,
        [XmlEnum("50")] cofins50, [XmlEnum("51")] cofins51, [XmlEnum("52")] cofins52, [XmlEnum("53")] cofins53, [XmlEnum("54")] cofins54,
        [XmlEnum("55")] cofins55, [XmlEnum("56")] cofins56, [XmlEnum("60")] cofins60, [XmlEnum("61")] cofins61, [XmlEnum("62")] cofins62,
        [XmlEnum("63")] cofins63, [XmlEnum("64")] cofins64, [XmlEnum("65")] cofins65, [XmlEnum("66")] cofins66, [XmlEnum("67")] cofins67,
        [XmlEnum("70")] cofins70, [XmlEnum("71")] cofins71, [XmlEnum("72")] cofins72, [XmlEnum("73")] cofins73, [XmlEnum("74")] cofins74,
        [XmlEnum("75")] cofins75, [XmlEnum("98")] cofins98, [XmlEnum("99")] cofins99
    }
}

namespace NFe.Classes.Informacoes.Detalhe.Tributacao.Federal
{
    /// <summary>
    /// The library's IPI also maps CNPJProd, cSelo and qSelo, which come before cEnq in the layout;
    /// here they are not declared, so XmlSerializer skips them and they are lost on reading.
    /// </summary>
    public class IPI
    {
        public string cEnq { get; set; }
        [XmlElement("IPITrib", typeof(IPITrib))]
        [XmlElement("IPINT", typeof(IPINT))]
        public IPIBasico TipoIPI { get; set; }
    }

    public abstract class IPIBasico
    {
    }

    public class IPITrib : IPIBasico
    {
        public CSTIPI CST { get; set; }
        public decimal? vBC { get; set; }
        public decimal? pIPI { get; set; }
        public decimal? qUnid { get; set; }
        public decimal? vUnid { get; set; }
        public decimal? vIPI { get; set; }
    }

    public class IPINT : IPIBasico
    {
        public CSTIPI CST { get; set; }
    }

    public class PIS
    {
        [XmlElement("PISAliq", typeof(PISAliq))]
        [XmlElement("PISQtde", typeof(PISQtde))]
        [XmlElement("PISNT", typeof(PISNT))]
        [XmlElement("PISOutr", typeof(PISOutr))]
        public PISBasico TipoPIS { get; set; }
    }

    public abstract class PISBasico
    {
    }

    public class PISAliq : PISBasico
    {
        public CSTPIS CST { get; set; }
        public decimal vBC { get; set; }
        public decimal pPIS { get; set; }
        public decimal vPIS { get; set; }
    }

    public class PISQtde : PISBasico
    {
        public CSTPIS CST { get; set; }
        public decimal qBCProd { get; set; }
        public decimal vAliqProd { get; set; }
        public decimal vPIS { get; set; }
    }

    public class PISNT : PISBasico
    {
        public CSTPIS CST { get; set; }
    }

    public class PISOutr : PISBasico
    {
        public CSTPIS CST { get; set; }
        public decimal? vBC { get; set; }
        public decimal? pPIS { get; set; }
        public decimal? qBCProd { get; set; }
        public decimal? vAliqProd { get; set; }
        public decimal vPIS { get; set; }
    }

    public class COFINS
    {
        [XmlElement("COFINSAliq", typeof(COFINSAliq))]
        [XmlElement("COFINSQtde", typeof(COFINSQtde))]
        [XmlElement("COFINSNT", typeof(COFINSNT))]
        [XmlElement("COFINSOutr", typeof(COFINSOutr))]
        public COFINSBasico TipoCOFINS { get; set; }
    }

    public abstract class COFINSBasico
    {
    }

    public class COFINSAliq : COFINSBasico
    {
        public CSTCOFINS CST { get; set; }
        public decimal vBC { get; set; }
        public decimal pCOFINS { get; set; }
        public decimal vCOFINS { get; set; }
    }

    public class COFINSQtde : COFINSBasico
    {
        public CSTCOFINS CST { get; set; }
        public decimal qBCProd { get; set; }
        public decimal vAliqProd { get; set; }
        public decimal vCOFINS { get; set; }
    }

    public class COFINSNT : COFINSBasico
    {
        public CSTCOFINS CST { get; set; }
    }

    public class COFINSOutr : COFINSBasico
    {
        public CSTCOFINS CST { get; set; }
        public decimal? vBC { get; set; }
        public decimal? pCOFINS { get; set; }
        public decimal? qBCProd { get; set; }
        public decimal? vAliqProd { get; set; }
        public decimal vCOFINS { get; set; }
    }
}
