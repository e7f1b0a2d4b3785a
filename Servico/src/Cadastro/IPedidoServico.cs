/*
 * Extends the CRUD contract for Pedido with its rule and checking pipeline: loading price, tax,
 * quality, CFOP and credit rules onto items or the whole order, loading related records by code,
 * and full or partial calculation. Consistir methods each take a code or text and return a string.
 * Listings cover paged, grid, date-range and per-client views, plus API shapes for positions and
 * apontamentos.
 */
using Modelo.API.V1;
using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Servico.Base;
using System;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface IPedidoServico : IServicoCRUDBase<Pedido>
    {
        Pedido Calculo(Pedido pedido);
        Pedido CalculoParcial(Pedido pedido);
        PedidoItem CarregaCFOPItem(PedidoItem item, Pedido pedido);
        CondicaoPagamento CarregaCPG(string codigoCPG);
        PedidoItem CarregaDadosProdutoPedidoItem(PedidoItem item, bool carregaDadosProduto, bool pesquisaPorGtin = false);
        Filial CarregaFilialPorCNPJ(string cnpj);
        /// <summary>
        /// There are two entry points for a new item, one from ParametrosRegrasPreco and one from a
        /// whole Pedido, and quantidade defaults to 1 in both.
        /// </summary>
        PedidoItem IniciaItemPedido(ParametrosRegrasPreco parametros, string codigoProduto, decimal quantidade = 1);
        PedidoItem IniciaItemPedido(Pedido pedido, string codigoProduto, decimal quantidade = 1);
        Natureza CarregaNatureza(string codigoNatureza);
        Operacao CarregaOperacao(string codigoOperacao, string codigoFato);
        /// <summary>
        /// Only the first four arguments are required; adiantamentos, despesas and custoBoleto
        /// default to zero, so omitting them passes 0 for each.
        /// </summary>
        Pedido CarregaRegraCreditoEParcelas(
            Pedido pedido,
            string codigoCPG,
            decimal valorCobranca,
            DateTime database,
            decimal adiantamentos = 0,
            decimal despesas = 0,
            decimal custoBoleto = 0
        );
        Pedido CarregaRegraImposto(Pedido pedido);
        PedidoItem CarregaRegraImpostoItem(PedidoItem item, Pedido pedido);
        PedidoItem CarregaRegraPrecoItem(PedidoItem item, Pedido pedido);
        PedidoItem CarregaRegraQualidadeItem(PedidoItem item, Pedido pedido);
        Transportadora CarregaTransportadora(string codigoTransportadora);
        string LerCodigoTransportadoraPorCNPJ(string cnpjTransportadora);
        string LerCodigoTransportadorPorCNPJEPLaca(string cnpjTransportadora, string placa);
        bool ExisteTransportador(string codigoTransportador, string placa);
        bool ExisteTransportador(string codigoTransportador);
        bool ExisteTransportadora(string codigoTransportadora);
        Vendedor CarregaVendedor(string codigoVendedor);
        bool ConsisteDescontosDeducoes(Pedido pedido);
        /// <summary>
        /// Takes the quantity to deliver separately from the item and the order, and returns a
        /// PedidoItem.
        /// </summary>
        PedidoItem ConsisteDisponibilidadeItem(decimal quantidadeEntregar, PedidoItem item, Pedido pedido);
        bool ConsisteFaixaPrecoItem(PedidoItem item);
        string ConsistirCCusto(string codigoCCusto);
        string ConsistirCPG(string codigoCPG);
        string ConsistirFilial(string codigoFilial);
        string ConsistirNatureza(string codigoNatureza);
        string ConsistirObservacao(string observacao);
        string ConsistirOperacao(string codigoOperacao, string codigoFato);
        string ConsistirTexto(string texto);
        string ConsistirTiposPedido(string codigoTipoPedido);
        string ConsistirTransportadora(string codigoTransportadora);
        string ConsistirVendedor(string codigoVendedor);
        /// <summary>
        /// Both Define methods take a bool bloqueia and return the same type they are given.
        /// </summary>
        PedidoItem DefineLiberacaoItemPedido(PedidoItem item, bool bloqueia);
        Pedido DefineLiberacaoBloqueioPedido(Pedido pedido, bool bloqueia);
        /// <summary>
        /// Returns a long rather than a bool; one overload takes the whole Pedido, the other takes
        /// the numero externo, client CNPJ and vendedor code directly.
        /// </summary>
        long ExistePedidoExterno(Pedido entidade);
        long ExistePedidoExterno(string numeroExterno, string cnpjCliente, string codigoVendedor);
        /// <summary>
        /// Called with no arguments, this asks for page 1 with 10 items per page.
        /// </summary>
        List<Pedido> Listar(int pagina = 1, int itensPorPagina = 10);
        List<PedidoListagemGrid> ListarGrid(ParametrosPesquisaPedidoLS parametros);
        /// <summary>
        /// Only the two date bounds are required; each string filter defaults to null.
        /// </summary>
        List<Pedido> Listar(
            DateTime dataInf,
            DateTime dataSup,
            string filial = null, string status = null,
            string codCliente = null, string codVendedor = null, string origemPedido = null
        );
        Pedido TruncaTotaisPedido(Pedido pedido);
        bool Valida(Pedido entidade);
        List<RegraNegocio> CarregaDefaultsCadastro();
        bool AtualizarAtendimento(
            long idPedido,
            string nota);

        /// <summary>
        /// numeroResultados defaults to 0 when omitted.
        /// </summary>
        List<PedidoPosicaoAPI> ListarPedidosPosicoesPorClifor(string cnpjCpf, int numeroResultados = 0);
        List<PedidoApontamentoAPI> ListarApontamentosPedido(string pedidoNumero);
    }
}
