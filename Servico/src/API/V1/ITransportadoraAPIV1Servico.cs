/*
 * Declares writes of one TransportadorAPI or a list of them,
 * ConsisteGravaRetornaCodigoTransportadora, which returns a string, and a full and a
 * TransportadorResumido listing, neither of which has an out value.
 */
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
    public interface ITransportadoraAPIV1Servico : IServicoAPIBase<TransportadorAPI, Transportadora>
    {
		bool GravaListaTransportares(List<TransportadorAPI> listaGravar);

		bool GravaTransportador(TransportadorAPI transportadorApi);

		string ConsisteGravaRetornaCodigoTransportadora(TransportadorAPI transportadorApi);

		List<TransportadorAPI> ListarTransportadores();

		List<TransportadorResumido> ListarTransportadoresResumido();
	}
}
