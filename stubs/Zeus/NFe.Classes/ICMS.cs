// Stand-in for the NFe.Classes assembly of the Zeus NF-e library (not served by NuGet).
// ICMS group of the NF-e layout 4.00: one class per ICMS variant, each with the layout's fields.
using System.Xml.Serialization;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual.Tipos;

namespace NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual.Tipos
{
    public enum OrigemMercadoria
    {
        [XmlEnum("0")] OmNacional = 0, [XmlEnum("1")] OmEstrangeiraImportacaoDireta = 1, [XmlEnum("2")] OmEstrangeiraAdquiridaBrasil = 2,
        [XmlEnum("3")] OmNacionalConteudoImportacaoSuperior40 = 3, [XmlEnum("4")] OmNacionalProcessosBasicos = 4,
        [XmlEnum("5")] OmNacionalConteudoImportacaoInferiorIgual40 = 5, [XmlEnum("6")] OmEstrangeiraImportacaoDiretaSemSimilar = 6,
        [XmlEnum("7")] OmEstrangeiraAdquiridaBrasilSemSimilar = 7, [XmlEnum("8")] OmNacionalConteudoImportacaoSuperior70 = 8
    }

    /// <summary>ICMS CST (regular regime); the name is "Cst" and the code.</summary>
    public enum Csticms
    {
        [XmlEnum("00")] Cst00 = 0,
        [XmlEnum("02")] Cst02 = 2,
        [XmlEnum("10")] Cst10 = 10,
        [XmlEnum("15")] Cst15 = 15,
        [XmlEnum("20")] Cst20 = 20,
        [XmlEnum("30")] Cst30 = 30,
        [XmlEnum("40")] Cst40 = 40,
        [XmlEnum("41")] Cst41 = 41,
        [XmlEnum("50")] Cst50 = 50,
        [XmlEnum("51")] Cst51 = 51,
        [XmlEnum("53")] Cst53 = 53,
        [XmlEnum("60")] Cst60 = 60,
        [XmlEnum("61")] Cst61 = 61,
        [XmlEnum("70")] Cst70 = 70,
        [XmlEnum("90")] Cst90 = 90
    }

    /// <summary>ICMS CSOSN (Simples Nacional); the name is "Csosn" and the code. No value is 0, so an
    /// ICMS group of the regular regime reads as default(Csosnicms).</summary>
    public enum Csosnicms
    {
        [XmlEnum("101")] Csosn101 = 101,
        [XmlEnum("102")] Csosn102 = 102,
        [XmlEnum("103")] Csosn103 = 103,
        [XmlEnum("201")] Csosn201 = 201,
        [XmlEnum("202")] Csosn202 = 202,
        [XmlEnum("203")] Csosn203 = 203,
        [XmlEnum("300")] Csosn300 = 300,
        [XmlEnum("400")] Csosn400 = 400,
        [XmlEnum("500")] Csosn500 = 500,
        [XmlEnum("900")] Csosn900 = 900
    }
}

namespace NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual
{
    /// <summary>The ICMS group: exactly one variant element.</summary>
    public class ICMS
    {
        /// <summary>
        /// The library maps every field of each variant, but only some are declared here;
        /// XmlSerializer skips the rest without error (pFCP, vFCP and motDesICMS, for instance), so
        /// they read as absent.
        /// </summary>
        [XmlElement("ICMS00", typeof(ICMS00))]
        [XmlElement("ICMS02", typeof(ICMS02))]
        [XmlElement("ICMS10", typeof(ICMS10))]
        [XmlElement("ICMS15", typeof(ICMS15))]
        [XmlElement("ICMS20", typeof(ICMS20))]
        [XmlElement("ICMS30", typeof(ICMS30))]
        [XmlElement("ICMS40", typeof(ICMS40))]
        [XmlElement("ICMS51", typeof(ICMS51))]
        [XmlElement("ICMS53", typeof(ICMS53))]
        [XmlElement("ICMS60", typeof(ICMS60))]
        [XmlElement("ICMS61", typeof(ICMS61))]
        [XmlElement("ICMS70", typeof(ICMS70))]
        [XmlElement("ICMS90", typeof(ICMS90))]
        [XmlElement("ICMSPart", typeof(ICMSPart))]
        [XmlElement("ICMSST", typeof(ICMSST))]
        [XmlElement("ICMSSN101", typeof(ICMSSN101))]
        [XmlElement("ICMSSN102", typeof(ICMSSN102))]
        [XmlElement("ICMSSN201", typeof(ICMSSN201))]
        [XmlElement("ICMSSN202", typeof(ICMSSN202))]
        [XmlElement("ICMSSN500", typeof(ICMSSN500))]
        [XmlElement("ICMSSN900", typeof(ICMSSN900))]
        public ICMSBasico TipoICMS { get; set; }
    }

