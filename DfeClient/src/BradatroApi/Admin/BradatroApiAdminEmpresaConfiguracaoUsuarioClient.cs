/*
 * Follows the same pattern as the company configuration client, but for user-level configuration:
 * only the read-by-CNPJ and alteration routes are filled and the rest are left empty. Reads and
 * updates go through the base's generic helpers, with the user configuration model used for every
 * type parameter. Errors are collected by AdicionaErro, and the methods return null or false
 * instead of throwing.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using DfeClient.Canal.Base;
using Modelo.API.Bradatro.CalteTorAPI;

namespace DfeClient.BradatroApi.Admin {
    public class BradatroApiAdminEmpresaConfiguracaoUsuarioClient : BradatroApiBase<ConfigsEmpresaUsuarioCalteTorAPI, ConfigsEmpresaUsuarioCalteTorAPI, ConfigsEmpresaUsuarioCalteTorAPI, ConfigsEmpresaUsuarioCalteTorAPI, bool> {
        private readonly string endPointConsulta = "api/admin/empresa/lerConfiguracoesUsuario";
        private readonly string endPointConsultaLista = ""; //não possui consulta lista
        private readonly string endPointCadastro = ""; //não possui cadastro entrada
        private readonly string endPointAlteracao = "api/admin/empresa/alterarConfiguracoesUsuario";
        private readonly string endPointRemocao = ""; //não possui remoção entrada
        /// <summary>
        /// The route fields are copied into the base properties after the base constructor has run
        /// with this client's service name.
        /// </summary>
        public BradatroApiAdminEmpresaConfiguracaoUsuarioClient(ParametrosConfiguracaoClient configuracao) : base(configuracao, "EmpresaConfiguracaoUsuarioClient") {
            this.EndPointConsulta = this.endPointConsulta;
            this.EndPointConsultaLista = this.endPointConsultaLista;
            this.EndPointCadastro = this.endPointCadastro;
            this.EndPointAlteracao = this.endPointAlteracao;
            this.EndPointRemocao = this.endPointRemocao;
        }

        /// <summary>
        /// The argument is replaced by the API's reply, so true depends only on that reply being
        /// non-null, not on whether it matches what was sent.
        /// </summary>
        public async Task<bool> AtualizarAsync(ConfigsEmpresaUsuarioCalteTorAPI configuracoesEmpresaUsuario) {
            string idErro = "AtualizarAsync";
            try {
                configuracoesEmpresaUsuario = await this.ApiAtualizaAsync(configuracoesEmpresaUsuario);
                return configuracoesEmpresaUsuario is not null;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Validation comes before the try block, so a blank CNPJ records its own message and
        /// returns null without configuring the HTTP client or calling the API.
        /// </summary>
        public async Task<ConfigsEmpresaUsuarioCalteTorAPI?> LerAsync(string cnpjEmpresa) {
            string idErro = "LerAsync " + cnpjEmpresa;
            if (Util.StringVaziaNulaEmBranco(cnpjEmpresa)) {
                this.AdicionaErro("Parametro CNPJEMPRESA não pode ser nulo ou em branco.", idErro);
                return null;
            }
            try {
                var retorno = await this.ApiConsultaAsync(cnpjEmpresa);
                return retorno;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }
    }
}
