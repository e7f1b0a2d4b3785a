// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block 1), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.Bloco1
{
    /// <summary>
    /// These records carry no SpedCampos attributes and no lists of child records, unlike
    /// FiscalBr's record classes, which mark each field with its position, type and size and hold
    /// their child records as list properties; here a record's line depends only on the order its
    /// properties are declared in, so moving a property moves its field.
    /// </summary>
    public class Registro1001 : RegistroBaseSped
    {
        public Registro1001() : base("1001") { }
        public string IndMov { get; set; }
    }

    public class Registro1010 : RegistroBaseSped
    {
        public Registro1010() : base("1010") { }
        public string IndExp { get; set; }
        public string IndCcrf { get; set; }
        public string IndComb { get; set; }
        public string IndUsina { get; set; }
        public string IndVa { get; set; }
        public string IndEe { get; set; }
        public string IndCart { get; set; }
        public string IndForm { get; set; }
        public string IndAer { get; set; }
        public string IndGiaf1 { get; set; }
        public string IndGiaf3 { get; set; }
        public string IndGiaf4 { get; set; }
        public string IndRestRessarcComplIcms { get; set; }
    }

    public class Registro1100 : RegistroBaseSped
    {
        public Registro1100() : base("1100") { }
        public string IndDoc { get; set; }
        public string NroDe { get; set; }
        public DateTime? DtDe { get; set; }
        public string NatExp { get; set; }
        public string NroRe { get; set; }
        public DateTime? DtRe { get; set; }
        public string ChcEmb { get; set; }
        public DateTime? DtChc { get; set; }
        public DateTime? DtAvb { get; set; }
        public string TpChc { get; set; }
        public string Pais { get; set; }
    }

    public class Registro1105 : RegistroBaseSped
    {
        public Registro1105() : base("1105") { }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string NumDoc { get; set; }
        public string ChvNfe { get; set; }
        public DateTime? DtDoc { get; set; }
        public string CodItem { get; set; }
    }

    public class Registro1110 : RegistroBaseSped
    {
        public Registro1110() : base("1110") { }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public string ChvNfe { get; set; }
        public decimal? Qtd { get; set; }
        public string Unid { get; set; }
    }

    public class Registro1200 : RegistroBaseSped
    {
        public Registro1200() : base("1200") { }
        public string CodAjApur { get; set; }
        public decimal? SldCred { get; set; }
        public decimal? CredApr { get; set; }
        public decimal? CredReceb { get; set; }
        public decimal? CredUtil { get; set; }
        public decimal? SldCredFim { get; set; }
    }

    public class Registro1210 : RegistroBaseSped
    {
        public Registro1210() : base("1210") { }
        public string TipoUtil { get; set; }
        public string NrDoc { get; set; }
        public decimal? VlCredUtil { get; set; }
        public string ChvDocE { get; set; }
    }

    public class Registro1250 : RegistroBaseSped
    {
        public Registro1250() : base("1250") { }
        public decimal? VlCreditoIcmsOp { get; set; }
        public decimal? VlIcmsStRest { get; set; }
        public decimal? VlFcpStRest { get; set; }
        public decimal? VlIcmsStCompl { get; set; }
        public decimal? VlFcpStCompl { get; set; }
    }

    public class Registro1255 : RegistroBaseSped
    {
        public Registro1255() : base("1255") { }
        public string CodMotRestCompl { get; set; }
        public decimal? VlCreditoIcmsOpMot { get; set; }
        public decimal? VlIcmsStRestMot { get; set; }
        public decimal? VlFcpStRestMot { get; set; }
        public decimal? VlIcmsStComplMot { get; set; }
        public decimal? VlFcpStComplMot { get; set; }
    }

    public class Registro1300 : RegistroBaseSped
    {
        public Registro1300() : base("1300") { }
        public string CodItem { get; set; }
        public DateTime? DtFech { get; set; }
        public decimal? EstqAbert { get; set; }
        public decimal? VolEntr { get; set; }
        public decimal? VolDisp { get; set; }
        public decimal? VolSaidas { get; set; }
        public decimal? EstqEscr { get; set; }
        public decimal? ValAjPerda { get; set; }
        public decimal? ValAjGanho { get; set; }
        public decimal? FechFisico { get; set; }
    }

    public class Registro1310 : RegistroBaseSped
    {
        public Registro1310() : base("1310") { }
        public string NumTanque { get; set; }
        public decimal? EstqAbert { get; set; }
        public decimal? VolEntr { get; set; }
        public decimal? VolDisp { get; set; }
        public decimal? VolSaidas { get; set; }
        public decimal? EstqEscr { get; set; }
        public decimal? ValAjPerda { get; set; }
        public decimal? ValAjGanho { get; set; }
        public decimal? FechFisico { get; set; }
    }

    public class Registro1320 : RegistroBaseSped
    {
        public Registro1320() : base("1320") { }
        public string NumBico { get; set; }
        public string NrInterv { get; set; }
        public string MotInterv { get; set; }
        public string NomInterv { get; set; }
        public string CnpjInterv { get; set; }
        public string CpfInterv { get; set; }
        public decimal? ValFecha { get; set; }
        public decimal? ValAbert { get; set; }
        public decimal? VolAferi { get; set; }
        public decimal? VolVendas { get; set; }
    }

    public class Registro1350 : RegistroBaseSped
    {
        public Registro1350() : base("1350") { }
        public string Serie { get; set; }
        public string Fabricante { get; set; }
        public string Modelo { get; set; }
        public string TipoMedicao { get; set; }
    }

    public class Registro1360 : RegistroBaseSped
    {
        public Registro1360() : base("1360") { }
        public string NumLacre { get; set; }
        public DateTime? DatAplicacao { get; set; }
    }

    public class Registro1370 : RegistroBaseSped
    {
        public Registro1370() : base("1370") { }
        public string NumBico { get; set; }
        public string CodItem { get; set; }
        public string NumTanque { get; set; }
    }

    public class Registro1390 : RegistroBaseSped
    {
        public Registro1390() : base("1390") { }
        public string CodProd { get; set; }
    }

    public class Registro1391 : RegistroBaseSped
    {
        public Registro1391() : base("1391") { }
        public DateTime? DtRegistro { get; set; }
        public decimal? EstqIni { get; set; }
        public decimal? QtdProduz { get; set; }
        public decimal? EntAnidHid { get; set; }
        public decimal? OutrEntr { get; set; }
        public decimal? Perda { get; set; }
        public decimal? Cons { get; set; }
        public decimal? SaiAniHid { get; set; }
        public decimal? Saidas { get; set; }
        public decimal? EstqFin { get; set; }
        public decimal? EstqIniMel { get; set; }
        public decimal? ProdDiaMel { get; set; }
        public decimal? UtilMel { get; set; }
        public decimal? ProdAlcMel { get; set; }
        public string Obs { get; set; }
        public string CodItem { get; set; }
        public string TpResiduo { get; set; }
        public decimal? QtdResiduo { get; set; }
    }

    public class Registro1400 : RegistroBaseSped
    {
        public Registro1400() : base("1400") { }
        public string CodItemIpm { get; set; }
        public string Mun { get; set; }
        public decimal? Valor { get; set; }
    }

    public class Registro1500 : RegistroBaseSped
    {
        public Registro1500() : base("1500") { }
        public string IndOper { get; set; }
        public string IndEmit { get; set; }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string CodSit { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string CodCons { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public DateTime? DtEs { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlForn { get; set; }
        public decimal? VlServNt { get; set; }
        public decimal? VlTerc { get; set; }
        public decimal? VlDa { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public string CodInf { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string TpLigacao { get; set; }
        public string CodGrupoTensao { get; set; }
    }

    public class Registro1510 : RegistroBaseSped
    {
        public Registro1510() : base("1510") { }
        public string NumItem { get; set; }
        public string CodItem { get; set; }
        public string CodClass { get; set; }
        public decimal? Qtd { get; set; }
        public string Unid { get; set; }
        public decimal? VlItem { get; set; }
        public decimal? VlDesc { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? AliqSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public string IndRec { get; set; }
        public string CodPart { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CodCta { get; set; }
    }

    public class Registro1601 : RegistroBaseSped
    {
        public Registro1601() : base("1601") { }
        public string CodPartIp { get; set; }
        public string CodPartIt { get; set; }
        public decimal? TotVs { get; set; }
        public decimal? TotIss { get; set; }
        public decimal? TotOutros { get; set; }
    }

    public class Registro1700 : RegistroBaseSped
    {
        public Registro1700() : base("1700") { }
        public string CodDisp { get; set; }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDocIni { get; set; }
        public string NumDocFin { get; set; }
        public string NumAut { get; set; }
    }

    public class Registro1710 : RegistroBaseSped
    {
        public Registro1710() : base("1710") { }
        public string NumDocIni { get; set; }
        public string NumDocFin { get; set; }
    }

    public class Registro1800 : RegistroBaseSped
    {
        public Registro1800() : base("1800") { }
        public decimal? VlCarga { get; set; }
        public decimal? VlPass { get; set; }
        public decimal? VlFat { get; set; }
        public decimal? IndRat { get; set; }
        public decimal? VlIcmsAnt { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcmsApur { get; set; }
        public decimal? VlBcIcmsApur { get; set; }
        public decimal? VlDif { get; set; }
    }

    public class Registro1900 : RegistroBaseSped
    {
        public Registro1900() : base("1900") { }
        public string IndApurIcms { get; set; }
        public string DescrComplOutApur { get; set; }
    }

    public class Registro1910 : RegistroBaseSped
    {
        public Registro1910() : base("1910") { }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFin { get; set; }
    }

    public class Registro1920 : RegistroBaseSped
    {
        public Registro1920() : base("1920") { }
        public decimal? VlTotTransfDebitosOa { get; set; }
        public decimal? VlTotAjDebitosOa { get; set; }
        public decimal? VlEstornosCredOa { get; set; }
        public decimal? VlTotTransfCreditosOa { get; set; }
        public decimal? VlTotAjCreditosOa { get; set; }
        public decimal? VlEstornosDebOa { get; set; }
        public decimal? VlSldCredorAntOa { get; set; }
        public decimal? VlSldApuradoOa { get; set; }
        public decimal? VlTotDed { get; set; }
        public decimal? VlIcmsRecolherOa { get; set; }
        public decimal? VlSldCredorTranspOa { get; set; }
        public decimal? DebEspOa { get; set; }
    }

    public class Registro1921 : RegistroBaseSped
    {
        public Registro1921() : base("1921") { }
        public string CodAjApur { get; set; }
        public string DescrComplAj { get; set; }
        public decimal? VlAjApur { get; set; }
    }

    public class Registro1922 : RegistroBaseSped
    {
        public Registro1922() : base("1922") { }
        public string NumDa { get; set; }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
        public string TxtCompl { get; set; }
    }

    public class Registro1923 : RegistroBaseSped
    {
        public Registro1923() : base("1923") { }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public string CodItem { get; set; }
        public decimal? VlAjItem { get; set; }
    }

    public class Registro1925 : RegistroBaseSped
    {
        public Registro1925() : base("1925") { }
        public string CodInfAdic { get; set; }
        public decimal? VlInfAdic { get; set; }
    }

    public class Registro1926 : RegistroBaseSped
    {
        public Registro1926() : base("1926") { }
        public string CodOr { get; set; }
        public decimal? VlOr { get; set; }
        public DateTime? DtVcto { get; set; }
        public string CodRec { get; set; }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
        public string TxtCompl { get; set; }
        public string MesRef { get; set; }
    }

    public class Registro1960 : RegistroBaseSped
    {
        public Registro1960() : base("1960") { }
        public string IndAp { get; set; }
        public decimal? G101 { get; set; }
        public decimal? G102 { get; set; }
        public decimal? G103 { get; set; }
        public decimal? G104 { get; set; }
        public decimal? G105 { get; set; }
        public decimal? G106 { get; set; }
        public decimal? G107 { get; set; }
        public decimal? G108 { get; set; }
        public decimal? G109 { get; set; }
        public decimal? G110 { get; set; }
        public decimal? G111 { get; set; }
    }

    public class Registro1970 : RegistroBaseSped
    {
        public Registro1970() : base("1970") { }
        public string IndAp { get; set; }
        public decimal? G301 { get; set; }
        public decimal? G302 { get; set; }
        public decimal? G303 { get; set; }
        public decimal? G304 { get; set; }
        public decimal? G305 { get; set; }
        public decimal? G306 { get; set; }
        public decimal? G307 { get; set; }
        public decimal? G3T { get; set; }
        public decimal? G308 { get; set; }
        public decimal? G309 { get; set; }
    }

    public class Registro1975 : RegistroBaseSped
    {
        public Registro1975() : base("1975") { }
        public decimal? AliqImpBase { get; set; }
        public decimal? G310 { get; set; }
        public decimal? G311 { get; set; }
        public decimal? G312 { get; set; }
    }

    public class Registro1980 : RegistroBaseSped
    {
        public Registro1980() : base("1980") { }
        public string IndAp { get; set; }
        public decimal? G401 { get; set; }
        public decimal? G402 { get; set; }
        public decimal? G403 { get; set; }
        public decimal? G404 { get; set; }
        public decimal? G405 { get; set; }
        public decimal? G406 { get; set; }
        public decimal? G407 { get; set; }
        public decimal? G408 { get; set; }
        public decimal? G409 { get; set; }
        public decimal? G410 { get; set; }
        public decimal? G411 { get; set; }
        public decimal? G412 { get; set; }
    }

    public class Registro1990 : RegistroBaseSped
    {
        public Registro1990() : base("1990") { }
        public string QtdLin1 { get; set; }
    }
}
