using System;

namespace Modelo.API.SegurancaBase
{    
    /// <summary>
    /// Esse objeto será gravado nos logs da Base Operacional utilizando o Token de um determinado usuário 
    /// </summary>
    public class TokenAPI
    {
        public string Token
        { get; set; }

        public string RefreshToken
        { get; set; }

        /// <summary>
        /// Data solicitacao para obtencao do Token
        /// </summary>
        public Nullable<DateTime> DataSolicitacao
        { get; set; }

        /// <summary>
        /// Data de Expiracao do Refresh Token 
        /// </summary>
        public Nullable<DateTime> DataExpiracaoRefreshToken
        { get; set; }

        /// <summary>
        /// Data de Expiracao do Token 
        /// </summary>
        public Nullable<DateTime> DataExpiracaoToken
        { get; set; }

        public TokenAPI() { }

        /// <summary>
        /// Parameters are stored by name, not by position, so the two expiration dates cannot be
        /// swapped in the call.
        /// </summary>
        public TokenAPI(string token, string refreshToke, Nullable<DateTime> dataSolicitacao, Nullable <DateTime> dataExpirtacaoToken, Nullable <DateTime> dataExpiracaoRefreshToken)
        {
            this.Token = token;
            this.RefreshToken = refreshToke;
            this.DataExpiracaoRefreshToken = dataExpiracaoRefreshToken;
            this.DataSolicitacao = dataSolicitacao;
            this.DataExpiracaoToken = dataExpirtacaoToken;
        }
    }

    /// <summary>
    /// Response shape holding only the two token strings, without the dates.
    /// </summary>
    public class TokenAPIResponse
    {
        public string Token
        { get; set; }

        public string RefreshToken
        { get; set; }
    }
}
