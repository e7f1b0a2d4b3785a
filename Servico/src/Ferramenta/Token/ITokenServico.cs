using System.Security.Claims;
using Servico.Base;
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo.API.SegurancaBase;

namespace Servico.Ferramenta.Token
{
    /// <summary>
    /// Interface do servico de TokenAPI
    /// </summary>
    public interface ITokenServico : IServicoBase
    {
        /// <summary>
        /// Metodo para gerar o Token com algumas propriedades do usuario
        /// </summary>
        /// <param name="usuario">usuario logado</param>
        /// <param name="empresa">empresa do usuario</param>
        /// <param name="configuracoes">configuracoes do usuario</param>
        /// <returns>retorna o token</returns>
        TokenAPI GeraToken(UsuarioCalteTorAPI usuario, EmpresaCalteTorAPIBase empresa, ConfigsEmpresaCalteTorAPI configuracoes);
        /// <summary>
        /// Metodo para gerar o Token com caracteres aleatorios
        /// </summary>
        /// <returns>retorna o token</returns>
        string GeraTokenRandomico();
        /// <summary>
        /// Generates a random token for confirmation flows. It returns a bare string, unlike
        /// GeraToken, which returns a TokenAPI.
        /// </summary>
        string GeraTokenConfirmacaoRandomico();
        /// <summary>
        /// Validates the token and returns its claims identity.
        /// </summary>
        ClaimsIdentity ValidaTokenRetornaClaimsIdentity(string authToken);
    }
}
