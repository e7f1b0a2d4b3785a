/*
 * Declares price table listings on IServicoAPIBase with TabelaPrecoProduto and string. There are
 * three ...PorDadosCliente listings of strings and paired full and APartir listings of
 * TabelaPrecoProduto and of TabelaPrecoAPI. Each paired listing returns a long through its out
 * parameter, which has the type the APartir form takes as its starting number.
 */
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
    public interface ITabelaPrecoAPIV1Servico : IServicoAPIBase<TabelaPrecoProduto, string>
    {
        List<string> ListarCodigosProdutosPorDadosCliente();

        List<string> ListarCodigosTabelasPorDadosCliente();

        List<string> ListarRegrasPrecosPorDadosCliente();

        List<TabelaPrecoProduto> ListarTabelasPorDadosCliente(out long ultimoNumeroAtualizar);

        List<TabelaPrecoProduto> ListarTabelasAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
        List<TabelaPrecoAPI> ListarTabelasPrecoAPI(out long ultimoNumeroAtualizar);

        List<TabelaPrecoAPI> ListarTabelasPrecoAPIAPartir(long ultimaNumeracao, out long ultimoNumeroAtualizar);
    }
}
