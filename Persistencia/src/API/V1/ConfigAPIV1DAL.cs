/*
 * Passes the fixed name "ConfigAPIv1" to the inherited configuration-file base and adds nothing
 * else.
 */
namespace Persistencia.API.V1
{
    using Persistencia.Base;

    public class ConfigAPIV1DAL : ArquivoConfigBase
    {
        #region Construtores
        public ConfigAPIV1DAL() : base("ConfigAPIv1") { }
        #endregion
    }
}
