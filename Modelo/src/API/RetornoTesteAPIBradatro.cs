/*
 * Carries a Result value and a text message together as one settable return object.
 */
using Modelo._Util;

namespace Modelo.API
{
    public class RetornoTesteAPIBradatro
    {
        #region "Propriedades"
        public Result Resultado { get; set; }
        public string Mensagem { get; set; }
        #endregion

    }
}
