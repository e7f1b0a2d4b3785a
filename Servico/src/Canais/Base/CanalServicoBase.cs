/*
 * Base for channel synchronisation services. It keeps the channel and the entity being
 * synchronised, and gives each pair its own ServicoBase name. The name is "Canal", then the enum
 * member's name, then canal.Id: entity X on channel 7 gives "CanalX7". A null canal throws before
 * the constructor body runs.
 */
using DfeClient.Canal.Base;
using Modelo.Comercial;
using Modelo.Pesquisa;
using Modelo._Util;
using Modelo._Util.Enums;
using Persistencia.Comercial;
using Persistencia.Configuracao;
using Servico.Base;

namespace Servico.Canais.Base
{
    public abstract class CanalServicoBase : ServicoBase
    {
        /// <summary>
        /// Set only by the constructor, because the setter is private.
        /// </summary>
        internal Canal Canal { get; private set; }
        internal EnumCanalEntidadeSincronizacao EntidadeSincronizacao { get; private set; }        

        public CanalServicoBase(Canal canal, EnumCanalEntidadeSincronizacao entidade, bool gravaErrosEmLog = true, bool gravaAlertasEmLog = true, bool gravaSucessosEmLog = true)
            : base($"Canal{entidade}{canal.Id}", gravaErrosEmLog, gravaAlertasEmLog, gravaSucessosEmLog)
        {
            Canal = canal;
            EntidadeSincronizacao = entidade;            
        }
    }
}
