/*
 * CRUD contract for Filial adding lookup by CNPJ and two CNPJ listings, one as CodigoNomeModelo
 * pairs and one as CodigoCNPJNomeFilial entries.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface IFilialServico : IServicoCRUDBase<Filial>
    {
        Filial LerPorCNPJ(string cnpj);
        List<CodigoNomeModelo> ListarCNPJsFiliais();
        List<CodigoCNPJNomeFilial> ListarCodigoNomeCNPJsFiliais();
    }
}
