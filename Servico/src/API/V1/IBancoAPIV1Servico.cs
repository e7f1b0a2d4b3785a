/*
 * Declares only a lookup by string id, on an IServicoAPIBase that has Banco as both type
 * arguments.
 */
using Modelo.Cadastro;
using Servico.Base;

namespace Servico.API.V1
{
    public interface IBancoAPIV1Servico : IServicoAPIBase<Banco, Banco>
    {
		Banco Ler(string id);
	}
}
