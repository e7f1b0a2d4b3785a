// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block 0), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.Bloco0
{
    /// <summary>
    /// Each record holds only its fields as plain properties, without the attributes in which
    /// FiscalBr gives each field its number, type and size, so nothing here bounds or pads a value
    /// before it is written.
    /// </summary>
    public class Registro0000 : RegistroBaseSped
    {
        public Registro0000() : base("0000") { }
        public string CodVer { get; set; }
        public string CodFin { get; set; }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFin { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string Uf { get; set; }
        public string Ie { get; set; }
        public string CodMun { get; set; }
        public string Im { get; set; }
        public string Suframa { get; set; }
        public string IndPerfil { get; set; }
        public string IndAtiv { get; set; }
    }

    public class Registro0001 : RegistroBaseSped
    {
        public Registro0001() : base("0001") { }
        public string IndMov { get; set; }
    }

    public class Registro0002 : RegistroBaseSped
    {
        public Registro0002() : base("0002") { }
        public string ClasEstabInd { get; set; }
    }

    public class Registro0005 : RegistroBaseSped
    {
        public Registro0005() : base("0005") { }
        public string Fantasia { get; set; }
        public string Cep { get; set; }
        public string End { get; set; }
        public string Num { get; set; }
        public string Compl { get; set; }
        public string Bairro { get; set; }
        public string Fone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }

    public class Registro0015 : RegistroBaseSped
    {
        public Registro0015() : base("0015") { }
        public string UfSt { get; set; }
        public string IeSt { get; set; }
    }

    public class Registro0100 : RegistroBaseSped
    {
        public Registro0100() : base("0100") { }
        public string Nome { get; set; }
        public string Cpf { get; set; }
        public string Crc { get; set; }
        public string Cnpj { get; set; }
        public string Cep { get; set; }
        public string End { get; set; }
        public string Num { get; set; }
        public string Compl { get; set; }
        public string Bairro { get; set; }
        public string Fone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string CodMun { get; set; }
    }

    public class Registro0150 : RegistroBaseSped
    {
        public Registro0150() : base("0150") { }
        public string CodPart { get; set; }
        public string Nome { get; set; }
        public string CodPais { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string Ie { get; set; }
        public string CodMun { get; set; }
        public string Suframa { get; set; }
        public string End { get; set; }
        public string Num { get; set; }
        public string Compl { get; set; }
        public string Bairro { get; set; }
    }

    public class Registro0175 : RegistroBaseSped
    {
        public Registro0175() : base("0175") { }
        public DateTime? DtAlt { get; set; }
        public string NrCampo { get; set; }
        public string ContAnt { get; set; }
    }

    public class Registro0190 : RegistroBaseSped
    {
        public Registro0190() : base("0190") { }
        public string Unid { get; set; }
        public string Descr { get; set; }
    }

    public class Registro0200 : RegistroBaseSped
    {
        public Registro0200() : base("0200") { }
        public string CodItem { get; set; }
        public string DescrItem { get; set; }
        public string CodBarra { get; set; }
        public string CodAntItem { get; set; }
        public string UnidInv { get; set; }
        public string TipoItem { get; set; }
        public string CodNcm { get; set; }
        public string ExIpi { get; set; }
        public string CodGen { get; set; }
        public string CodLst { get; set; }
        public decimal? AliqIcms { get; set; }
        public string Cest { get; set; }
    }

    public class Registro0205 : RegistroBaseSped
    {
        public Registro0205() : base("0205") { }
        public string DescrAntItem { get; set; }
        public DateTime? DtIni { get; set; }
        public DateTime? DtFim { get; set; }
        public string CodAntItem { get; set; }
    }

    public class Registro0206 : RegistroBaseSped
    {
        public Registro0206() : base("0206") { }
        public string CodComb { get; set; }
    }

    public class Registro0210 : RegistroBaseSped
    {
        public Registro0210() : base("0210") { }
        public string CodItemComp { get; set; }
        public decimal? QtdComp { get; set; }
        public decimal? Perda { get; set; }
    }

    public class Registro0220 : RegistroBaseSped
    {
        public Registro0220() : base("0220") { }
        public string UnidConv { get; set; }
        public decimal? FatConv { get; set; }
    }

    public class Registro0300 : RegistroBaseSped
    {
        public Registro0300() : base("0300") { }
        public string CodIndBem { get; set; }
        public string IdentMerc { get; set; }
        public string DescrItem { get; set; }
        public string CodPrnc { get; set; }
        public string CodCta { get; set; }
        public string NrParc { get; set; }
    }

    public class Registro0305 : RegistroBaseSped
    {
        public Registro0305() : base("0305") { }
        public string CodCcus { get; set; }
        public string Func { get; set; }
        public string VidaUtil { get; set; }
    }

    public class Registro0400 : RegistroBaseSped
    {
        public Registro0400() : base("0400") { }
        public string CodNat { get; set; }
        public string DescrNat { get; set; }
    }

    public class Registro0450 : RegistroBaseSped
    {
        public Registro0450() : base("0450") { }
        public string CodInf { get; set; }
        public string Txt { get; set; }
    }

    public class Registro0460 : RegistroBaseSped
    {
        public Registro0460() : base("0460") { }
        public string CodObs { get; set; }
        public string Txt { get; set; }
    }

    public class Registro0500 : RegistroBaseSped
    {
        public Registro0500() : base("0500") { }
        public DateTime? DtAlt { get; set; }
        public string CodNatCc { get; set; }
        public string IndCta { get; set; }
        public string Nivel { get; set; }
        public string CodCta { get; set; }
        public string NomeCta { get; set; }
    }

    public class Registro0600 : RegistroBaseSped
    {
        public Registro0600() : base("0600") { }
        public DateTime? DtAlt { get; set; }
        public string CodCcus { get; set; }
        public string Ccus { get; set; }
    }

    public class Registro0990 : RegistroBaseSped
    {
        public Registro0990() : base("0990") { }
        public string QtdLin0 { get; set; }
    }
}
