/*
 * Declares conversion of one ProdutoPdv, or a list of them, into ProdutoPdvAPI. It also declares a
 * full listing and a ListarAPartirLogg listing, and both return a long through their out
 * parameter.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
	public interface IProdutoPdvAPIV1Servico : IServicoAPIBase<ProdutoPdvAPI, ProdutoPdv>
	{
		List<ProdutoPdvAPI> ConverteProduto(List<ProdutoPdv> listaProdutosConverter);

		ProdutoPdvAPI ConverteProduto(ProdutoPdv produtoConverter);

		List<ProdutoPdvAPI> Listar(out long ultimoNumeroAtualizar);

		List<ProdutoPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
	}
}
