/*
 * Declares writes of one CentroCustoAPI or a list of them, a lookup and an existence check by
 * code, and a code-name listing that also returns a long through its out parameter.
 */
using Modelo.API.V1;
using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
	public interface ICentroCustoAPIV1Servico : IServicoAPIBase<PedidoAPI, CliFor>
	{
		bool Gravar(CentroCustoAPI centroCustoAPI);

		bool Gravar(List<CentroCustoAPI> lista);

		List<CodigoNomeModelo> Listar(out long ultimoNumeroAtualizar);

		CentroCustoAPI Ler(string codigo);

		bool Existe(string codigo);
	}
}
