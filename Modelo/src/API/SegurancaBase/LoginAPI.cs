using System.ComponentModel.DataAnnotations;

namespace Modelo.API.SegurancaBase
{
    /// <summary>
    /// Representa o Modelo do Login da API 
    /// </summary>
    public class LoginAPI
    {
        /// <summary>
        /// Indica o código CNPJ da Empresa que faz login no Sollarel 
        /// </summary>
        public string CnpjEmpresa
        { get; set; }

        /// <summary>
        /// Indica o Codigo retornado pelo Webservice depois do primeiro login 
        /// </summary>
        public string Codigo
        { get; set; }
        /// <summary>
        /// Indica o email do usuario que está solicitando o token 
        /// </summary>
        public string Email
        { get; set; }
        /// <summary>
        /// Indica a senha do usuario para liberar o token
        /// </summary>
        [Required(ErrorMessage = "A requisição deve ter um campo denominado 'Senha' com um valor válido.")]
        public string Senha
        { get; set; }
    }
}
