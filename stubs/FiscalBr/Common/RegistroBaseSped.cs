// Stands in for the FiscalBr library (base of every SPED EFD record), which NuGet does not serve
// here. Reg holds the record's code, the first field of its line.
namespace FiscalBr.Common.Sped
{
    public abstract class RegistroBaseSped
    {
        protected RegistroBaseSped(string reg)
        {
            Reg = reg;
        }

        public string Reg { get; set; }
    }
}
