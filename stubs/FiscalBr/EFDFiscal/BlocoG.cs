// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block G), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.BlocoG
{
    public class RegistroG001 : RegistroBaseSped
    {
        public RegistroG001() : base("G001") { }
        public string IndMov { get; set; }
    }

    public class RegistroG110 : RegistroBaseSped
    {
        public RegistroG110() : base("G110") { }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFin { get; set; }
        public decimal? SaldoInIcms { get; set; }
        public decimal? SomParc { get; set; }
        public decimal? VlTribExp { get; set; }
        public decimal? VlTotal { get; set; }
        public decimal? IndPerSai { get; set; }
        public decimal? IcmsAprop { get; set; }
        public decimal? SomIcmsOc { get; set; }
    }

    public class RegistroG125 : RegistroBaseSped
    {
        public RegistroG125() : base("G125") { }
        public string CodIndBem { get; set; }
        public DateTime? DtMov { get; set; }
        public string TipoMov { get; set; }
        public decimal? VlImobIcmsOp { get; set; }
        public decimal? VlImobIcmsSt { get; set; }
        public decimal? VlImobIcmsFrt { get; set; }
        public decimal? VlImobIcmsDif { get; set; }
        public string NumParc { get; set; }
        public decimal? VlParcPass { get; set; }
    }

    public class RegistroG126 : RegistroBaseSped
    {
        public RegistroG126() : base("G126") { }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFin { get; set; }
        public string NumParc { get; set; }
        public decimal? VlParcPass { get; set; }
        public decimal? VlTribOc { get; set; }
        public decimal? VlTotal { get; set; }
        public decimal? IndPerSai { get; set; }
        public decimal? VlParcAprop { get; set; }
    }

    public class RegistroG140 : RegistroBaseSped
    {
        public RegistroG140() : base("G140") { }
        public string NumItem { get; set; }
        public string CodItem { get; set; }
        public decimal? Qtde { get; set; }
        public string Unid { get; set; }
        public decimal? VlIcmsOpAplicado { get; set; }
        public decimal? VlIcmsStAplicado { get; set; }
        public decimal? VlIcmsFrtAplicado { get; set; }
        public decimal? VlIcmsDifAplicado { get; set; }
    }

    public class RegistroG990 : RegistroBaseSped
    {
        public RegistroG990() : base("G990") { }
        public string QtdLinG { get; set; }
    }
}
