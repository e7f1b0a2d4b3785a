// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block C), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.BlocoC
{
    /// <summary>
    /// As in block B, no property here carries a SpedCampos attribute, unlike the library's
    /// records, which mark each field's position, type and size for the writer.
    /// </summary>
    public class RegistroC001 : RegistroBaseSped
    {
        public RegistroC001() : base("C001") { }
        public string IndMov { get; set; }
    }

    /// <summary>
    /// Holds no lists of child records, unlike the library's C100, which nests children such as
    /// C170 and C190; here each child is a separate object with no link back to its C100.
    /// </summary>
    public class RegistroC100 : RegistroBaseSped
    {
        public RegistroC100() : base("C100") { }
        public string IndOper { get; set; }
        public string IndEmit { get; set; }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string CodSit { get; set; }
        public string Ser { get; set; }
        public string NumDoc { get; set; }
        public string ChvNfe { get; set; }
        public DateTime? DtDoc { get; set; }
        public DateTime? DtEs { get; set; }
        public decimal? VlDoc { get; set; }
        public string IndPgto { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlAbatNt { get; set; }
        public decimal? VlMerc { get; set; }
        public string IndFrt { get; set; }
        public decimal? VlFrt { get; set; }
        public decimal? VlSeg { get; set; }
        public decimal? VlOutDa { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public decimal? VlIpi { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public decimal? VlPisSt { get; set; }
        public decimal? VlCofinsSt { get; set; }
    }

    public class RegistroC101 : RegistroBaseSped
    {
        public RegistroC101() : base("C101") { }
        public decimal? VlFcpUfDest { get; set; }
        public decimal? VlIcmsUfDest { get; set; }
        public decimal? VlIcmsUfRem { get; set; }
    }

    public class RegistroC105 : RegistroBaseSped
    {
        public RegistroC105() : base("C105") { }
        public string Oper { get; set; }
        public string Uf { get; set; }
    }

    public class RegistroC110 : RegistroBaseSped
    {
        public RegistroC110() : base("C110") { }
        public string CodInf { get; set; }
        public string TxtCompl { get; set; }
    }

    public class RegistroC111 : RegistroBaseSped
    {
        public RegistroC111() : base("C111") { }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
    }

    public class RegistroC112 : RegistroBaseSped
    {
        public RegistroC112() : base("C112") { }
        public string CodDa { get; set; }
        public string Uf { get; set; }
        public string NumDa { get; set; }
        public string CodAut { get; set; }
        public decimal? VlDa { get; set; }
        public DateTime? DtVcto { get; set; }
        public DateTime? DtPgto { get; set; }
    }

    public class RegistroC113 : RegistroBaseSped
    {
        public RegistroC113() : base("C113") { }
        public string IndOper { get; set; }
        public string IndEmit { get; set; }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
    }

    public class RegistroC114 : RegistroBaseSped
    {
        public RegistroC114() : base("C114") { }
        public string CodMod { get; set; }
        public string EcfFab { get; set; }
        public string EcfCx { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
    }

    public class RegistroC115 : RegistroBaseSped
    {
        public RegistroC115() : base("C115") { }
        public string IndCarga { get; set; }
        public string CnpjCol { get; set; }
        public string IeCol { get; set; }
        public string CpfCol { get; set; }
        public string CodMunCol { get; set; }
        public string CnpjEntg { get; set; }
        public string IeEntg { get; set; }
        public string CpfEntg { get; set; }
        public string CodMunEntg { get; set; }
    }

    public class RegistroC116 : RegistroBaseSped
    {
        public RegistroC116() : base("C116") { }
        public string CodMod { get; set; }
        public string NrSat { get; set; }
        public string ChvCfe { get; set; }
        public string NumCfe { get; set; }
        public string DtDoc { get; set; }
    }

    public class RegistroC120 : RegistroBaseSped
    {
        public RegistroC120() : base("C120") { }
        public string CodDocImp { get; set; }
        public string NumDocImp { get; set; }
        public decimal? PisImp { get; set; }
        public decimal? CofinsImp { get; set; }
        public string NumAcDraw { get; set; }
    }

    public class RegistroC130 : RegistroBaseSped
    {
        public RegistroC130() : base("C130") { }
        public decimal? VlServNt { get; set; }
        public decimal? VlBcIssqn { get; set; }
        public decimal? VlIssqn { get; set; }
        public decimal? VlBcIrrf { get; set; }
        public decimal? VlIrrf { get; set; }
        public decimal? VlBcPrev { get; set; }
        public decimal? VlPrev { get; set; }
    }

    public class RegistroC140 : RegistroBaseSped
    {
        public RegistroC140() : base("C140") { }
        public string IndEmit { get; set; }
        public string IndTit { get; set; }
        public string DescTit { get; set; }
        public string NumTit { get; set; }
        public string QtdParc { get; set; }
        public decimal? VlTit { get; set; }
    }

    public class RegistroC141 : RegistroBaseSped
    {
        public RegistroC141() : base("C141") { }
        public string NumParc { get; set; }
        public DateTime? DtVcto { get; set; }
        public decimal? VlParc { get; set; }
    }

    public class RegistroC160 : RegistroBaseSped
    {
        public RegistroC160() : base("C160") { }
        public string CodPart { get; set; }
        public string VeicId { get; set; }
        public string QtdVol { get; set; }
        public decimal? PesoBrt { get; set; }
        public decimal? PesoLiq { get; set; }
        public string UfId { get; set; }
    }

    public class RegistroC165 : RegistroBaseSped
    {
        public RegistroC165() : base("C165") { }
        public string CodPart { get; set; }
        public string VeicId { get; set; }
        public string CodAut { get; set; }
        public string NrPasse { get; set; }
        public string Hora { get; set; }
        public decimal? Temper { get; set; }
        public string QtdVol { get; set; }
        public decimal? PesoBrt { get; set; }
        public decimal? PesoLiq { get; set; }
        public string NomMot { get; set; }
        public string Cpf { get; set; }
        public string UfId { get; set; }
    }

    /// <summary>
    /// Holds no lists of the C171 to C180 item children that the library's C170 nests, so a
    /// maintainer must keep parent and child together outside these classes.
    /// </summary>
    public class RegistroC170 : RegistroBaseSped
    {
        public RegistroC170() : base("C170") { }
        public string NumItem { get; set; }
        public string CodItem { get; set; }
        public string DescrCompl { get; set; }
        public decimal? Qtd { get; set; }
        public string Unid { get; set; }
        public decimal? VlItem { get; set; }
        public decimal? VlDesc { get; set; }
        public string IndMov { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public string CodNat { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? AliqSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public string IndApur { get; set; }
        public string CstIpi { get; set; }
        public string CodEnq { get; set; }
        public decimal? VlBcIpi { get; set; }
        public decimal? AliqIpi { get; set; }
        public decimal? VlIpi { get; set; }
        public string CstPis { get; set; }
        public decimal? VlBcPis { get; set; }
        public decimal? AliqPisPerc { get; set; }
        public decimal? QuantBcPis { get; set; }
        public decimal? AliqPisReais { get; set; }
        public decimal? VlPis { get; set; }
        public string CstCofins { get; set; }
        public decimal? VlBcCofins { get; set; }
        public decimal? AliqCofinsPerc { get; set; }
        public decimal? QuantBcCofins { get; set; }
        public decimal? AliqCofinsReais { get; set; }
        public decimal? VlCofins { get; set; }
        public string CodCta { get; set; }
        public decimal? VlAbatNt { get; set; }
    }

    public class RegistroC171 : RegistroBaseSped
    {
        public RegistroC171() : base("C171") { }
        public string NumTanque { get; set; }
        public decimal? Qtde { get; set; }
    }

    public class RegistroC172 : RegistroBaseSped
    {
        public RegistroC172() : base("C172") { }
        public decimal? VlBcIssqn { get; set; }
        public decimal? AliqIssqn { get; set; }
        public decimal? VlIssqn { get; set; }
    }

    public class RegistroC173 : RegistroBaseSped
    {
        public RegistroC173() : base("C173") { }
        public string LoteMed { get; set; }
        public decimal? QtdItem { get; set; }
        public DateTime? DtFab { get; set; }
        public DateTime? DtVal { get; set; }
        public string IndMed { get; set; }
        public string TpProd { get; set; }
        public decimal? VlTabMax { get; set; }
    }

    public class RegistroC174 : RegistroBaseSped
    {
        public RegistroC174() : base("C174") { }
        public string IndArm { get; set; }
        public string NumArm { get; set; }
        public string DescrCompl { get; set; }
    }

    public class RegistroC175 : RegistroBaseSped
    {
        public RegistroC175() : base("C175") { }
        public string IndVeicOper { get; set; }
        public string Cnpj { get; set; }
        public string Uf { get; set; }
        public string ChassiVeic { get; set; }
    }

    public class RegistroC176 : RegistroBaseSped
    {
        public RegistroC176() : base("C176") { }
        public string CodModUltE { get; set; }
        public string NumDocUltE { get; set; }
        public string SerUltE { get; set; }
        public DateTime? DtUltE { get; set; }
        public string CodPartUltE { get; set; }
        public decimal? QuantUltE { get; set; }
        public decimal? VlUnitUltE { get; set; }
        public decimal? VlUnitBcSt { get; set; }
    }

    /// <summary>
    /// Declares no field beyond the register code, while the layout's C177 record carries fields of
    /// its own, so only the code can be read from this stub.
    /// </summary>
    public class RegistroC177 : RegistroBaseSped
    {
        public RegistroC177() : base("C177") { }
    }

    public class RegistroC178 : RegistroBaseSped
    {
        public RegistroC178() : base("C178") { }
        public string ClEnq { get; set; }
        public decimal? VlUnid { get; set; }
        public decimal? QuantPad { get; set; }
    }

    public class RegistroC179 : RegistroBaseSped
    {
        public RegistroC179() : base("C179") { }
        public decimal? BcStOrigDest { get; set; }
        public decimal? IcmsStRep { get; set; }
        public decimal? IcmsStCompl { get; set; }
        public decimal? BcRet { get; set; }
        public decimal? IcmsRet { get; set; }
    }

    public class RegistroC180 : RegistroBaseSped
    {
        public RegistroC180() : base("C180") { }
        public string CodRespRet { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public decimal? VlUnitConv { get; set; }
        public decimal? VlUnitIcmsOpConv { get; set; }
        public decimal? VlUnitBcIcmsStConv { get; set; }
        public decimal? VlUnitIcmsStConv { get; set; }
        public decimal? VlUnitFcpStConv { get; set; }
        public string CodDa { get; set; }
        public string NumDa { get; set; }
    }

    public class RegistroC181 : RegistroBaseSped
    {
        public RegistroC181() : base("C181") { }
        public string CodMotRestCompl { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public string CodModSaida { get; set; }
        public string SerieSaida { get; set; }
        public string EcfFabSaida { get; set; }
        public string NumDocSaida { get; set; }
        public string ChvDfeSaida { get; set; }
        public DateTime? DtDocSaida { get; set; }
        public string NumItemSaida { get; set; }
        public decimal? VlUnitConvSaida { get; set; }
        public decimal? VlUnitIcmsOpEstoqueConvSaida { get; set; }
        public decimal? VlUnitIcmsStEstoqueConvSaida { get; set; }
        public decimal? VlUnitFcpIcmsStEstoqueConvSaida { get; set; }
        public decimal? VlUnitIcmsNaOperacaoConvSaida { get; set; }
        public decimal? VlUnitIcmsOpConvSaida { get; set; }
        public decimal? VlUnitIcmsStConvRest { get; set; }
        public decimal? VlUnitFcpStConvRest { get; set; }
        public decimal? VlUnitIcmsStConvCompl { get; set; }
        public decimal? VlUnitFcpStConvCompl { get; set; }
    }

    public class RegistroC185 : RegistroBaseSped
    {
        public RegistroC185() : base("C185") { }
        public string NumItem { get; set; }
        public string CodItem { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public string CodMotRestCompl { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public decimal? VlUnitConv { get; set; }
        public decimal? VlUnitIcmsNaOperacaoConv { get; set; }
        public decimal? VlUnitIcmsOpConv { get; set; }
        public decimal? VlUnitBcIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitFcpIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStConvRest { get; set; }
        public decimal? VlUnitFcpStConvRest { get; set; }
        public decimal? VlUnitIcmsStConvCompl { get; set; }
        public decimal? VlUnitFcpStConvCompl { get; set; }
    }

    public class RegistroC186 : RegistroBaseSped
    {
        public RegistroC186() : base("C186") { }
        public string NumItem { get; set; }
        public string CodItem { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public string CodMotRestCompl { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public string CodModEntrada { get; set; }
        public string SerieEntrada { get; set; }
        public string NumDocEntrada { get; set; }
        public string ChvDfeEntrada { get; set; }
        public DateTime? DtDocEntrada { get; set; }
        public string NumItemEntrada { get; set; }
        public decimal? VlUnitConvEntrada { get; set; }
        public decimal? VlUnitIcmsOpConvEntrada { get; set; }
        public decimal? VlUnitBcIcmsStConvEntrada { get; set; }
        public decimal? VlUnitIcmsStConvEntrada { get; set; }
        public decimal? VlUnitFcpStConvEntrada { get; set; }
    }

    public class RegistroC190 : RegistroBaseSped
    {
        public RegistroC190() : base("C190") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public decimal? VlRedBc { get; set; }
        public decimal? VlIpi { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroC191 : RegistroBaseSped
    {
        public RegistroC191() : base("C191") { }
        public decimal? VlFcpOp { get; set; }
        public decimal? VlFcpSt { get; set; }
        public decimal? VlFcpRet { get; set; }
    }

    public class RegistroC195 : RegistroBaseSped
    {
        public RegistroC195() : base("C195") { }
        public string CodObs { get; set; }
        public string TxtCompl { get; set; }
    }

    public class RegistroC197 : RegistroBaseSped
    {
        public RegistroC197() : base("C197") { }
        public string CodAj { get; set; }
        public string DescrComplAj { get; set; }
        public string CodItem { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlOutros { get; set; }
    }

    public class RegistroC300 : RegistroBaseSped
    {
        public RegistroC300() : base("C300") { }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDocIni { get; set; }
        public string NumDocFin { get; set; }
        public DateTime? DtDoc { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CodCta { get; set; }
    }

    public class RegistroC310 : RegistroBaseSped
    {
        public RegistroC310() : base("C310") { }
        public string NumDocCanc { get; set; }
    }

    public class RegistroC320 : RegistroBaseSped
    {
        public RegistroC320() : base("C320") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlRedBc { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroC321 : RegistroBaseSped
    {
        public RegistroC321() : base("C321") { }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public string Unid { get; set; }
        public decimal? VlItem { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
    }

    public class RegistroC330 : RegistroBaseSped
    {
        public RegistroC330() : base("C330") { }
        public string CodMotRestCompl { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public decimal? VlUnitConv { get; set; }
        public decimal? VlUnitIcmsNaOperacaoConv { get; set; }
        public decimal? VlUnitIcmsOpConv { get; set; }
        public decimal? VlUnitIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitFcpIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStConvRest { get; set; }
        public decimal? VlUnitFcpStConvRest { get; set; }
        public decimal? VlUnitIcmsStConvCompl { get; set; }
        public decimal? VlUnitFcpStConvCompl { get; set; }
    }

    public class RegistroC350 : RegistroBaseSped
    {
        public RegistroC350() : base("C350") { }
        public string Ser { get; set; }
        public string SubSer { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public string CnpjCpf { get; set; }
        public decimal? VlMerc { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CodCta { get; set; }
    }

    public class RegistroC370 : RegistroBaseSped
    {
        public RegistroC370() : base("C370") { }
        public string NumItem { get; set; }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public string Unid { get; set; }
        public decimal? VlItem { get; set; }
        public decimal? VlDesc { get; set; }
    }

    public class RegistroC380 : RegistroBaseSped
    {
        public RegistroC380() : base("C380") { }
        public string CodMotRestCompl { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public decimal? VlUnitConv { get; set; }
        public decimal? VlUnitIcmsNaOperacaoConv { get; set; }
        public decimal? VlUnitIcmsOpConv { get; set; }
        public decimal? VlUnitIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitFcpIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStConvRest { get; set; }
        public decimal? VlUnitFcpStConvRest { get; set; }
        public decimal? VlUnitIcmsStConvCompl { get; set; }
        public decimal? VlUnitFcpStConvCompl { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
    }

    public class RegistroC390 : RegistroBaseSped
    {
        public RegistroC390() : base("C390") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlRedBc { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroC400 : RegistroBaseSped
    {
        public RegistroC400() : base("C400") { }
        public string CodMod { get; set; }
        public string EcfMod { get; set; }
        public string EcfFab { get; set; }
        public string EcfCx { get; set; }
    }

    public class RegistroC405 : RegistroBaseSped
    {
        public RegistroC405() : base("C405") { }
        public DateTime? DtDoc { get; set; }
        public string Cro { get; set; }
        public string Crz { get; set; }
        public string NumCoofin { get; set; }
        public decimal? GtFin { get; set; }
        public decimal? VlBrt { get; set; }
    }

    public class RegistroC410 : RegistroBaseSped
    {
        public RegistroC410() : base("C410") { }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
    }

    public class RegistroC420 : RegistroBaseSped
    {
        public RegistroC420() : base("C420") { }
        public string CodTotPar { get; set; }
        public decimal? VlrAcumTot { get; set; }
        public string NrTot { get; set; }
        public string DescrNrTot { get; set; }
    }

    public class RegistroC425 : RegistroBaseSped
    {
        public RegistroC425() : base("C425") { }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public string Unid { get; set; }
        public decimal? VlItem { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
    }

    public class RegistroC430 : RegistroBaseSped
    {
        public RegistroC430() : base("C430") { }
        public string CodMotRestCompl { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public decimal? VlUnitConv { get; set; }
        public decimal? VlUnitIcmsNaOperacaoConv { get; set; }
        public decimal? VlUnitIcmsOpConv { get; set; }
        public decimal? VlUnitBcIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitFcpIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStConvRest { get; set; }
        public decimal? VlUnitFcpStConvRest { get; set; }
        public decimal? VlUnitIcmsStConvCompl { get; set; }
        public decimal? VlUnitFcpStConvCompl { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
    }

    public class RegistroC460 : RegistroBaseSped
    {
        public RegistroC460() : base("C460") { }
        public string CodMod { get; set; }
        public string CodSit { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CpfCnpj { get; set; }
        public string NomeAdq { get; set; }
    }

    public class RegistroC465 : RegistroBaseSped
    {
        public RegistroC465() : base("C465") { }
        public string ChvCfe { get; set; }
        public string NumCcf { get; set; }
    }

    public class RegistroC470 : RegistroBaseSped
    {
        public RegistroC470() : base("C470") { }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public decimal? QtdCanc { get; set; }
        public string Unid { get; set; }
        public decimal? VlItem { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
    }

    public class RegistroC480 : RegistroBaseSped
    {
        public RegistroC480() : base("C480") { }
        public string CodMotRestCompl { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public decimal? VlUnitConv { get; set; }
        public decimal? VlUnitIcmsNaOperacaoConv { get; set; }
        public decimal? VlUnitIcmsOpConv { get; set; }
        public decimal? VlUnitBcIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitFcpIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStConvRest { get; set; }
        public decimal? VlUnitFcpStConvRest { get; set; }
        public decimal? VlUnitIcmsStConvCompl { get; set; }
        public decimal? VlUnitFcpStConvCompl { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
    }

    public class RegistroC490 : RegistroBaseSped
    {
        public RegistroC490() : base("C490") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroC500 : RegistroBaseSped
    {
        public RegistroC500() : base("C500") { }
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
        public string ChvDoce { get; set; }
        public string FinDoce { get; set; }
        public string ChvDoceRef { get; set; }
        public string IndDest { get; set; }
        public string CodMunDest { get; set; }
        public string CodCta { get; set; }
    }

    public class RegistroC510 : RegistroBaseSped
    {
        public RegistroC510() : base("C510") { }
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

    public class RegistroC590 : RegistroBaseSped
    {
        public RegistroC590() : base("C590") { }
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

    public class RegistroC591 : RegistroBaseSped
    {
        public RegistroC591() : base("C591") { }
        public decimal? VlFcpOp { get; set; }
        public decimal? VlFcpSt { get; set; }
    }

    public class RegistroC595 : RegistroBaseSped
    {
        public RegistroC595() : base("C595") { }
        public string CodObs { get; set; }
        public string TxtCompl { get; set; }
    }

    public class RegistroC597 : RegistroBaseSped
    {
        public RegistroC597() : base("C597") { }
        public string CodAj { get; set; }
        public string DescrComplAj { get; set; }
        public string CodItem { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlOutros { get; set; }
    }

    public class RegistroC600 : RegistroBaseSped
    {
        public RegistroC600() : base("C600") { }
        public string CodMod { get; set; }
        public string CodMun { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string CodCons { get; set; }
        public string QtdCons { get; set; }
        public string QtdCanc { get; set; }
        public DateTime? DtDoc { get; set; }
        public decimal? VlDoc { get; set; }
        public decimal? VlDesc { get; set; }
        public string Cons { get; set; }
        public decimal? VlForn { get; set; }
        public decimal? VlServNt { get; set; }
        public decimal? VlTerc { get; set; }
        public decimal? VlDa { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
    }

    public class RegistroC601 : RegistroBaseSped
    {
        public RegistroC601() : base("C601") { }
        public string NumDocCanc { get; set; }
    }

    public class RegistroC610 : RegistroBaseSped
    {
        public RegistroC610() : base("C610") { }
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
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CodCta { get; set; }
    }

    public class RegistroC690 : RegistroBaseSped
    {
        public RegistroC690() : base("C690") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlRedBc { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroC700 : RegistroBaseSped
    {
        public RegistroC700() : base("C700") { }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string NroOrdIni { get; set; }
        public string NroOrdFin { get; set; }
        public DateTime? DtDocIni { get; set; }
        public DateTime? DtDocFin { get; set; }
        public string ChvCodDig { get; set; }
    }

    public class RegistroC790 : RegistroBaseSped
    {
        public RegistroC790() : base("C790") { }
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

    public class RegistroC791 : RegistroBaseSped
    {
        public RegistroC791() : base("C791") { }
        public string Uf { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
    }

    public class RegistroC800 : RegistroBaseSped
    {
        public RegistroC800() : base("C800") { }
        public string CodMod { get; set; }
        public string CodSit { get; set; }
        public string NumCfe { get; set; }
        public DateTime? DtDoc { get; set; }
        public decimal? VlCfe { get; set; }
        public decimal? VlPis { get; set; }
        public decimal? VlCofins { get; set; }
        public string CnpjCpf { get; set; }
        public string NrSat { get; set; }
        public string ChvCfe { get; set; }
        public decimal? VlDesc { get; set; }
        public decimal? VlMerc { get; set; }
        public decimal? VlOutDa { get; set; }
        public decimal? VlIcms { get; set; }
        public decimal? VlPisSt { get; set; }
        public decimal? VlCofinsSt { get; set; }
    }

    public class RegistroC810 : RegistroBaseSped
    {
        public RegistroC810() : base("C810") { }
        public string NumItem { get; set; }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public string Unid { get; set; }
        public decimal? VlItem { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
    }

    public class RegistroC815 : RegistroBaseSped
    {
        public RegistroC815() : base("C815") { }
        public string CodMotRestCompl { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public decimal? VlUnitConv { get; set; }
        public decimal? VlUnitIcmsNaOperacaoConv { get; set; }
        public decimal? VlUnitIcmsOpConv { get; set; }
        public decimal? VlUnitIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitFcpIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStConvRest { get; set; }
        public decimal? VlUnitFcpStConvRest { get; set; }
        public decimal? VlUnitIcmsStConvCompl { get; set; }
        public decimal? VlUnitFcpStConvCompl { get; set; }
    }

    public class RegistroC850 : RegistroBaseSped
    {
        public RegistroC850() : base("C850") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroC860 : RegistroBaseSped
    {
        public RegistroC860() : base("C860") { }
        public string CodMod { get; set; }
        public string NrSat { get; set; }
        public DateTime? DtDoc { get; set; }
        public string DocIni { get; set; }
        public string DocFim { get; set; }
    }

    public class RegistroC870 : RegistroBaseSped
    {
        public RegistroC870() : base("C870") { }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public string Unid { get; set; }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
    }

    public class RegistroC880 : RegistroBaseSped
    {
        public RegistroC880() : base("C880") { }
        public string CodMotRestCompl { get; set; }
        public decimal? QuantConv { get; set; }
        public string Unid { get; set; }
        public decimal? VlUnitConv { get; set; }
        public decimal? VlUnitIcmsNaOperacaoConv { get; set; }
        public decimal? VlUnitIcmsOpConv { get; set; }
        public decimal? VlUnitIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitFcpIcmsStEstoqueConv { get; set; }
        public decimal? VlUnitIcmsStConvRest { get; set; }
        public decimal? VlUnitFcpStConvRest { get; set; }
        public decimal? VlUnitIcmsStConvCompl { get; set; }
        public decimal? VlUnitFcpStConvCompl { get; set; }
    }

    public class RegistroC890 : RegistroBaseSped
    {
        public RegistroC890() : base("C890") { }
        public string CstIcms { get; set; }
        public string Cfop { get; set; }
        public decimal? AliqIcms { get; set; }
        public decimal? VlOpr { get; set; }
        public decimal? VlBcIcms { get; set; }
        public decimal? VlIcms { get; set; }
        public string CodObs { get; set; }
    }

    public class RegistroC990 : RegistroBaseSped
    {
        public RegistroC990() : base("C990") { }
        public string QtdLinC { get; set; }
    }
}
