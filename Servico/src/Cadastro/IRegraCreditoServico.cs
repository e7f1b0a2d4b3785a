/*
 * Extends the CRUD contract for RegraCredito with listings of credit rules, their CPG links,
 * categories and payment conditions. Each of the four can be filtered by an optional list of
 * codes. It also adds two listings by vendedor code.
 */
using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface IRegraCreditoServico : IServicoCRUDBase<RegraCredito>
    {
        List<RegraCredito> ListarRegrasCredito(List<string> listaCodigos = null);
        /// <summary>
        /// The APartir variants take a starting number and return one through an out long, with no
        /// code filter.
        /// </summary>
        List<RegraCredito> ListarRegrasCreditoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
        List<RegraCreditoCPG> ListarRegrasCreditoCPG(List<string> listaCodigos = null);
        List<CatCredito> ListarCategoriasCredito(List<string> listaCodigos = null);
        List<CatCredito> ListarCategoriasCreditoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
        List<CondicaoPagamento> ListarCondicoesPagamentos(List<string> listaCodigos = null);
        List<CondicaoPagamento> ListarCondicoesPagamentosAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
        List<RegraCreditoAPIAntigo> ListarRegrasECPGPorVendedor(string codigoVendedor);
        List<CodigoNomeModelo> ListarRegrasPorVendedor(string codigoVendedor);
    }
}
