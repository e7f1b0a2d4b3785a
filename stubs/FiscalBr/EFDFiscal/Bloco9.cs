// Stands in for the FiscalBr library (SPED EFD ICMS/IPI records of block 9), which NuGet does not
// serve here: the records and fields the data layer reads, declared in the layout's field order,
// which is the order EscreverCamposSped writes them in.
using System;
using FiscalBr.Common.Sped;

namespace FiscalBr.EFDFiscal.Bloco9
{
    public class Registro9001 : RegistroBaseSped
    {
        public Registro9001() : base("9001") { }
        public string IndMov { get; set; }
    }

    public class Registro9900 : RegistroBaseSped
    {
        public Registro9900() : base("9900") { }
        public string RegBlc { get; set; }
        public string QtdRegBlc { get; set; }
    }

    public class Registro9990 : RegistroBaseSped
    {
        public Registro9990() : base("9990") { }
        public string QtdLin9 { get; set; }
    }

    public class Registro9999 : RegistroBaseSped
    {
        public Registro9999() : base("9999") { }
        public string QtdLin { get; set; }
    }
}
