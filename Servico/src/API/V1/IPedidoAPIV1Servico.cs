/*
 * Declares the order services built on IServicoAPIBase with PedidoAPI and Pedido. They cover
 * converting a PedidoAPI into a Pedido, importing from any of three order types, validation, and
 * loading an item through ParametrosRegrasPreco. They also cover grid and PDV listings, print
 * data, and lookups of positions and of ListarApontamentosPedido entries.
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
	public interface IPedidoAPIV1Servico : IServicoAPIBase<PedidoAPI, Pedido>
	{
		/// <summary>
		/// Every override argument defaults to null, and bloqueiaPedido is a nullable bool, so
		/// callers can use named arguments to pass only the values they set.
		/// </summary>
		Pedido ConvertePedidoImportarEmPedido(PedidoAPI pedidoAPI,
											  string codigoOperacao = null,
											  string codigoFato = null,
											  string codigoNatureza = null,
											  string codigoCCusto = null,
											  string tipoPedido = null,
											  string transportadora = null,
											  bool? bloqueiaPedido = null,
											  string codigoCPG = null);

		bool Importar(PedidoAPI pedidoAPI);

		bool Importar(PedidoAPISollarel pedido);

		bool Importar(Pedido pedido);

        CliFor ConsisteRetornaCliforPedido(PedidoAPI pedidoAPI);

		bool ValidaPedidoImportar(PedidoAPI pedidoAPI);

		/// <summary>
		/// quantidade defaults to 1 when a caller omits it.
		/// </summary>
		PedidoItemAPI CarregaItemPedido(ParametrosRegrasPreco parametros, string codigoProduto, decimal quantidade = 1);

		List<PedidoAPI> Listar(out long ultimoNumeroAtualizar);

		List<PedidoListagemGrid> ListarGrid(ParametrosPesquisaPedidoLS parametros);

		/// <summary>
		/// Takes the date range as the strings dataInf and dataSup, and every other filter defaults
		/// to null.
		/// </summary>
		List<PedidoPdvAPI> ListarPdv(string dataInf, string dataSup, string cnpjFilial = null, string status = null, string codCliente = null, string codVendedor = null, string origemPedido = null);

		PedidoPdvAPI LerPdv(long id);

		PedidoImpressao LerImpressao(string idPedido);

        bool AtualizarAtendimento(long id, string nota);

        List<PedidoPosicaoAPI> ListarPedidosPosicoesPorClifor(string cnpjCpf, int numeroResultados = 0);

        List<PedidoApontamentoAPI> ListarApontamentosPedido(string pedidoNumero);

	}
}
