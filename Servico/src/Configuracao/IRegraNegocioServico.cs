using Modelo.Configuracao;
using System.Collections.Generic;

namespace Servico.Configuracao
{
    /// <summary>
    /// Servico de regras de negocio
    /// </summary>
    public interface IRegraNegocioServico
    {
        /// <summary>
        /// Returns the business-rule defaults for MV documents.
        /// </summary>
        List<RegraNegocio> ListarDefautsMV();
        /// <summary>
        /// Returns the business-rule defaults for orders.
        /// </summary>
        List<RegraNegocio> ListarDefautsPedido();
    }
}
