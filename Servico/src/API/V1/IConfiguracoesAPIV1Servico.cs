/*
 * Declares reads of the company-user configuration, the seller and the company, and each returns a
 * long through its out parameter. Only the company read has a variant that starts from
 * ultimoNumeroProcessado.
 */
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo.API.V1;
using Servico.Base;

namespace Servico.API.V1
{
	public interface IConfiguracoesAPIV1Servico : IServicoAPIBase<object, object>
    {
        ConfigsEmpresaUsuarioCalteTorAPI LerConfiguracoes(out long ultimoNumeroAtualizar);

        PessoaAPI LerVendedor(out long ultimoNumeroAtualizar);

        PessoaAPI LerEmpresa(out long ultimoNumeroAtualizar);

        PessoaAPI LerEmpresaAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
    }
}
