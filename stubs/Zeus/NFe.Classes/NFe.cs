// Stand-in for the NFe.Classes assembly of the Zeus NF-e library (not served by NuGet).
// The NF-e layout (SEFAZ, version 4.00) as the program reads it: the classes and members it calls,
// with the layout's element names, so that an NF-e XML file deserializes through XmlSerializer.
// Elements the program never reads are left out (XmlSerializer skips them).
using System.Globalization;
using System.Xml.Serialization;
using NFe.Classes.Informacoes;
using NFe.Classes.Protocolo;

namespace NFe.Classes
{
    [XmlRoot("NFe", Namespace = DFe.Classes.NamespacesXml.NFe)]
    public class NFe
    {
        public infNFe infNFe { get; set; }
    }

    /// <summary>Authorized NF-e: the note and its protocol.</summary>
    [XmlRoot("nfeProc", Namespace = DFe.Classes.NamespacesXml.NFe)]
    public class nfeProc
    {
        [XmlAttribute] public string versao { get; set; }
        public NFe NFe { get; set; }
        public protNFe protNFe { get; set; }
    }

    /// <summary>Date-time text of the layouts (AAAA-MM-DDThh:mm:ssTZD).</summary>
    internal static class DataXml
    {
        public static string Escreve(DateTimeOffset d) => d.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
        public static DateTimeOffset Le(string s) => DateTimeOffset.Parse(s, CultureInfo.InvariantCulture);
        public static string EscreveData(DateTime? d) => d?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        public static DateTime? LeData(string s) => string.IsNullOrWhiteSpace(s) ? (DateTime?)null : DateTime.Parse(s, CultureInfo.InvariantCulture);
    }
}

namespace NFe.Classes.Informacoes
{
    using global::NFe.Classes.Informacoes.Cobranca;
    using global::NFe.Classes.Informacoes.Destinatario;
    using global::NFe.Classes.Informacoes.Detalhe;
    using global::NFe.Classes.Informacoes.Emitente;
    using global::NFe.Classes.Informacoes.Identificacao;
    using global::NFe.Classes.Informacoes.Observacoes;
    using global::NFe.Classes.Informacoes.Pagamento;
    using global::NFe.Classes.Informacoes.Total;
    using global::NFe.Classes.Informacoes.Transporte;

