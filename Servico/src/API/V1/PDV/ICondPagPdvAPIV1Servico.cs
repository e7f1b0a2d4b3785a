/*
 * Declares conversion of one CondicaoPagamento, or a list of them, into CondPagPdvAPI. It also
 * declares a full listing and a ListarAPartirLogg listing, and both return a long through their
 * out parameter.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1.PDV
{
	public interface ICondPagPdvAPIV1Servico : IServicoAPIBase<CondPagPdvAPI, CondicaoPagamento>
	{
		List<CondPagPdvAPI> ConverteCondPag(List<CondicaoPagamento> listaCondPagConverter);

		CondPagPdvAPI ConverteCondPag(CondicaoPagamento condPagConverter);

		List<CondPagPdvAPI> Listar(out long ultimoNumeroAtualizar);

		List<CondPagPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
	}
}
