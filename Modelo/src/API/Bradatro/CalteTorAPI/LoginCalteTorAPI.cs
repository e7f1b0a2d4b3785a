using System;

namespace Modelo.API.Bradatro.CalteTorAPI
{
    /// <summary>
    /// Classe com informações de login do usuario
    /// Usada para quem usa o dbtagapi
    /// </summary>
    public class LoginCalteTorAPI
    {
        /// <summary>
        /// UsuarioId
        /// </summary>
        public int UsuarioId { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Login { get; set; }

        #region refreshtoken

        /// <summary>
        /// refresh token gerado por cliente, armazenado na tabela Login
        /// </summary>
        public string TokenVerificacao { get; set; }
        /// <summary>
        /// Nullable. Holds no date until one is assigned.
        /// </summary>
        public DateTime? DataVerificacao { get; set; }

        #endregion refreshtoken

        #region forgetpassword

        /// <summary>
        /// para recuperação de senha
        /// </summary>
        public string TokenAlteracaoSenha { get; set; }

        /// <summary>
        /// para recuperação de senha
        /// </summary>
        public DateTime? DataExpiracaoTokenAlteracaoSenha { get; set; }

        #endregion forgetpassword

        #region authenticate

        /// <summary>
        /// para passar novo tokem quando o antigo expira
        /// </summary>
        public string RefreshToken { get; set; }

        /// <summary>
        /// para passar novo tokem, salvara a data quando foi gerado o token(3dias)
        /// </summary>
        public DateTime? DataExpiracaoRefreshToken { get; set; }

        #endregion authenticate

        #region senha

        /// <summary>
        /// 32 bytes
        /// </summary>
        public byte[] SenhaHash { get; set; } = new byte[32];

        /// <summary>
        /// 32 bytes
        /// </summary>
        public byte[] SenhaSalt { get; set; } = new byte[32];


        #endregion senha

        /// <summary>
        /// The only constructor, so a user id is always required. Token strings and dates stay
        /// null. SenhaHash and SenhaSalt start as 32-byte arrays of zeros from their initializers.
        /// </summary>
        public LoginCalteTorAPI(int usuarioId)
        {
            UsuarioId = usuarioId;
        }
    }
}
