/*
 * CRUD contract for CCusto that redeclares Incluir, Ler and Valida, so calls through this
 * interface bind to these declarations, and adds a code–name Listar.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface ICentroCustoServico : IServicoCRUDBase<CCusto>
    {
        new CCusto Incluir(CCusto entidade);
        new bool Incluir(List<CCusto> lista);
        new CCusto Ler(object idCodigoEntidade);
        List<CodigoNomeModelo> Listar();
        bool Valida(CCusto entidade);
    }
}
