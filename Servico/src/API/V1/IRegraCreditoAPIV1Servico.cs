/*
 * Declares credit listings built on IServicoAPIBase with RegraCreditoAPIAntigo and RegraCredito.
 * Rules, categories, payment conditions and ListarRegrasECPG records each come as a full listing
 * and as a listing from ultimoNumeroProcessado, and both return a long through their out
 * parameter. A code-name listing is also declared. ListarRegrasCredito returns RegraCreditoAPI,
 * while ListarRegrasECPG returns the RegraCreditoAPIAntigo type used as the base's first type
 * argument.
 */
using Modelo.API.V1.Cadastro;
using Modelo.Configuracao;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
	public interface IRegraCreditoAPIV1Servico : IServicoAPIBase<RegraCreditoAPIAntigo, RegraCredito>
    {
        List<RegraCreditoAPI> ListarRegrasCredito(out long ultimoNumeroAtualizar);

        List<RegraCreditoAPI> ListarRegrasCreditoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

        List<CategoriaCreditoAPI> ListarCategoriasCredito(out long ultimoNumeroAtualizar);

        List<CategoriaCreditoAPI> ListarCategoriasCreditoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

        List<CondicaoPagamentoAPI> ListarCondicoesPagamento(out long ultimoNumeroAtualizar);

        List<CondicaoPagamentoAPI> ListarCondicoesPagamentosAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

        List<RegraCreditoAPIAntigo> ListarRegrasECPG(out long ultimoNumeroAtualizar);

        List<RegraCreditoAPIAntigo> ListarRegrasECPGAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

        List<CodigoNomeModelo> ListarRegras(out long ultimoNumeroAtualizar);
    }
}
