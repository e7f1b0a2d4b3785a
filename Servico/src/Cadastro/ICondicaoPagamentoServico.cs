/*
 * CRUD contract for CondicaoPagamento adding lookup by string code, an optionally filtered
 * listing, a listing after a given number, and a CondPagPdvAPI listing.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface ICondicaoPagamentoServico : IServicoCRUDBase<CondicaoPagamento>
    {
        CondicaoPagamento LerPorCodigo(string codigo);
        List<CondicaoPagamento> Listar(ParametrosPesquisaCondicaoPagamento parametros = null);
        List<CondicaoPagamento> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaCondicaoPagamento parametrosCondPag);
        /// <summary>
        /// Takes only the starting number and gives no number back.
        /// </summary>
        List<CondPagPdvAPI> ListarPdv(long ultimoNumeroProcessado);
    }
}
