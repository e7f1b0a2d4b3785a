using System.Collections.Generic;
using Modelo.Cadastro;
using Servico.Base;
using Modelo.Pesquisa;

namespace Servico.Cadastro
{
    /// <summary>
    /// Servico Interface de Vendedor
    /// </summary>
    public interface IVendedorServico : IServicoCRUDBase<Vendedor>
    {
        /// <summary>
        /// Metodo para carregar o vendedor por email
        /// </summary>
        /// <param name="codigoEmail">email do usuario</param>
        /// <returns>Vendedor</returns>
        Vendedor LerPorEmail(string codigoEmail);

        /// <summary>
        /// Metodo para listar todos os vendedores
        /// </summary>
        /// <returns>retorn ouma lista com os vendedores</returns>
        List<Vendedor> Listar(ParametrosPesquisaVendedor parametros = null);

        /// <summary>
        /// Metodo para buscar os vendedores
        /// </summary>
        /// <param name="ultimoNumeroProcessado">ultimo numero processado</param>
        /// <param name="ultimoNumeroAtualizar">ultimo numero a atualizar</param>
        /// <param name="parametrosVendedor">parametros extras</param>
        /// <returns>lista de objetos</returns>
        List<Vendedor> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaVendedor parametrosVendedor);
    }
}
