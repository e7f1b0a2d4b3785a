/*
 * Declares conversion of one Banco, or a list of them, into BancoPdvAPI. It also declares a full
 * listing and a ListarAPartirLogg listing, and both return a long through their out parameter.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1.PDV
{
	public interface IBancoPdvAPIV1Servico : IServicoAPIBase<BancoPdvAPI, Banco>
	{
		List<BancoPdvAPI> ConverteBanco(List<Banco> listaBancosConverter);

		BancoPdvAPI ConverteBanco(Banco bancoConverter);

		List<BancoPdvAPI> Listar(out long ultimoNumeroAtualizar);

		List<BancoPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
	}
}
