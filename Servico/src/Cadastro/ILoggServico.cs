/*
 * CRUD contract for Logg adding a read of the latest number and a listing filtered by tela strings
 * after a given number.
 */
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface ILoggServico : IServicoCRUDBase<Logg>
    {
        List<Logg> ListarPorTela(List<string> listaTelas, long ultimoNumeroProcessado);
        long LerUltimoNumeroLogg();
    }
}
