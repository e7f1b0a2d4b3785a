// Stands in for the FiscalBr library's value helpers, which NuGet does not serve here: the
// conversions the data layer calls on record fields.
using System;

namespace FiscalBr.Common
{
    public static class Utils
    {
        public static string ToString(object valor)
        {
            return valor == null ? null : Convert.ToString(valor);
        }

        public static DateTime? ToDateTime(object valor)
        {
            return valor == null ? null : Convert.ToDateTime(valor);
        }
    }
}
