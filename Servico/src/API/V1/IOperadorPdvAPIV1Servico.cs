using Modelo.API.V1;
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
	/// <summary>
	/// Operators come from user records; only what conversion keeps is sent to the terminal.
	/// </summary>
	public interface IOperadorPdvAPIV1Servico : IServicoAPIBase<OperadorPdvAPI, Usuario>
	{
		List<OperadorPdvAPI> ConverteOperador(List<Usuario> listaOperadoresConverter);

		OperadorPdvAPI ConverteOperador(Usuario operadorConverter);

		List<OperadorPdvAPI> Listar(out long ultimoNumeroAtualizar);

		List<OperadorPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
	}
}
