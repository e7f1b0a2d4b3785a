// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block D), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.BlocoD
{
    /// <summary>
    /// Declares the block D records of the SPED EFD ICMS/IPI layout as plain data holders, from the
    /// opening D001 through the closing D990. Each constructor passes its record code, such as
    /// "D100", to RegistroBaseSped. Each field is a bare auto-property with no validation, padding
    /// or formatting of its own. Codes and counts are strings, amounts are nullable decimals and
    /// dates are nullable DateTimes, so a field that is never set stays null. No record holds a
    /// list of its child records, so nothing here ties, for example, a D110 item to the D100
    /// document above it.
    /// </summary>
    public class RegistroD001 : RegistroBaseSped
    {
        public RegistroD001() : base("D001") { }
        public string IndMov { get; set; }
    }

    public class RegistroD100 : RegistroBaseSped
    {
        public RegistroD100() : base("D100") { }
        public string IndOper { get; set; }
        public string IndEmit { get; set; }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string CodSit { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public string ChvCte { get; set; }
        public DateTime? DtDoc { get; set; }
        public DateTime? DtAP { get; set; }
        public string TpCte { get; set; }
        public string ChvCteRef { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlDesc { get; set; }
        public string IndFrt { get; set; }
        public decimal? VlServ { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlNt { get; set; }
        public string CodInf { get; set; }
        public string CodCta { get; set; }
        public string CodMunOrig { get; set; }
        public string CodMunDest { get; set; }
    }

    public class RegistroD101 : RegistroBaseSped
    {
        public RegistroD101() : base("D101") { }
        public decimal? VlFcpUfDest { get; set; }
        public decimal? VlIcmsUfDest { get; set; }
        public decimal? VlIcmsUfRem { get; set; }
    }

    public class RegistroD110 : RegistroBaseSped
    {
        public RegistroD110() : base("D110") { }
        public string NumItem { get; set; }
        public string CodItem { get; set; }
        public decimal? VlServ { get; set; }
        public decimal? VlOut { get; set; }
    }

    public class RegistroD120 : RegistroBaseSped
    {
        public RegistroD120() : base("D120") { }
        public string CodMunOrig { get; set; }
        public string CodMunDest { get; set; }
        public string VeicId { get; set; }
        public string UfId { get; set; }
    }

    public class RegistroD130 : RegistroBaseSped
    {
        public RegistroD130() : base("D130") { }
        public string CodPartConsg { get; set; }
        public string CodPartRed { get; set; }
        public string CodMunOrig { get; set; }
        public string CodMunDest { get; set; }
        public string VeicId { get; set; }
        public decimal? VlLiqFrt { get; set; }
        public decimal? VlSecCat { get; set; }
        public decimal? VlDesp { get; set; }
        public decimal? VlPedg { get; set; }
        public decimal? VlOut { get; set; }
        public decimal? VlFrt { get; set; }
        public string UfId { get; set; }
    }

    public class RegistroD140 : RegistroBaseSped
    {
        public RegistroD140() : base("D140") { }
        public string CodPartConsg { get; set; }
        public string CodMunOrig { get; set; }
        public string CodMunDest { get; set; }
        public string IndVeic { get; set; }
        public string VeicId { get; set; }
        public string IndNav { get; set; }
        public string Viagem { get; set; }
        public decimal? VlFrtLiq { get; set; }
        public decimal? VlDespPort { get; set; }
        public decimal? VlDespCarDesC { get; set; }
        public decimal? VlOut { get; set; }
        public decimal? VlFrtBrt { get; set; }
        public decimal? VlFrtMm { get; set; }
    }

    public class RegistroD150 : RegistroBaseSped
    {
        public RegistroD150() : base("D150") { }
        public string CodMunOrig { get; set; }
        public string CodMunDest { get; set; }
        public string VeicId { get; set; }
        public string Viagem { get; set; }
        public string IndTfa { get; set; }
        public decimal? VlPesoTx { get; set; }
        public decimal? VlTxTerr { get; set; }
        public decimal? VlTxRed { get; set; }
        public decimal? VlOut { get; set; }
        public decimal? VlTxAdv { get; set; }
    }

    public class RegistroD160 : RegistroBaseSped
    {
        public RegistroD160() : base("D160") { }
        public string Despacho { get; set; }
        public string CnpjCpfRem { get; set; }
        public string IeRem { get; set; }
        public string CodMunOri { get; set; }
        public string CnpjCpfDest { get; set; }
        public string IeDest { get; set; }
        public string CodMunDest { get; set; }
    }

    public class RegistroD161 : RegistroBaseSped
    {
        public RegistroD161() : base("D161") { }
        public string IndCarga { get; set; }
        public string CnpjCpfCol { get; set; }
        public string IeCol { get; set; }
        public string CodMunCol { get; set; }
        public string CnpjCpfEntg { get; set; }
        public string IeEntg { get; set; }
        public string CodMunEntg { get; set; }
    }

    public class RegistroD162 : RegistroBaseSped
    {
        public RegistroD162() : base("D162") { }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlMerc { get; set; }
        public string QtdVol { get; set; }
        public decimal? PesoBrt { get; set; }
        public decimal? PesoLiq { get; set; }
    }

    public class RegistroD170 : RegistroBaseSped
    {
        public RegistroD170() : base("D170") { }
        public string CodPartConsg { get; set; }
        public string CodPartRed { get; set; }
        public string CodMunOrig { get; set; }
        public string CodMunDest { get; set; }
        public string Otm { get; set; }
        public string IndNatFrt { get; set; }
        public decimal? VlLiqFrt { get; set; }
        public decimal? VlGris { get; set; }
        public decimal? VlPdg { get; set; }
        public decimal? VlOut { get; set; }
        public decimal? VlFrt { get; set; }
        public string VeicId { get; set; }
        public string UfId { get; set; }
    }

    public class RegistroD180 : RegistroBaseSped
    {
        public RegistroD180() : base("D180") { }
        public string NumSeq { get; set; }
        public string IndEmit { get; set; }
        public string CnpjCpfEmit { get; set; }
        public string UfEmit { get; set; }
        public string IeEmit { get; set; }
        public string CodMunOrig { get; set; }
        public string CnpjCpfTom { get; set; }
        public string UfTom { get; set; }
        public string IeTom { get; set; }
        public string CodMunDest { get; set; }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public decimal? VlDoc { get; set; }
    }

    public class RegistroD190 : RegistroBaseSped
    {
        public RegistroD190() : base("D190") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlRedBc { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroD195 : RegistroBaseSped
    {
        public RegistroD195() : base("D195") { }
        public string CodObs { get; set; }
        public string TxtCompl { get; set; }
    }

    public class RegistroD197 : RegistroBaseSped
    {
        public RegistroD197() : base("D197") { }
        public string CodAj { get; set; }
        public string DescrComplAj { get; set; }
        public string CodItem { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlOutros { get; set; }
    }

    public class RegistroD300 : RegistroBaseSped
    {
        public RegistroD300() : base("D300") { }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDocIni { get; set; }
        public string NumDocFin { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public DateTime? DtDoc { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlServ { get; set; }
        public decimal? VlSeg { get; set; }
        public decimal? VlOutDesp { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlRedBc { get; set; }
        public string CodObs { get; set; }
        public string CodCta { get; set; }
    }

    public class RegistroD301 : RegistroBaseSped
    {
        public RegistroD301() : base("D301") { }
        public string NumDocCanc { get; set; }
    }

    public class RegistroD310 : RegistroBaseSped
    {
        public RegistroD310() : base("D310") { }
        public string CodMunOrig { get; set; }
        public decimal? VlServ { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
    }

    public class RegistroD350 : RegistroBaseSped
    {
        public RegistroD350() : base("D350") { }
        public string CodMod { get; set; }
        public string EcfMod { get; set; }
        public string EcfFab { get; set; }
        public string EcfCx { get; set; }
    }

    public class RegistroD355 : RegistroBaseSped
    {
        public RegistroD355() : base("D355") { }
        public DateTime? DtDoc { get; set; }
        public string Cro { get; set; }
        public string Crz { get; set; }
        public string NumCooFin { get; set; }
        public decimal? GtFin { get; set; }
        public decimal? VlBrt { get; set; }
    }

    public class RegistroD360 : RegistroBaseSped
    {
        public RegistroD360() : base("D360") { }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
    }

    public class RegistroD365 : RegistroBaseSped
    {
        public RegistroD365() : base("D365") { }
        public string CodTotPar { get; set; }
        public decimal? VlrAcumTot { get; set; }
        public string NrTot { get; set; }
        public string DescrNrTot { get; set; }
    }

    public class RegistroD370 : RegistroBaseSped
    {
        public RegistroD370() : base("D370") { }
        public string CodMunOrig { get; set; }
        public decimal? VlServ { get; set; }
        public string QtdBilh { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
    }

    public class RegistroD390 : RegistroBaseSped
    {
        public RegistroD390() : base("D390") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIssqn { get; set; }
        public decimal? AliqIssqn { get; set; }
        public decimal? VlIssqn { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroD400 : RegistroBaseSped
    {
        public RegistroD400() : base("D400") { }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string CodSit { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlServ { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CodCta { get; set; }
    }

    public class RegistroD410 : RegistroBaseSped
    {
        public RegistroD410() : base("D410") { }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDocIni { get; set; }
        public string NumDocFin { get; set; }
        public DateTime? DtDoc { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlServ { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
    }

    public class RegistroD411 : RegistroBaseSped
    {
        public RegistroD411() : base("D411") { }
        public string NumDocCanc { get; set; }
    }

    public class RegistroD420 : RegistroBaseSped
    {
        public RegistroD420() : base("D420") { }
        public string CodMunOrig { get; set; }
        public decimal? VlServ { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
    }

    public class RegistroD500 : RegistroBaseSped
    {
        public RegistroD500() : base("D500") { }
        public string IndOper { get; set; }
        public string IndEmit { get; set; }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string CodSit { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public DateTime? DtAP { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlServ { get; set; }
        public decimal? VlServNt { get; set; }
        public decimal? VlTerc { get; set; }
        public decimal? VlDa { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public string CodInf { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CodCta { get; set; }
        public string TpAssinante { get; set; }
    }

    public class RegistroD510 : RegistroBaseSped
    {
        public RegistroD510() : base("D510") { }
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
        public decimal? VlIcmsSt { get; set; }
        public string IndRec { get; set; }
        public string CodPart { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CodCta { get; set; }
    }

    public class RegistroD530 : RegistroBaseSped
    {
        public RegistroD530() : base("D530") { }
        public string IndServ { get; set; }
        public DateTime? DtIniServ { get; set; }
        public DateTime? DtFinServ { get; set; }
        public string PerFiscal { get; set; }
        public string CodArea { get; set; }
        public string Terminal { get; set; }
    }

    public class RegistroD590 : RegistroBaseSped
    {
        public RegistroD590() : base("D590") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public decimal? VlRedBc { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroD600 : RegistroBaseSped
    {
        public RegistroD600() : base("D600") { }
        public string CodMod { get; set; }
        public string CodMun { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string CodCons { get; set; }
        public string QtdCons { get; set; }
        public DateTime? DtDoc { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlServ { get; set; }
        public decimal? VlServNt { get; set; }
        public decimal? VlTerc { get; set; }
        public decimal? VlDa { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
    }

    public class RegistroD610 : RegistroBaseSped
    {
        public RegistroD610() : base("D610") { }
        public string CodClass { get; set; }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public string Unid { get; set; }
        public decimal? VlItem { get; set; }
        public decimal? VlDesc { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlRedBc { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CodCta { get; set; }
    }

    public class RegistroD690 : RegistroBaseSped
    {
        public RegistroD690() : base("D690") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlRedBc { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroD695 : RegistroBaseSped
    {
        public RegistroD695() : base("D695") { }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string NroOrdIni { get; set; }
        public string NroOrdFin { get; set; }
        public DateTime? DtDocIni { get; set; }
        public DateTime? DtDocFin { get; set; }
        public string NomMest { get; set; }
        public string ChvCodDig { get; set; }
    }

    public class RegistroD696 : RegistroBaseSped
    {
        public RegistroD696() : base("D696") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlRedBc { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroD697 : RegistroBaseSped
    {
        public RegistroD697() : base("D697") { }
        public string Uf { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
    }

    public class RegistroD990 : RegistroBaseSped
    {
        public RegistroD990() : base("D990") { }
        public string QtdLinD { get; set; }
    }
}
