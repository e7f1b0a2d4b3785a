/*
 * Declares a route listing and two lookups by CEP, one returning a RotaAPI and one a
 * RotaVendedorAPI. Listar returns ultimoNumeroAtualizar as a string, not as the long the other V1
 * listings use.
 */
using Servico.Base;
using System.Collections.Generic;
using Modelo.Comercial;

namespace Servico.API.V1
{
	public interface IRotaAPIV1Servico : IServicoAPIBase<RotaAPI, Rota>
    {
        List<RotaAPI> Listar(out string ultimoNumeroAtualizar);

        RotaAPI ConsultarPorCEP(string cep);

        Modelo.API.V1.Cadastro.RotaVendedorAPI consultarRotaVendedorPorCEP(string cep);
    }
}
