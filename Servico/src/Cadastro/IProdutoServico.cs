/*
 * Extends the CRUD contract for Produto with per-channel export checks, stock and aliquota reads,
 * and many listings. It also covers images, categories, marcas, composition and label printing.
 * Many listings come in plain, VerificandoTabelaPreco and APartirLogg forms. The tabela-preco
 * forms also take an optional ParametrosPesquisaClifor filter, and each APartirLogg form here
 * takes a starting number and returns one through an out long. Categories and marcas pair a list
 * save and a single save with full and in-use listings.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Modelo.Producao;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface IProdutoServico : IServicoCRUDBase<Produto>
    {
        /// <summary>
        /// Each of the three channels (Aplicativo, Cupom, LojaVirtual) has the same three
        /// overloads: a loaded Produto, or a code with either ParametrosExportacaoProduto or
        /// ParametrosPesquisaProduto.
        /// </summary>
        bool ConsisteExportacaoAplicativo(Produto produto);
        bool ConsisteExportacaoAplicativo(string codigoProduto, ParametrosExportacaoProduto parametrosExportacao);
        bool ConsisteExportacaoAplicativo(string codigoProduto, ParametrosPesquisaProduto parametros);

        bool ConsisteExportacaoCupom(Produto produto);
        bool ConsisteExportacaoCupom(string codigoProduto, ParametrosExportacaoProduto parametrosExportacao);
        bool ConsisteExportacaoCupom(string codigoProduto, ParametrosPesquisaProduto parametros);

        bool ConsisteExportacaoLojaVirtual(Produto produto);
        bool ConsisteExportacaoLojaVirtual(string codigoProduto, ParametrosExportacaoProduto parametrosExportacao);
        bool ConsisteExportacaoLojaVirtual(string codigoProduto, ParametrosPesquisaProduto parametros);

        /// <summary>
        /// Stock is read for one product code and filial code pair and returned as a ProdutoFilial.
        /// </summary>
        ProdutoFilial LerEstoque(string codigoProduto, string codigoFilial);
        ProdutoFilial LerEstoqueVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto, ParametrosPesquisaClifor filtrosCliente = null);
        /// <summary>
        /// Takes a filial code alongside the product and returns a Produto.
        /// </summary>
        Produto ConsisteCustoFilial(Produto produto, string filialCodigo);

        Produto LerPorGtin(string codigoGtin);
        Produto LerVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto, ParametrosPesquisaClifor filtrosCliente = null);

        /// <summary>
        /// Unlike ListarCodigos below, these parameters have no default and must always be passed.
        /// </summary>
        List<Produto> Listar(ParametrosPesquisaProduto parametros);
        List<Produto> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros);
        List<CodigoNomeModelo> ListarCodigoNome(ParametrosPesquisaProduto parametros);
        List<CodigoNomeModelo> ListarCodigoNomeVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto, ParametrosPesquisaClifor filtrosCliente = null);
        List<string> ListarCodigos(ParametrosPesquisaProduto filtrosProduto = null);
        List<string> ListarCodigosEmTabelasPrecos(ParametrosPesquisaProduto filtrosProduto = null, ParametrosPesquisaClifor filtrosCliente = null);
        List<string> ListarCodigosEstoqueProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros);
        List<string> ListarCodigosProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros);
        /// <summary>
        /// Both filters are optional here, while the APartirLogg listings above this one require
        /// their filter.
        /// </summary>
        List<ProdutoFilial> ListarEstoquesAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtrosProduto = null, ParametrosPesquisaClifor filtrosCliente = null);
        List<ProdutoFilial> ListarEstoquesVerificandoTabelaPrecoAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtrosProduto = null, ParametrosPesquisaClifor filtrosCliente = null);
        /// <summary>
        /// Aliquota listings use their own ParametrosPesquisaProdutoAliquota filter, not the
        /// product filter.
        /// </summary>
        List<ProdutoAliquota> ListarProdutosAliquotas(ParametrosPesquisaProdutoAliquota filtros);
        List<ProdutoAliquota> ListarProdutosAliquotasAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProdutoAliquota filtros);
        List<string> ListarCodigosProdutosAliquotasAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProdutoAliquota filtros);
        List<ProdutoResumido> ListarResumido(ParametrosPesquisaProduto parametros);
        List<ProdutoPdv> ListarPdv(ParametrosPesquisaProduto parametros);
        List<ProdutoPdv> ListarPdvAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros);
        List<ProdutoResumido> ListarResumidoVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto,ParametrosPesquisaClifor filtrosCliente = null);
        List<Produto> ListarVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto,ParametrosPesquisaClifor filtrosCliente = null);
        List<Produto> ListarVerificandoTabelaPrecoAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar,ParametrosPesquisaProduto filtrosProduto,ParametrosPesquisaClifor filtrosCliente = null);
        /// <summary>
        /// Returns a decimal balance for one product code in one filial.
        /// </summary>
        decimal RetornaSaldoProdutoVerificandoPedidos(string codigoProduto, string codigoFilial);
        /// <summary>
        /// There are four image listings: by parameters, by one product code, for all products, or
        /// after a given number; the ecommerce flag defaults to false.
        /// </summary>
        List<ProdutoImagem> ListarImagensProduto(ParametrosPesquisaProdutoImagem parametros);
        List<ProdutoImagem> ListarImagensProduto(string codigoProduto, bool ecommerce = false);
        List<ProdutoImagem> ListarImagensProdutos(bool ecommerce = false);
        List<ProdutoImagem> ListarImagensProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProdutoImagem parametros);

        /// <summary>
        /// Each save has a list form and a single form, and both return bool.
        /// </summary>
        bool GravarCategorias(List<ProdutoCategoria> listaCategorias);
        bool GravarCategoria(ProdutoCategoria categoria);
        List<ProdutoCategoria> ListarCategorias();
        List<CodigoNomeModelo> ListarCategoriasEmUso(ParametrosPesquisaProduto parametros);

        bool GravarMarcas(List<ProdutoMarca> listaMarcas);
        bool GravarMarca(ProdutoMarca marca);
        List<ProdutoMarca> ListarMarcas();
        List<CodigoNomeModelo> ListarMarcasEmUso(ParametrosPesquisaProduto parametros);

        /// <summary>
        /// Composition is written as a whole list for one product code; BuscarComposicao returns
        /// PcpOSInsumo rows for a code and a decimal quantidade.
        /// </summary>
        bool GravarComposicao(string codigoProduto, List<ProdutoComposicao> listaComposicao);
        List<PcpOSInsumo> BuscarComposicao(string codigoProduto, decimal quantidade);

        /// <summary>
        /// idMV is a string here and defaults to null when omitted.
        /// </summary>
        List<ProdutoEtiquetaImpressao> ListarEtiquetasImpressao(string idMV = null);

        /// <summary>
        /// Redeclares Valida with the base signature, so calls through this interface bind here,
        /// and one public method can satisfy both.
        /// </summary>
        bool Valida(Produto entidade);
    }
}
