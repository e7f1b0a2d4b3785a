/*
 * Declares conversion of one Especie, or a list of them, into EspeciePdvAPI. It also declares a
 * full listing and a ListarAPartirLogg listing, and both return a long through their out
 * parameter.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1.PDV
{
	public interface IEspeciePdvAPIV1Servico : IServicoAPIBase<EspeciePdvAPI, Especie>
	{
		List<EspeciePdvAPI> ConverteEspecie(List<Especie> listaEspecieesConverter);

		EspeciePdvAPI ConverteEspecie(Especie especieConverter);

		List<EspeciePdvAPI> Listar(out long ultimoNumeroAtualizar);

		List<EspeciePdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
	}
}
