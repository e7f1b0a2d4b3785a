// Stands in for the FiscalBr library's SPED writer, which NuGet does not serve here: writes a
// record as its |REG|field|...| line, fields in the order the record class declares them (the
// layout's order), decimals with a comma, dates as ddMMyyyy, empty fields for null values.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace FiscalBr.Common.Sped
{
    public static class EscreverCamposSped
    {
        public static string EscreverCampos(RegistroBaseSped registro)
        {
            var campos = registro.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .OrderBy(p => p.MetadataToken)
                .Select(p => Formatar(p.GetValue(registro, null)));
            return "|" + registro.Reg + "|" + string.Concat(campos.Select(c => c + "|"));
        }

        private static string Formatar(object valor)
        {
            switch (valor)
            {
                case null:
                    return string.Empty;
                case DateTime data:
                    return data.ToString("ddMMyyyy", CultureInfo.InvariantCulture);
                case decimal numero:
                    return numero.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                default:
                    return Convert.ToString(valor, CultureInfo.InvariantCulture);
            }
        }
    }
}
