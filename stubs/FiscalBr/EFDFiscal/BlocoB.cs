// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block B), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.BlocoB
{
    /// <summary>
    /// Properties here carry no SpedCampos attributes, unlike the FiscalBr library, which tags each
    /// field with its position, type and size for EscreverCamposSped to read.
    /// </summary>
    public class RegistroB001 : RegistroBaseSped
    {
        public RegistroB001() : base("B001") { }
        public string IndMov { get; set; }
    }

    /// <summary>
    /// Holds no list of B025 child records, unlike the library's B020, which nests its children;
    /// here a B025 is a separate object with nothing tying it to its B020.
    /// </summary>
    public class RegistroB020 : RegistroBaseSped
    {
        public RegistroB020() : base("B020") { }
        public string IndOper { get; set; }
        public string IndEmit { get; set; }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string CodSit { get; set; }
        public string Ser { get; set; }
        public string NumDoc { get; set; }
        public string ChvNfe { get; set; }
        public DateTime? DtDoc { get; set; }
        public string CodMunServ { get; set; }
        public decimal? VlCont { get; set; }
        public decimal? VlMatTerc { get; set; }
        public decimal? VlSub { get; set; }
        public decimal? VlIsntIss { get; set; }
        public decimal? VlDedBc { get; set; }
        public decimal? VlBcIss { get; set; }
        public decimal? VlBcIssRt { get; set; }
        public decimal? VlIssRt { get; set; }
        public decimal? VlIss { get; set; }
        public string CodInfObs { get; set; }
    }

    public class RegistroB025 : RegistroBaseSped
    {
        public RegistroB025() : base("B025") { }
        public decimal? VlContP { get; set; }
        public decimal? VlBcIssP { get; set; }
        public decimal? AliqIss { get; set; }
        public decimal? VlIssP { get; set; }
        public decimal? VlIsntIssP { get; set; }
        public string CodServ { get; set; }
    }

    public class RegistroB030 : RegistroBaseSped
    {
        public RegistroB030() : base("B030") { }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string NumDocIni { get; set; }
        public string NumDocFin { get; set; }
        public DateTime? DtDoc { get; set; }
        public string QtdCanc { get; set; }
        public decimal? VlCont { get; set; }
        public decimal? VlIsntIss { get; set; }
        public decimal? VlBcIss { get; set; }
        public decimal? VlIss { get; set; }
        public string CodInfObs { get; set; }
    }

    public class RegistroB035 : RegistroBaseSped
    {
        public RegistroB035() : base("B035") { }
        public decimal? VlContP { get; set; }
        public decimal? VlBcIssP { get; set; }
        public decimal? AliqIss { get; set; }
        public decimal? VlIssP { get; set; }
        public decimal? VlIsntIssP { get; set; }
        public string CodServ { get; set; }
    }

    public class RegistroB350 : RegistroBaseSped
    {
        public RegistroB350() : base("B350") { }
        public string CodCtd { get; set; }
        public string CtaIss { get; set; }
        public string CtaCosif { get; set; }
        public string QtdOcor { get; set; }
        public string CodServ { get; set; }
        public decimal? VlCont { get; set; }
        public decimal? VlBcIss { get; set; }
        public decimal? AliqIss { get; set; }
        public decimal? VlIss { get; set; }
        public string CodInfObs { get; set; }
    }

    public class RegistroB420 : RegistroBaseSped
    {
        public RegistroB420() : base("B420") { }
        public decimal? VlCont { get; set; }
        public decimal? VlBcIss { get; set; }
        public decimal? AliqIss { get; set; }
        public decimal? VlIsntIss { get; set; }
        public decimal? VlIss { get; set; }
        public string CodServ { get; set; }
    }

    public class RegistroB460 : RegistroBaseSped
    {
        public RegistroB460() : base("B460") { }
        public string IndDed { get; set; }
        public decimal? VlDed { get; set; }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
        public string CodInfObs { get; set; }
        public string IndObr { get; set; }
    }

    public class RegistroB470 : RegistroBaseSped
    {
        public RegistroB470() : base("B470") { }
        public decimal? VlCont { get; set; }
        public decimal? VlMatTerc { get; set; }
        public decimal? VlMatProp { get; set; }
        public decimal? VlSub { get; set; }
        public decimal? VlIsnt { get; set; }
        public decimal? VlDedBc { get; set; }
        public decimal? VlBcIss { get; set; }
        public decimal? VlBcIssRt { get; set; }
        public decimal? VlIss { get; set; }
        public decimal? VlIssRt { get; set; }
        public decimal? VlDed { get; set; }
        public decimal? VlIssRec { get; set; }
        public decimal? VlIssSt { get; set; }
        public decimal? VlIssRecUni { get; set; }
    }

    public class RegistroB500 : RegistroBaseSped
    {
        public RegistroB500() : base("B500") { }
        public decimal? VlRec { get; set; }
        public string QtdProf { get; set; }
        public decimal? VlOr { get; set; }
    }

    public class RegistroB510 : RegistroBaseSped
    {
        public RegistroB510() : base("B510") { }
        public string IndProf { get; set; }
        public string IndEsc { get; set; }
        public string IndSoc { get; set; }
        public string Cpf { get; set; }
        public string Nome { get; set; }
    }

    public class RegistroB990 : RegistroBaseSped
    {
        public RegistroB990() : base("B990") { }
        public string QtdLinB { get; set; }
    }
}
