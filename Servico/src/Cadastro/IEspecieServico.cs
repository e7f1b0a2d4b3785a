/*
 * CRUD contract for Especie adding lookup by string code, a listing whose filter is optional, and
 * a listing after a given number whose filter must be passed.
 */
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface IEspecieServico : IServicoCRUDBase<Especie>
    {
        Especie LerPorCodigo(string codigo);
        List<Especie> Listar(ParametrosPesquisaEspecie parametros = null);
        List<Especie> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaEspecie parametrosEspecie);
    }
}
