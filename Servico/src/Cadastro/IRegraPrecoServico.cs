using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    /// <summary>
    /// Servico Interface de RegraPreco
    /// </summary>
    public interface IRegraPrecoServico : IServicoCRUDBase<RegraPreco>
    {
        /// <summary>
        /// Metodo para buscar as RegraPreco
        /// </summary>
        /// <param name="listaFiliais">filiais para filtrar</param>
        /// <param name="listaFatos">fatos para filtrar</param>
        /// <returns>lista de objetos</returns>
        List<RegraPrecoAPI> ListarAPI(List<string> listaFiliais = null, List<string> listaFatos = null);

        /// <summary>
        /// Returns the business-rule defaults used when filling in a new price rule.
        /// </summary>
        List<RegraNegocio> CarregaDefaultsCadastro();
    }
}
