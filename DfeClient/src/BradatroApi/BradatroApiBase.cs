/*
 * Adds bearer-token authentication on top of BradatroHttpClienteBase for the API clients of this
 * service. The ConfiguraClientHttp override puts the token held in ConfiguracoesCanal into the
 * default request header. When a response is 401, the recovery hook tries the refresh-token route
 * first, then a fresh login, and writes the new token pair back into ConfiguracoesCanal.
 * LoginAsync limits itself through a per-instance attempt counter and the public erroAutenticacao
 * flag, and only a call with novoLogin set clears them. The connection check looks only at whether
 * a token is present.
 */
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;

using Modelo._Util;
using Modelo.API;
using Modelo.API.Bradatro;
using Modelo.API.SegurancaBase;
using Modelo.Cadastro;

using DfeClient.Canal.Base;
using Newtonsoft.Json;

namespace DfeClient.BradatroApi {
    public class BradatroApiBase<TApi,TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao>
        : BradatroHttpClienteBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao> {
        
        private readonly string endPointLogin = "api/login";
        private readonly string endPointRefreshToken = "api/login/refreshToken";
        private readonly string endPointLogout = "api/login/sair";
        private readonly string endPointStatusConexao = "api/login/conectado";

        /// <summary>
        /// Set when LoginAsync refuses a call because the attempt counter passed one; cleared only
        /// by a LoginAsync call with novoLogin true.
        /// </summary>
        public bool erroAutenticacao = false;
        /// <summary>
        /// Counts LoginAsync calls on this instance, including calls that end with blank
        /// credentials or a failed response; it is reset only by novoLogin.
        /// </summary>
        private int ccTentativasAutenticacao = 0;


        public BradatroApiBase(ParametrosConfiguracaoClient configuracao, string nomeServico) :base(configuracao, nomeServico) {}

        #region >>> model http para conexao <<<

        /// <summary>
        /// When TokenChave is blank, this override adds no bearer header of its own after the base
        /// setup.
        /// </summary>
        internal override void ConfiguraClientHttp(ParametrosConfiguracaoClient configuracao) {
            base.ConfiguraClientHttp(configuracao);
            if (!Util.StringVaziaNulaEmBranco(configuracao.TokenChave)) {
                this.Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", configuracao.TokenChave);
            }
        }

        /// <summary>
        /// Delegates to ConectadoAsync, which sends no request, so this reports true whenever a
        /// non-blank token string is stored.
        /// </summary>
        internal override async Task<bool> VerificaComunicacaoApi() {
            return await this.ConectadoAsync(this.ConfiguracoesCanal.TokenChave);
        }

        /// <summary>
        /// Only a 401 starts recovery; any other status returns false. Refresh is tried first with
        /// the stored token pair. If it yields null, a login with the stored credentials follows,
        /// subject to LoginAsync's attempt limit. True means a new token and refresh token were
        /// written into ConfiguracoesCanal.
        /// </summary>
        internal override async Task<bool> ConsisteErroAutorizacaoApiEAutenticaApi(HttpResponseMessage retornoHttp) {
            if (retornoHttp.StatusCode == System.Net.HttpStatusCode.Unauthorized) {

                TokenAPI tokenApi
                    = await this.RefreshToken(this.ConfiguracoesCanal.TokenChave, this.ConfiguracoesCanal.RefreshToken);
                if (tokenApi == null) {
                    tokenApi = await this.LoginAsync(this.ConfiguracoesCanal.UsuarioKey, this.ConfiguracoesCanal.SenhaSecret);
                }
                if (tokenApi is null) {
                    return false;
                }
                this.ConfiguracoesCanal.RefreshToken = tokenApi.RefreshToken;
                this.ConfiguracoesCanal.TokenChave = tokenApi.Token;

                return true;
            }
            return false;
        }

        #endregion

        #region >>> métodos para login e logout da classe <<<

        public virtual async Task<TokenAPI?> LoginAsync(string usuario, string senha,bool novoLogin = false) {
            string idErro = "LoginAsync";

            // The counter is incremented before the novoLogin reset, so a forced login leaves it
            // at 0 and the next plain call raises it to 1 and still passes. Two plain calls in a
            // row give 1 and then 2, and the second call is refused.
            this.ccTentativasAutenticacao++;
            if (novoLogin) {
                this.erroAutenticacao = false;
                this.ccTentativasAutenticacao = 0;
            }


            // Any count above 1 stops the call, records an error and marks erroAutenticacao.
            if (this.ccTentativasAutenticacao > 1) {
                this.AdicionaErro("Número máximo de tentativas de autenticação atingido.", idErro);
                this.erroAutenticacao = true;
                return null;
            }


            try {
                // Blank credentials return null without recording an error, after the attempt has
                // already been counted.
                if (Util.StringVaziaNulaEmBranco(usuario) || Util.StringVaziaNulaEmBranco(senha)) {
                    return null;
                }

                this.ConfiguraClientHttp();
                string urlEndpoint = this.RetornaUrlEndpoint(this.endPointLogin) ?? "";
                
                var login = new LoginAPI() {
                    Email = usuario,
                    Senha = senha
                };
                // The credentials are posted as a LoginAPI body. A non-success status returns null
                // without recording an error; only a successful body is read as a TokenAPI.
                var retornoHttp = await this.HttpClientInsereAsync<LoginAPI>(login, urlEndpoint);
                if (retornoHttp.IsSuccessStatusCode) {
                    return await this.DeserealizaRespostaApiAsync<TokenAPI>(retornoHttp);
                }
                return null;
                
            }
            catch(Exception ex) {
                this.AdicionaErro(ex,idErro);
                return null;
            }
        }

        public virtual async Task<TokenAPI?> RefreshToken(string token, string refreshToken) {
            string idErro = "RefreshToken";
            try {
                // Without both token values there is nothing to exchange, so null is returned and
                // the 401 handler falls back to login.
                if (Util.StringVaziaNulaEmBranco(token) || Util.StringVaziaNulaEmBranco(refreshToken)) {
                    return null;
                }

                this.ConfiguraClientHttp();
                string urlEndpoint = this.RetornaUrlEndpoint(this.endPointRefreshToken) ?? "";

                var tokenRefreshTokenEnviar = new TokenAPIResponse();
                tokenRefreshTokenEnviar.Token = token;
                tokenRefreshTokenEnviar.RefreshToken = refreshToken;

                var retornoHttp = await this.HttpClientInsereAsync<TokenAPIResponse>(tokenRefreshTokenEnviar, urlEndpoint);
                if (retornoHttp.IsSuccessStatusCode) {
                    return await this.DeserealizaRespostaApiAsync<TokenAPI>(retornoHttp);
                }
                return null;

            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }

        public virtual async Task<string?> LogoutAsync(string token, string refreshToken) {
            string idErro = "LogoutAsync";
            try {
                this.ConfiguraClientHttp();
                string urlEndpoint = this.RetornaUrlEndpoint(this.endPointLogout) ?? "";


                var tokenRefreshTokenEnviar = new TokenAPIResponse();
                tokenRefreshTokenEnviar.Token = token;
                tokenRefreshTokenEnviar.RefreshToken = refreshToken;

                // Unlike login and refresh, this call does not check the status code: the body is
                // deserialized as a string whatever the server answered.
                var retornoHttp = await this.HttpClientInsereAsync<TokenAPIResponse>(tokenRefreshTokenEnviar, urlEndpoint);
                var retorno = await this.DeserealizaRespostaApiAsync<string>(retornoHttp);
                return retorno;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }

        public virtual async Task<bool> ConectadoAsync(string token) {
            string idErro = "ConectadoAsync";
            try {
                // No request is sent; the answer depends only on whether the token string has
                // content.
                if(Util.StringVaziaNulaEmBranco(token)) {
                    return false;
                } else {
                    return true;
                }
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return false;
            }
        }


        #endregion

    }
}
