/*
 * Declares the price-table service contract: beyond the inherited IServicoCRUDBase<TabelaPreco>
 * members, it lists product codes, table codes, price rules, per-product rows, print rows and API
 * views, most narrowed by optional customer or product search parameters that default to null.
 */
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    /// <summary>
    /// Servico Interface de TabelaPreco
    /// </summary>
    public interface ITabelaPrecoServico : IServicoCRUDBase<TabelaPreco>
    {
        List<string> ListarCodigosProdutos(ParametrosPesquisaClifor filtrosCliente = null, ParametrosPesquisaProduto filtrosProduto = null);
        List<string> ListarCodigosTabelas(ParametrosPesquisaClifor filtros = null);
        List<string> ListarRegrasPrecos(ParametrosPesquisaClifor filtros = null);
        List<TabelaPrecoProduto> ListarTabelasPrecoProduto(ParametrosPesquisaClifor filtros = null);
        /// <summary>
        /// Unlike ListarTabelasPrecoProduto, this also requires a last processed number; the
        /// customer filter stays optional.
        /// </summary>
        List<TabelaPrecoProduto> ListarTabelasPrecoProdutoAPartir(long ultimoNumeroProcessado, ParametrosPesquisaClifor filtros = null);
        /// <summary>
        /// Unlike the other listings here, both the filters and the history flag must be passed.
        /// </summary>
        List<TabelaPrecoImpressao> ListarImpressao(ParametrosPesquisaTabelaPrecos filtros, bool exibirHistorico);
        List<TabelaPrecoAPI> ListarTabelasPrecoAPI();
        List<TabelaPrecoAPI> ListarTabelasPrecoAPIAPartir(long ultimoNumeroProcessado, ParametrosPesquisaClifor filtros = null);
        List<TabelaPrecoAPI> ListarTabelasPrecoAPIExcluirAPartir(long ultimoNumeroProcessado, ParametrosPesquisaClifor filtros = null);
    }
}