    /// <summary>Common base of the ICMS variants.</summary>
    public abstract class ICMSBasico
    {
    }

    public class ICMS00 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public int modBC { get; set; }
        public decimal vBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
    }

    /// <summary>
    /// This group, like ICMS15, ICMS53 and ICMS61, keeps only orig and CST, so the monophase
    /// amounts the layout gives these groups (qBCMono, adRemICMS and the like) are dropped on
    /// reading.
    /// </summary>
    public class ICMS02 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
    }

    public class ICMS10 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public int modBC { get; set; }
        public decimal vBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
        public int modBCST { get; set; }
        public decimal? pMVAST { get; set; }
        public decimal? pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
    }

    public class ICMS15 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
    }

    public class ICMS20 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public int modBC { get; set; }
        public decimal vBC { get; set; }
        public decimal pRedBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
        public decimal? vICMSDeson { get; set; }
    }

    public class ICMS30 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public int modBCST { get; set; }
        public decimal? pMVAST { get; set; }
        public decimal? pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
        public decimal? vICMSDeson { get; set; }
    }

    public class ICMS40 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public decimal? vICMSDeson { get; set; }
    }

    /// <summary>
    /// The layout lets ICMS51 omit its base and amounts, but they are non-nullable decimals here,
    /// so an omitted one reads as 0 rather than null; pDif, vICMSOp and vICMSDif are not declared
    /// at all.
    /// </summary>
    public class ICMS51 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public int modBC { get; set; }
        public decimal vBC { get; set; }
        public decimal pRedBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
    }

    public class ICMS53 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
    }

    public class ICMS60 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public decimal? vBCSTRet { get; set; }
        public decimal? vICMSSTRet { get; set; }
    }

    public class ICMS61 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
    }

    public class ICMS70 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public int modBC { get; set; }
        public decimal vBC { get; set; }
        public decimal pRedBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
        public int modBCST { get; set; }
        public decimal? pMVAST { get; set; }
        public decimal? pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
        public decimal? vICMSDeson { get; set; }
    }

    /// <summary>
    /// The base and ST elements are optional in the layout but non-nullable here, so an omitted one
    /// reads as 0.
    /// </summary>
    public class ICMS90 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public int modBC { get; set; }
        public decimal vBC { get; set; }
        public decimal pRedBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
        public int modBCST { get; set; }
        public decimal? pMVAST { get; set; }
        public decimal? pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
        public decimal? vICMSDeson { get; set; }
    }

    /// <summary>
    /// pBCOp and UFST, which the layout requires here and the library maps, are not declared and
    /// are skipped on reading.
    /// </summary>
    public class ICMSPart : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public int modBC { get; set; }
        public decimal vBC { get; set; }
        public decimal pRedBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
        public int modBCST { get; set; }
        public decimal? pMVAST { get; set; }
        public decimal? pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
    }

    /// <summary>
    /// vBCSTDest and vICMSSTDest are skipped in the same way, although the layout requires them and
    /// the library maps them.
    /// </summary>
    public class ICMSST : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public decimal? vBCSTRet { get; set; }
        public decimal? vICMSSTRet { get; set; }
    }

    public class ICMSSN101 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csosnicms CSOSN { get; set; }
        public decimal pCredSN { get; set; }
        public decimal vCredICMSSN { get; set; }
    }

    public class ICMSSN102 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csosnicms CSOSN { get; set; }
    }

    public class ICMSSN201 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csosnicms CSOSN { get; set; }
        public int modBCST { get; set; }
        public decimal? pMVAST { get; set; }
        public decimal? pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
        public decimal pCredSN { get; set; }
        public decimal vCredICMSSN { get; set; }
    }

    public class ICMSSN202 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csosnicms CSOSN { get; set; }
        public int modBCST { get; set; }
        public decimal? pMVAST { get; set; }
        public decimal? pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
    }

    public class ICMSSN500 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csosnicms CSOSN { get; set; }
        public decimal? vBCSTRet { get; set; }
        public decimal? vICMSSTRet { get; set; }
    }

    /// <summary>
    /// As in ICMS90, an omitted base or ST element reads as 0; only pCredSN and vCredICMSSN can
    /// read as null.
    /// </summary>
    public class ICMSSN900 : ICMSBasico
    {
        public OrigemMercadoria orig { get; set; }
        public Csosnicms CSOSN { get; set; }
        public int modBC { get; set; }
        public decimal vBC { get; set; }
        public decimal pRedBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
        public int modBCST { get; set; }
        public decimal? pMVAST { get; set; }
        public decimal? pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
        public decimal? pCredSN { get; set; }
        public decimal? vCredICMSSN { get; set; }
    }
}
