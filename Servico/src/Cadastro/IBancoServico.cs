/*
 * CRUD contract for Banco adding lookup by string code, a listing whose filter is optional, and a
 * listing after a given number whose filter must be passed.
 */
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface IBancoServico : IServicoCRUDBase<Banco>
    {
        Banco LerPorCodigo(string codigo);
        List<Banco> Listar(ParametrosPesquisaBanco parametros = null);
        List<Banco> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaBanco parametrosBanco);
    }
}
