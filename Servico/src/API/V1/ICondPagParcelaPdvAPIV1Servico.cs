/*
 * Declares conversion of CondicaoPagamentoParcela records, one at a time or as a list, into
 * CondPagParcelaPdvAPI. It also declares a full listing and a ListarAPartirLogg listing. The long
 * out value of either has the type ListarAPartirLogg takes as ultimoNumeroProcessado, so the calls
 * can be chained.
 */
using Servico.Base;
using System.Collections.Generic;
using Modelo.API.V1;
using Modelo.Cadastro;

namespace Servico.API.V1
{
	public interface ICondPagParcelaPdvAPIV1Servico : IServicoAPIBase<CondPagParcelaPdvAPI, CondicaoPagamentoParcela>
	{
		List<CondPagParcelaPdvAPI> ConverteCondicaoPagamentoParcela(List<CondicaoPagamentoParcela> listaCondPagParcelaesConverter);

		CondPagParcelaPdvAPI ConverteCondicaoPagamentoParcela(CondicaoPagamentoParcela condicaoPagamentoParcelaConverter);

		List<CondPagParcelaPdvAPI> Listar(out long ultimoNumeroAtualizar);

		List<CondPagParcelaPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
	}
}
