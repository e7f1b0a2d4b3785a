// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block K), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.BlocoK
{
    public class RegistroK001 : RegistroBaseSped
    {
        public RegistroK001() : base("K001") { }
        public string IndMov { get; set; }
    }

    public class RegistroK100 : RegistroBaseSped
    {
        public RegistroK100() : base("K100") { }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFin { get; set; }
    }

    public class RegistroK200 : RegistroBaseSped
    {
        public RegistroK200() : base("K200") { }
        public DateTime? DtEst { get; set; }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public string IndEst { get; set; }
        public string CodPart { get; set; }
    }

    public class RegistroK210 : RegistroBaseSped
    {
        public RegistroK210() : base("K210") { }
        public DateTime? DtIniOS { get; set; }
        public DateTime? DtFinOS { get; set; }
        public string CodDocOS { get; set; }
        public string CodItemOri { get; set; }
        public decimal? QtdOri { get; set; }
    }

    public class RegistroK215 : RegistroBaseSped
    {
        public RegistroK215() : base("K215") { }
        public string CodItemDes { get; set; }
        public decimal? QtdDes { get; set; }
    }

    public class RegistroK220 : RegistroBaseSped
    {
        public RegistroK220() : base("K220") { }
        public DateTime? DtMov { get; set; }
        public string CodItemOri { get; set; }
        public string CodItemDest { get; set; }
        public decimal? QtdOri { get; set; }
        public decimal? QtdDest { get; set; }
    }

    public class RegistroK230 : RegistroBaseSped
    {
        public RegistroK230() : base("K230") { }
        public DateTime? DtIniOp { get; set; }
        public DateTime? DtFinOp { get; set; }
        public string CodDocOp { get; set; }
        public string CodItem { get; set; }
        public decimal? QtdEnc { get; set; }
    }

    public class RegistroK235 : RegistroBaseSped
    {
        public RegistroK235() : base("K235") { }
        public DateTime? DtSaida { get; set; }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public string CodInsSubst { get; set; }
    }

    public class RegistroK250 : RegistroBaseSped
    {
        public RegistroK250() : base("K250") { }
        public DateTime? DtProd { get; set; }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
    }

    public class RegistroK255 : RegistroBaseSped
    {
        public RegistroK255() : base("K255") { }
        public DateTime? DtCons { get; set; }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
        public string CodInsSubst { get; set; }
    }

    public class RegistroK260 : RegistroBaseSped
    {
        public RegistroK260() : base("K260") { }
        public string CodOpOS { get; set; }
        public string CodItem { get; set; }
        public DateTime? DtSaida { get; set; }
        public decimal? QtdSaida { get; set; }
        public DateTime? DtRet { get; set; }
        public decimal? QtdRet { get; set; }
    }

    public class RegistroK265 : RegistroBaseSped
    {
        public RegistroK265() : base("K265") { }
        public string CodItem { get; set; }
        public decimal? QtdCons { get; set; }
        public decimal? QtdRet { get; set; }
    }

    public class RegistroK270 : RegistroBaseSped
    {
        public RegistroK270() : base("K270") { }
        public DateTime? DtIniAP { get; set; }
        public DateTime? DtFinAP { get; set; }
        public string CodOpOs { get; set; }
        public string CodItem { get; set; }
        public decimal? QtdCorPos { get; set; }
        public decimal? QtdCorNeg { get; set; }
        public string Origem { get; set; }
    }

    public class RegistroK275 : RegistroBaseSped
    {
        public RegistroK275() : base("K275") { }
        public string CodItem { get; set; }
        public decimal? QtdCorPos { get; set; }
        public decimal? QtdCorNeg { get; set; }
    }

    public class RegistroK280 : RegistroBaseSped
    {
        public RegistroK280() : base("K280") { }
        public DateTime? DtEst { get; set; }
        public string CodItem { get; set; }
        public decimal? QtdCorPos { get; set; }
        public decimal? QtdCorNeg { get; set; }
        public string IndEst { get; set; }
        public string CodPart { get; set; }
    }

    public class RegistroK290 : RegistroBaseSped
    {
        public RegistroK290() : base("K290") { }
        public DateTime? DtIniOp { get; set; }
        public DateTime? DtFinOp { get; set; }
        public string CodDocOp { get; set; }
    }

    public class RegistroK291 : RegistroBaseSped
    {
        public RegistroK291() : base("K291") { }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
    }

    public class RegistroK292 : RegistroBaseSped
    {
        public RegistroK292() : base("K292") { }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
    }

    public class RegistroK300 : RegistroBaseSped
    {
        public RegistroK300() : base("K300") { }
        public DateTime? DtProd { get; set; }
    }

    public class RegistroK301 : RegistroBaseSped
    {
        public RegistroK301() : base("K301") { }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
    }

    public class RegistroK302 : RegistroBaseSped
    {
        public RegistroK302() : base("K302") { }
        public string CodItem { get; set; }
        public decimal? Qtd { get; set; }
    }

    public class RegistroK990 : RegistroBaseSped
    {
        public RegistroK990() : base("K990") { }
        public string QtdLinK { get; set; }
    }
}
