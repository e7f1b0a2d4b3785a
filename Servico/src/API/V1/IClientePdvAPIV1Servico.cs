/*
 * Declares conversion of one CliFor, or a list of them, into ClientePdvAPI. It also declares a
 * full listing and a listing that starts from a given ultimoNumeroProcessado, and both return a
 * long through their out parameter.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
	public interface IClientePdvAPIV1Servico : IServicoAPIBase<ClientePdvAPI, CliFor>
	{
		List<ClientePdvAPI> ConverteCliente(List<CliFor> listaClientesConverter);

		ClientePdvAPI ConverteCliente(CliFor clienteConverter);

		List<ClientePdvAPI> Listar(out long ultimoNumeroAtualizar);

		List<ClientePdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
	}
}
