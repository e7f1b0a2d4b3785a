using System.Reflection;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual.Tipos;

namespace TortaVio._Util
{
    /// <summary>
    /// Reads ST fields by property name, so any ICMS variant that lacks the field simply yields
    /// zero.
    /// </summary>
    public static class IcmsExtensions
    {
        /// <summary>
        /// Tenta extrair a alíquota de IVA/MVA diretamente do objeto tipado.
        /// </summary>
        public static decimal GetIcmsIvaValue(this ICMSBasico icms)
        {
            return GetPropDecimalValue(icms, "pMVAST");
        }

        public static decimal GetIcmsStPercent(this ICMSBasico icms)
        {
            return GetPropDecimalValue(icms, "pICMSST");
        }

        // Método auxiliar isolado para evitar repetição de código
        private static decimal GetPropDecimalValue(object instance, string propName)
        {
            // Any failure, such as a getter that throws, yields zero, so a missing field and a
            // real zero look the same to callers.
            try
            {
                var prop = instance.GetType().GetProperty(propName, BindingFlags.Public | BindingFlags.Instance);
                if (prop != null)
                {
                    // Unboxing to decimal? throws if the property is not decimal; the catch then
                    // returns zero.
                    var val = (decimal?)prop.GetValue(instance, null);
                    // Valor nulo resulta em zero
                    return val.GetValueOrDefault();
                }
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
