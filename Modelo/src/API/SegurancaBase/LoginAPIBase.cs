namespace Modelo.API.SegurancaBase
{
    /// <summary>
    /// Credentials typed on the login screen. No field has a default or validation.
    /// </summary>
    public class LoginAPIBase
    {
        /// <summary>
        /// Codigo do Usuario que esta logado no sistema
        /// </summary>
        public string Usuario
        { get; set; }

        /// <summary>
        /// Senha Base Operacional do Site (Digitada na tela de Login)
        /// </summary>
        public string Senha
        { get; set; }

    }
}
