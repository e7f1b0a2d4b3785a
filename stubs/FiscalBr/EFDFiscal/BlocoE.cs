// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block E), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.BlocoE
{
    public class RegistroE001 : RegistroBaseSped
    {
        public RegistroE001() : base("E001") { }
        public string IndMov { get; set; }
    }

    public class RegistroE100 : RegistroBaseSped
    {
        public RegistroE100() : base("E100") { }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFin { get; set; }
    }

    public class RegistroE110 : RegistroBaseSped
    {
        public RegistroE110() : base("E110") { }
        public decimal? VlTotDebitos { get; set; }
        public decimal? VlAjDebitos { get; set; }
        public decimal? VlTotAjDebitos { get; set; }
        public decimal? VlEstornosCred { get; set; }
        public decimal? VlTotCreditos { get; set; }
        public decimal? VlAjCreditos { get; set; }
        public decimal? VlTotAjCreditos { get; set; }
        public decimal? VlEstornosDeb { get; set; }
        public decimal? VlSldCredorAnt { get; set; }
        public decimal? VlSldApurado { get; set; }
        public decimal? VlTotDed { get; set; }
        public decimal? VlIcmsRecolher { get; set; }
        public decimal? VlSldCredorTransportar { get; set; }
        public decimal? DebEsp { get; set; }
    }

    public class RegistroE111 : RegistroBaseSped
    {
        public RegistroE111() : base("E111") { }
        public string CodAjApur { get; set; }
        public string DescrComplAj { get; set; }
        public decimal? VlAjApur { get; set; }
    }

    public class RegistroE112 : RegistroBaseSped
    {
        public RegistroE112() : base("E112") { }
        public string NumDa { get; set; }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
        public string Proc { get; set; }
        public string TxtCompl { get; set; }
    }

    public class RegistroE113 : RegistroBaseSped
    {
        public RegistroE113() : base("E113") { }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public string CodItem { get; set; }
        public decimal? VlAjItem { get; set; }
        public string ChvDocE { get; set; }
    }

    public class RegistroE115 : RegistroBaseSped
    {
        public RegistroE115() : base("E115") { }
        public string CodInfAdic { get; set; }
        public decimal? VlInfAdic { get; set; }
        public string DescrComplAj { get; set; }
    }

    public class RegistroE116 : RegistroBaseSped
    {
        public RegistroE116() : base("E116") { }
        public string CodOr { get; set; }
        public decimal? VlOr { get; set; }
        public DateTime? DtVcto { get; set; }
        public string CodRec { get; set; }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
        public string TxtCompl { get; set; }
        public string MesRef { get; set; }
    }

    public class RegistroE200 : RegistroBaseSped
    {
        public RegistroE200() : base("E200") { }
        public string Uf { get; set; }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFin { get; set; }
    }

    public class RegistroE210 : RegistroBaseSped
    {
        public RegistroE210() : base("E210") { }
        public string IndMovSt { get; set; }
        public decimal? VlSldCredAntSt { get; set; }
        public decimal? VlDevolSt { get; set; }
        public decimal? VlRessarcSt { get; set; }
        public decimal? VlOutCredSt { get; set; }
        public decimal? VlAjCreditosSt { get; set; }
        public decimal? VlRetencaoSt { get; set; }
        public decimal? VlOutDebSt { get; set; }
        public decimal? VlAjDebitosSt { get; set; }
        public decimal? VlSldDevAntSt { get; set; }
        public decimal? VlDeducoesSt { get; set; }
        public decimal? VlIcmsRecolSt { get; set; }
        public decimal? VlSldCredStTransportar { get; set; }
        public decimal? DebEspSt { get; set; }
    }

    public class RegistroE220 : RegistroBaseSped
    {
        public RegistroE220() : base("E220") { }
        public string CodAjApur { get; set; }
        public string DescrComplAj { get; set; }
        public decimal? VlAjApur { get; set; }
    }

    public class RegistroE230 : RegistroBaseSped
    {
        public RegistroE230() : base("E230") { }
        public string NumDa { get; set; }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
        public string TxtCompl { get; set; }
    }

    public class RegistroE240 : RegistroBaseSped
    {
        public RegistroE240() : base("E240") { }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public string CodItem { get; set; }
        public decimal? VlAjItem { get; set; }
    }

    public class RegistroE250 : RegistroBaseSped
    {
        public RegistroE250() : base("E250") { }
        public string CodOr { get; set; }
        public decimal? VlOr { get; set; }
        public DateTime? DtVcto { get; set; }
        public string CodRec { get; set; }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
        public string TxtCompl { get; set; }
        public string MesRef { get; set; }
    }

    public class RegistroE300 : RegistroBaseSped
    {
        public RegistroE300() : base("E300") { }
        public string Uf { get; set; }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFin { get; set; }
    }

    public class RegistroE310 : RegistroBaseSped
    {
        public RegistroE310() : base("E310") { }
        public string IndMovDifal { get; set; }
        public decimal? VlSldCredAntDifal { get; set; }
        public decimal? VlTotDebitosDifal { get; set; }
        public decimal? VlOutDebDifal { get; set; }
        public decimal? VlTotCreditosDifal { get; set; }
        public decimal? VlOutCredDifal { get; set; }
        public decimal? VlSldDevAntDifal { get; set; }
        public decimal? VlDeducoesDifal { get; set; }
        public decimal? VlRecol { get; set; }
        public decimal? VlSldCredTransportar { get; set; }
        public decimal? DebEspDifal { get; set; }
        public decimal? VlSldCredAntFcp { get; set; }
        public decimal? VlTotDebFcp { get; set; }
        public decimal? VlOutDebFcp { get; set; }
        public decimal? VlTotCredFcp { get; set; }
        public decimal? VlOutCredFcp { get; set; }
        public decimal? VlSldDevAntFcp { get; set; }
        public decimal? VlDeducoesFcp { get; set; }
        public decimal? VlRecolFCP { get; set; }
        public decimal? VlSldCredTransportarFcp { get; set; }
        public decimal? DebEspFcp { get; set; }
    }

    public class RegistroE311 : RegistroBaseSped
    {
        public RegistroE311() : base("E311") { }
        public string CodAjApur { get; set; }
        public string DescrComplAj { get; set; }
        public decimal? VlAjApur { get; set; }
    }

    public class RegistroE312 : RegistroBaseSped
    {
        public RegistroE312() : base("E312") { }
        public string NumDa { get; set; }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
        public string TxtCompl { get; set; }
    }

    public class RegistroE313 : RegistroBaseSped
    {
        public RegistroE313() : base("E313") { }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public string ChvDocE { get; set; }
        public DateTime? DtDoc { get; set; }
        public string CodItem { get; set; }
        public decimal? VlAjItem { get; set; }
    }

    public class RegistroE316 : RegistroBaseSped
    {
        public RegistroE316() : base("E316") { }
        public string CodOr { get; set; }
        public decimal? VlOr { get; set; }
        public DateTime? DtVcto { get; set; }
        public string CodRec { get; set; }
        public string NumProc { get; set; }
        public string IndProc { get; set; }
        public string TxtCompl { get; set; }
        public string MesRef { get; set; }
    }

    public class RegistroE500 : RegistroBaseSped
    {
        public RegistroE500() : base("E500") { }
        public string IndApur { get; set; }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFin { get; set; }
    }

    public class RegistroE510 : RegistroBaseSped
    {
        public RegistroE510() : base("E510") { }
        public string Cfop { get; set; }
        public string CstIpi { get; set; }
        public decimal? VlContIpi { get; set; }
        public decimal? VlBcIpi { get; set; }
        public decimal? VlIpi { get; set; }
    }

    public class RegistroE520 : RegistroBaseSped
    {
        public RegistroE520() : base("E520") { }
        public decimal? VlSdAntIpi { get; set; }
        public decimal? VlDebIpi { get; set; }
        public decimal? VlCredIpi { get; set; }
        public decimal? VlOdIpi { get; set; }
        public decimal? VlOcIpi { get; set; }
        public decimal? VlScIpi { get; set; }
        public decimal? VlSdIpi { get; set; }
    }

    public class RegistroE530 : RegistroBaseSped
    {
        public RegistroE530() : base("E530") { }
        public string IndAj { get; set; }
        public decimal? VlAj { get; set; }
        public string CodAj { get; set; }
        public string IndDoc { get; set; }
        public string NumDoc { get; set; }
        public string DescrAj { get; set; }
    }

    public class RegistroE531 : RegistroBaseSped
    {
        public RegistroE531() : base("E531") { }
        public string CodPart { get; set; }
        public string CodMod { get; set; }
        public string Ser { get; set; }
        public string Sub { get; set; }
        public string NumDoc { get; set; }
        public DateTime? DtDoc { get; set; }
        public string CodItem { get; set; }
        public decimal? VlAjItem { get; set; }
        public string ChvNfe { get; set; }
    }

    public class RegistroE990 : RegistroBaseSped
    {
        public RegistroE990() : base("E990") { }
        public string QtdLinE { get; set; }
    }
}
