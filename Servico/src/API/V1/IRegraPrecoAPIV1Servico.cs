/*
 * Declares CarregaDefaults and a full RegraPrecoAPI listing that returns a long through its out
 * parameter.
 */
using Modelo.Configuracao;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
    public interface IRegraPrecoAPIV1Servico : IServicoAPIBase<RegraPrecoAPI, RegraPreco>
    {
        void CarregaDefaults();

		List<RegraPrecoAPI> Listar(out long ultimoNumeroAtualizar);
	}
}
