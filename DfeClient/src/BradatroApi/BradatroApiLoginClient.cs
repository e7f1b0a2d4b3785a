/*
 * Concrete client with no entity model of its own, since every type parameter is object. Under the
 * service name LoginClient it gives access to the inherited login, refresh-token, logout and
 * connection-check methods.
 */
using Modelo.Cadastro;
using DfeClient.Canal.Base;
using Modelo.API.SegurancaBase;
using Modelo.API;
using Modelo._Util;
using System.Text.Json;
using System.Net.Http.Headers;

namespace DfeClient.BradatroApi {
    public class BradatroApiLoginClient : BradatroApiBase<object,object,object,object,object> {

        private readonly string endPointLogin = "api/login";
        private readonly string endPointRefreshToken = "api/login/refreshToken";
        private readonly string endPointLogout = "api/login/sair";
        private readonly string endPointStatusConexao = "/api/login";

        public BradatroApiLoginClient(ParametrosConfiguracaoClient configuracao) : base(configuracao,"LoginClient") {
        }
    }
}
