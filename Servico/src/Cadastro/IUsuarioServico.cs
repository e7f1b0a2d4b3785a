using System.Collections.Generic;
using Modelo.Cadastro;
using Servico.Base;
using Modelo.Pesquisa;
using Modelo.Configuracao;

namespace Servico.Cadastro
{
    /// <summary>
    /// Servico Interface de Usuario
    /// </summary>
    public interface IUsuarioServico : IServicoCRUDBase<Usuario>
    {
        /// <summary>
        /// Metodo pra ler o usuario que tenha o e-mail enviado como parametro
        /// </summary>
        /// <param name="email">parametro com o e-mail</param>
        /// <returns>retornou o usuario encontrado</returns>
        Usuario LerPorEmail(string email);

        /// <summary>
        /// Logs in by user code and typed password, while LoginPorEmail logs in by e-mail.
        /// </summary>
        Usuario Login(string codigoUsuario, string senhaDigitada);

        /// <summary>
        /// Metodo para realizar o login de um usuario
        /// </summary>
        /// <param name="emailUsuario">e-mail do usuario</param>
        /// <param name="senhaDigitada">senha do usuario</param>
        /// <returns>retorna o usuario com os dados carregador ou null caso nao tenha encontrado</returns>
        Usuario LoginPorEmail(string emailUsuario, string senhaDigitada);

        /// <summary>
        /// Metodo para realizar o login do vendedor
        /// </summary>
        /// <param name="emailVendedor">e-mail do vendedor</param>
        /// <param name="senhaDigitada">senha</param>
        /// <returns></returns>
        Usuario LoginEmailVendedor(string emailVendedor, string senhaDigitada);

        /// <summary>
        /// Metodo para validar se o usuario recebido como parametro foi preenchido corretamente
        /// </summary>
        /// <param name="entidade">objeto com os dados do usuario</param>
        /// <returns>erros encontrados</returns>
        bool Valida(Usuario entidade);

        /// <summary>
        /// Metodo para buscar os usuarios
        /// </summary>
        /// <param name="filtros">parametros extras</param>
        /// <returns>lista de objetos</returns>
        new List<Usuario> Listar(ParametrosPesquisaUsuario filtros = null);

        /// <summary>
        /// Metodo para buscar os usuarios
        /// </summary>
        /// <param name="ultimoNumeroProcessado">ultimo numero processado</param>
        /// <param name="ultimoNumeroAtualizar">ultimo numero a atualizar</param>
        /// <param name="filtros">parametros extras</param>
        /// <returns>lista de objetos</returns>
        List<Usuario> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaUsuario filtros = null);

        /// <summary>
        /// Returns the business-rule defaults applied when registering a new user.
        /// </summary>
        List<RegraNegocio> CarregaDefaultsCadastro();
    }
}