    public class infNFe
    {
        [XmlAttribute] public string versao { get; set; }
        /// <summary>"NFe" followed by the 44-digit access key.</summary>
        [XmlAttribute] public string Id { get; set; }
        public ide ide { get; set; }
        public emit emit { get; set; }
        public dest dest { get; set; }
        /// <summary>Delivery place, when it differs from the recipient's address.</summary>
        public entrega entrega { get; set; }
        [XmlElement("det")] public List<det> det { get; set; } = new List<det>();
        public total total { get; set; }
        public transp transp { get; set; }
        public cobr cobr { get; set; }
        [XmlElement("pag")] public List<pag> pag { get; set; } = new List<pag>();
        public infAdic infAdic { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Identificacao
{
    using DFe.Classes.Flags;

    public class ide
    {
        /// <summary>
        /// The state code is a plain int in this stub, whereas Zeus types ide.cUF as its Estado
        /// enum. The numeric element reads the same from XML, but code written against Zeus that
        /// assigns or compares Estado members needs a cast here.
        /// </summary>
        public int cUF { get; set; }
        public string cNF { get; set; }
        public string natOp { get; set; }
        public ModeloDocumento mod { get; set; }
        public int serie { get; set; }
        public long nNF { get; set; }
        [XmlIgnore] public DateTimeOffset dhEmi { get; set; }
        [XmlElement("dhEmi")] public string ProxyDhEmi { get => DataXml.Escreve(dhEmi); set => dhEmi = DataXml.Le(value); }
        /// <summary>
        /// The operation type stays a bare int here (0 for an incoming note, 1 for an outgoing one,
        /// per the layout), whereas Zeus maps tpNF to its TipoNFe enum.
        /// </summary>
        public int tpNF { get; set; }
        public TipoAmbiente tpAmb { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Emitente
{
    public class emit
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public string xFant { get; set; }
        public enderEmit enderEmit { get; set; }
        public string IE { get; set; }
        /// <summary>
        /// CRT is kept as raw text in this stub, unlike Zeus, which declares it as its CRT enum. A
        /// code outside the layout's set loads here without error, where an enum property would
        /// make XmlSerializer throw.
        /// </summary>
        public string CRT { get; set; }
    }

    public class enderEmit
    {
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public long cMun { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string cPais { get; set; }
        public string xPais { get; set; }
        public string fone { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Destinatario
{
    public class dest
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string idEstrangeiro { get; set; }
        public string xNome { get; set; }
        public enderDest enderDest { get; set; }
        /// <summary>
        /// The recipient's IE indicator is raw text here, whereas Zeus declares indIEDest as an
        /// enum of the same name. This stub compares it as a string, not as enum members.
        /// </summary>
        public string indIEDest { get; set; }
        public string IE { get; set; }
        public string email { get; set; }
    }

    public class enderDest
    {
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public long cMun { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string cPais { get; set; }
        public string xPais { get; set; }
        public string fone { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Destinatario
{
    public class entrega
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public long cMun { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Detalhe
{
    using global::NFe.Classes.Informacoes.Detalhe.Tributacao;

    public class det
    {
        [XmlAttribute] public int nItem { get; set; }
        public prod prod { get; set; }
        public imposto imposto { get; set; }
        public string infAdProd { get; set; }
    }

    public class prod
    {
        public string cProd { get; set; }
        public string cEAN { get; set; }
        public string xProd { get; set; }
        public string NCM { get; set; }
        public string CEST { get; set; }
        public int CFOP { get; set; }
        public string uCom { get; set; }
        public decimal qCom { get; set; }
        public decimal vUnCom { get; set; }
        public decimal vProd { get; set; }
        public string cEANTrib { get; set; }
        public string uTrib { get; set; }
        public decimal qTrib { get; set; }
        public decimal vUnTrib { get; set; }
        public decimal? vFrete { get; set; }
        public decimal? vSeg { get; set; }
        public decimal? vDesc { get; set; }
        public decimal? vOutro { get; set; }
        [XmlElement("rastro")] public List<rastro> rastro { get; set; } = new List<rastro>();
    }

    /// <summary>Batch traceability of a product line.</summary>
    public class rastro
    {
        public string nLote { get; set; }
        public decimal qLote { get; set; }
        [XmlIgnore] public DateTime dFab { get; set; }
        [XmlElement("dFab")] public string ProxydFab { get => DataXml.EscreveData(dFab); set => dFab = DataXml.LeData(value) ?? default; }
        [XmlIgnore] public DateTime dVal { get; set; }
        [XmlElement("dVal")] public string ProxydVal { get => DataXml.EscreveData(dVal); set => dVal = DataXml.LeData(value) ?? default; }
    }
}

namespace NFe.Classes.Informacoes.Detalhe.Tributacao
{
    using global::NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual;
    using global::NFe.Classes.Informacoes.Detalhe.Tributacao.Federal;

    public class imposto
    {
        public decimal? vTotTrib { get; set; }
        public ICMS ICMS { get; set; }
        public IPI IPI { get; set; }
        public PIS PIS { get; set; }
        public COFINS COFINS { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Total
{
    public class total
    {
        public global::NFe.Classes.Informacoes.Total.ICMSTot.ICMSTot ICMSTot { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Total.ICMSTot
{
    public class ICMSTot
    {
        public decimal vBC { get; set; }
        public decimal vICMS { get; set; }
        public decimal vICMSDeson { get; set; }
        public decimal vBCST { get; set; }
        public decimal vST { get; set; }
        public decimal vProd { get; set; }
        public decimal vFrete { get; set; }
        public decimal vSeg { get; set; }
        public decimal vDesc { get; set; }
        public decimal vII { get; set; }
        public decimal vIPI { get; set; }
        public decimal vPIS { get; set; }
        public decimal vCOFINS { get; set; }
        public decimal vOutro { get; set; }
        public decimal vNF { get; set; }
        public decimal? vTotTrib { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Transporte
{
    public enum ModalidadeFrete
    {
        [XmlEnum("0")] mfContaEmitente = 0,
        [XmlEnum("1")] mfContaDestinatario = 1,
        [XmlEnum("2")] mfContaTerceiros = 2,
        [XmlEnum("3")] mfProprioContaRemente = 3,
        [XmlEnum("4")] mfProprioContaDestinatario = 4,
        [XmlEnum("9")] mfSemFrete = 9
    }

    public class transp
    {
        public ModalidadeFrete modFrete { get; set; }
        public transporta transporta { get; set; }
        [XmlElement("vol")] public List<vol> vol { get; set; } = new List<vol>();
    }

    public class transporta
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public string IE { get; set; }
        public string xEnder { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
    }

    public class vol
    {
        public int? qVol { get; set; }
        public string esp { get; set; }
        public string marca { get; set; }
        public string nVol { get; set; }
        public decimal? pesoL { get; set; }
        public decimal? pesoB { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Cobranca
{
    public class cobr
    {
        public fat fat { get; set; }
        [XmlElement("dup")] public List<dup> dup { get; set; } = new List<dup>();
    }

    public class fat
    {
        public string nFat { get; set; }
        public decimal? vOrig { get; set; }
        public decimal? vDesc { get; set; }
        public decimal? vLiq { get; set; }
    }

    public class dup
    {
        public string nDup { get; set; }
        [XmlIgnore] public DateTime? dVenc { get; set; }
        [XmlElement("dVenc")] public string ProxydVenc { get => DataXml.EscreveData(dVenc); set => dVenc = DataXml.LeData(value); }
        public decimal vDup { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Pagamento
{
    /// <summary>Means of payment (tag tPag).</summary>
    public enum FormaPagamento
    {
        [XmlEnum("01")] fpDinheiro = 1,
        [XmlEnum("02")] fpCheque = 2,
        [XmlEnum("03")] fpCartaoCredito = 3,
        [XmlEnum("04")] fpCartaoDebito = 4,
        [XmlEnum("05")] fpCreditoEmLoja = 5,
        [XmlEnum("10")] fpValeAlimentacao = 10,
        [XmlEnum("11")] fpValeRefeicao = 11,
        [XmlEnum("12")] fpValePresente = 12,
        [XmlEnum("13")] fpValeCombustivel = 13,
        [XmlEnum("14")] fpDuplicataMercantil = 14,
        [XmlEnum("15")] fpBoletoBancario = 15,
        [XmlEnum("16")] fpDepositoBancario = 16,
        [XmlEnum("17")] fpPagamentoInstantaneoPIX = 17,
        [XmlEnum("18")] fpTransferenciaBancaria = 18,
        [XmlEnum("19")] fpProgramaFidelidade = 19,
        [XmlEnum("90")] fpSemPagamento = 90,
        [XmlEnum("99")] fpOutro = 99
    }

    public class pag
    {
        [XmlElement("detPag")] public List<detPag> detPag { get; set; } = new List<detPag>();
        public decimal? vTroco { get; set; }
    }

    public class detPag
    {
        public FormaPagamento tPag { get; set; }
        public decimal vPag { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Observacoes
{
    public class infAdic
    {
        public string infAdFisco { get; set; }
        public string infCpl { get; set; }
    }
}

namespace NFe.Classes.Protocolo
{
    public class protNFe
    {
        [XmlAttribute] public string versao { get; set; }
        public infProt infProt { get; set; }
    }

    public class infProt
    {
        [XmlAttribute] public string Id { get; set; }
        public DFe.Classes.Flags.TipoAmbiente tpAmb { get; set; }
        public string verAplic { get; set; }
        public string chNFe { get; set; }
        [XmlIgnore] public DateTimeOffset dhRecbto { get; set; }
        [XmlElement("dhRecbto")] public string ProxyDhRecbto { get => DataXml.Escreve(dhRecbto); set => dhRecbto = DataXml.Le(value); }
        public string nProt { get; set; }
        public string digVal { get; set; }
        public int cStat { get; set; }
        public string xMotivo { get; set; }
    }
}
