// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block H), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.BlocoH
{
    public class RegistroH001 : RegistroBaseSped
    {
        public RegistroH001() : base("H001") { }
        public string IndMov { get; set; }
    }

    public class RegistroH005 : RegistroBaseSped
    {
        public RegistroH005() : base("H005") { }
        public DateTime? DtInv { get; set; }
        public decimal? VlInv { get; set; }
        public string MotInv { get; set; }
    }

    public class RegistroH010 : RegistroBaseSped
    {
        public RegistroH010() : base("H010") { }
        public string CodItem { get; set; }
        public string Unid { get; set; }
        public decimal? Qtd { get; set; }
        public decimal? VlUnit { get; set; }
        public decimal? VlItem { get; set; }
        public string IndProp { get; set; }
        public string CodPart { get; set; }
        public string TxtCompl { get; set; }
        public string CodCta { get; set; }
        public decimal? VlItemIr { get; set; }
    }

    public class RegistroH020 : RegistroBaseSped
    {
        public RegistroH020() : base("H020") { }
        public string CstIcms { get; set; }
        public decimal? BcIcms { get; set; }
        public decimal? VlIcms { get; set; }
    }

    public class RegistroH030 : RegistroBaseSped
    {
        public RegistroH030() : base("H030") { }
        public decimal? VlIcmsOp { get; set; }
        public decimal? VlBcIcmsSt { get; set; }
        public decimal? VlIcmsSt { get; set; }
        public decimal? VlFcp { get; set; }
    }

    public class RegistroH990 : RegistroBaseSped
    {
        public RegistroH990() : base("H990") { }
        public string QtdLinH { get; set; }
    }
}
