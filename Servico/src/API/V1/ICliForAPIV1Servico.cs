/*
 * Declares the CliFor services: reads by CNPJ or by code, listings, address and contact lists per
 * CNPJ, and creation from a CentroCustoAPI, a PessoaAPI or a PedidoAPI. Listar and
 * ListarAPartirLogg share the long ultimoNumero parameters, so the out value of one call has the
 * type the next ListarAPartirLogg call takes.
 */
using Modelo.API.V1;
using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
	public interface ICliForAPIV1Servico : IServicoAPIBase<PedidoAPI, CliFor>
	{
		CliFor Cadastra(CentroCustoAPI centroCusto);

		PessoaAPI LerPorCNPJ(string cnpj);

		/// <summary>
		/// parametrosPesquisa defaults to null, so callers can leave the filter out.
		/// </summary>
		List<PessoaAPI> Listar(out long ultimoNumeroAtualizar, ParametrosPesquisaClifor parametrosPesquisa = null);

		List<PessoaAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

		List<CliforResumido> ListarResumidos();

		List<string> ListarCodigosAtivos();

		List<CodigoNomeModelo> ListarRotasEmUso();

		List<EnderecoAPI> ListarEnderecos(string cnpj);

		List<ContatoAPI> ListarContatos(string cnpj);

		List<string> ListarGruposPrecosEmUso();

		PessoaAPI CadastraPessoaAPI(PessoaAPI pessoa);

		CliFor AtualizaCliForPedidoAPI(PedidoAPI pedidoAPI, CliFor cadastrado);

		CliFor Cadastra(PessoaAPI pessoa);

		CliFor RetornaCadastraCliForPedidoAPI(PedidoAPI pedidoAPI);

		CliFor LerCliforPorCPNPJ(string cnpj);

		CliFor LerClifor(string codigo);
	}
}
