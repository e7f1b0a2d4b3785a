/*
 * Client for a company's configuration set, which is reached only through the read-by-CNPJ route
 * and the alteration route. The list, create and removal routes are set to empty strings, so the
 * base holds no route for them. Both public methods go through the base's generic Api* helpers and
 * report failures through AdicionaErro instead of throwing.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using DfeClient.Canal.Base;
using Modelo.API.Bradatro.CalteTorAPI;

namespace DfeClient.BradatroApi.Admin {
    public class BradatroApiAdminEmpresaConfiguracaoClient : BradatroApiBase<ConfigsEmpresaCalteTorAPI, ConfigsEmpresaCalteTorAPI, ConfigsEmpresaCalteTorAPI, ConfigsEmpresaCalteTorAPI, bool> {
        private readonly string endPointConsulta = "api/admin/empresa/lerConfiguracoes";
        private readonly string endPointConsultaLista = ""; //não possui consulta lista
        private readonly string endPointCadastro = ""; //não possui cadastro entrada
        private readonly string endPointAlteracao = "api/admin/empresa/alterarConfiguracoes";
        private readonly string endPointRemocao = ""; //não possui remoção entrada
        public BradatroApiAdminEmpresaConfiguracaoClient(ParametrosConfiguracaoClient configuracao) : base(configuracao, "EmpresaConfiguracaoClient") {
            this.EndPointConsulta = this.endPointConsulta;
            this.EndPointConsultaLista = this.endPointConsultaLista;
            this.EndPointCadastro = this.endPointCadastro;
            this.EndPointAlteracao = this.endPointAlteracao;
            this.EndPointRemocao = this.endPointRemocao;
        }

        /// <summary>
        /// True means the alteration response deserialized to a non-null configuration object; any
        /// exception is recorded and yields false.
        /// </summary>
        public async Task<bool> AtualizarAsync(ConfigsEmpresaCalteTorAPI configuracoesEmpresa) {
            string idErro = "AtualizarAsync";
            try {
                configuracoesEmpresa = await this.ApiAtualizaAsync(configuracoesEmpresa);
                return configuracoesEmpresa is not null;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// The CNPJ becomes part of the error id, separated by a space rather than the dash the
        /// company client uses. A blank CNPJ stops the call before any request is made.
        /// </summary>
        public async Task<ConfigsEmpresaCalteTorAPI?> LerAsync(string cnpjEmpresa) {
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
