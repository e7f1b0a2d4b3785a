/*
 * Wraps the admin company endpoints of the remote API in a typed client built on BradatroApiBase,
 * which supplies the HTTP setup, URL building, deserialization and the error list that
 * AdicionaErro fills. The constructor hands the read, list, create and alter routes to the base,
 * so LerAsync, ListarAsync, InserirAsync and AtualizarAsync reach them through the generic Api*
 * helpers. The code-and-name, database, branch and seller listings build their own URLs.
 * GravarAsync calls ExisteAsync, which calls ListarCodigoNomeAsync, to choose between update and
 * insert. Every public method catches its exceptions, records them and returns null or false
 * instead of throwing.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using DfeClient.Canal.Base;
using Modelo.API.Bradatro.CalteTorAPI;

namespace DfeClient.BradatroApi.Admin {
    public class BradatroApiAdminEmpresaClient : BradatroApiBase<EmpresaCalteTorAPIBase, EmpresaCalteTorAPIBase, EmpresaCalteTorAPIBase, EmpresaCalteTorAPIBase, bool> {
        private readonly string endPointConsulta = "api/admin/empresa/ler";
        private readonly string endPointConsultaLista = "api/admin/empresa/listar";
        private readonly string endPointCadastro = "api/admin/empresa/cadastrar";
        private readonly string endPointAlteracao = "api/admin/empresa/alterar";
        private readonly string endPointRemocao = ""; //não possui remoção de entrada
        /// <summary>
        /// exibirInativos=true is fixed into the route, so every code-and-name listing, and
        /// therefore every ExisteAsync check, is made with that flag set.
        /// </summary>
        private readonly string endpointConsultaListaCodigoNome = "api/admin/empresa/listarCodigoNome?exibirInativos=true";
        private readonly string endpointConsultaListaFiliais = "api/admin/empresa/listarFiliaisCliente";
        private readonly string endpointConsultaBancosDados = "api/admin/empresa/listarBancosEmpresa";
        private readonly string endpointConsultaListaVendedores = "api/admin/empresa/listarVendedoresCliente";
        /// <summary>
        /// The base constructor runs first with the service name. The route fields are then copied
        /// into the base properties that the generic Api* helpers read, and the empty removal route
        /// is copied along with them.
        /// </summary>
        public BradatroApiAdminEmpresaClient(ParametrosConfiguracaoClient configuracao) : base(configuracao, "EmpresaAdminClient") {
            this.EndPointConsulta = this.endPointConsulta;
            this.EndPointConsultaLista = this.endPointConsultaLista;
            this.EndPointCadastro = this.endPointCadastro;
            this.EndPointAlteracao = this.endPointAlteracao;
            this.EndPointRemocao = this.endPointRemocao;
        }

        /// <summary>
        /// Upsert keyed on CNPJ: when ExisteAsync finds the CNPJ in the code-and-name list, the
        /// record goes to AtualizarAsync, otherwise to InserirAsync. ExisteAsync returns false on
        /// any failure, so a failed lookup leads to an insert attempt. The result is true only when
        /// the chosen call returned a non-null company.
        /// </summary>
        public async Task<bool> GravarAsync(EmpresaCalteTorAPIBase empresa) {
            bool existe = await this.ExisteAsync(empresa.CNPJ);
            if (existe) {
                return await this.AtualizarAsync(empresa);
            } else {
                empresa = await this.InserirAsync(empresa);
                return empresa != null;
            }
        }
        /// <summary>
        /// Returns the company deserialized from the create response, or null after recording the
        /// exception under the id InserirAsync.
        /// </summary>
        public async Task<EmpresaCalteTorAPIBase?> InserirAsync(EmpresaCalteTorAPIBase empresa) {
            string idErro = "InserirAsync";
            try {
                var retorno = await this.ApiInsereAsync(empresa);
                return retorno;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }
        /// <summary>
        /// The parameter is overwritten with the response body, so true means the API returned a
        /// non-null company; exceptions are recorded and give false.
        /// </summary>
        public async Task<bool> AtualizarAsync(EmpresaCalteTorAPIBase empresa) {
            string idErro = "AtualizarAsync";
            try {
                empresa = await this.ApiAtualizaAsync(empresa);
                return empresa != null;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return false;
            }
        }
        /// <summary>
        /// A null result means either a recorded exception or a null coming back from
        /// ApiConsultaListaAsync.
        /// </summary>
        public async Task<List<EmpresaCalteTorAPIBase>?> ListarAsync() {
            string idErro = "ListarAsync";
            try {
                var retorno = await this.ApiConsultaListaAsync();
                return retorno;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }
        /// <summary>
        /// A null, empty or blank CNPJ is rejected before any request, and the error id includes
        /// the CNPJ; for example, a failed read of 123 is recorded as LerAsync-123.
        /// </summary>
        public async Task<EmpresaCalteTorAPIBase?> LerAsync(string cnpjEmpresa) {
            string idErro = "LerAsync-" + cnpjEmpresa;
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

        /// <summary>
        /// This method does not go through the base-routed helpers. It configures the client
        /// itself, builds the full URL from the fixed route and its query string, issues a list
        /// request and deserializes the body into code-and-name pairs.
        /// </summary>
        public async Task<List<CodigoNomeModelo>?> ListarCodigoNomeAsync() {
            string idErro = "ListarCodigoNomeAsync";
            try {
                this.ConfiguraClientHttp();
                var retornoHttp = await this.HttpClientConsultaListaAsync(this.RetornaUrlEndpoint(this.endpointConsultaListaCodigoNome));

                var listaConverter = await this.DeserealizaRespostaApiAsync<List<CodigoNomeModelo>>(retornoHttp);

                return listaConverter;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }

        public async Task<bool> ExisteAsync(string cnpjEmpresa) {
            string idErro = "ExisteAsync-" + cnpjEmpresa;
            try {
                var listaCodigoNome = await this.ListarCodigoNomeAsync();
                // Codigo is compared to the given CNPJ with exact ordinal string equality, so a
                // formatted 12.345.678/0001-99 does not match 12345678000199. A null list makes
                // FindIndex throw, and the catch turns that into a recorded error and false.
                if (listaCodigoNome.FindIndex(x => x.Codigo == cnpjEmpresa) > -1) {
                    return true;
                } else {
                    return false;
                }
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// The body is deserialized straight into a list of strings; failures are recorded and give
        /// null.
        /// </summary>
        public async Task<List<string>?> ListarBancosDadosEmpresasAsync() {
            string idErro = "ListarBancosDadosEmpresasAsync";
            try {
                this.ConfiguraClientHttp();
                var retornoHttp = await this.HttpClientConsultaListaAsync(this.RetornaUrlEndpoint(this.endpointConsultaBancosDados));

                var listaConverter = await this.DeserealizaRespostaApiAsync<List<string>>(retornoHttp);

                return listaConverter;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }

        public async Task<List<CodigoCNPJNomeFilial>?> ListarFiliaisClienteAsync(string nomeBancoCliente) {
            string idErro = "ListarFiliaisClienteAsync";
            try {
                this.ConfiguraClientHttp();
                // The database name is appended as a path segment as given: "loja1" gives
                // .../listarFiliaisCliente/loja1, and a null name leaves a trailing slash.
                var urlEndpoint = this.RetornaUrlEndpoint(this.endpointConsultaListaFiliais) + "/" + nomeBancoCliente;

                var retornoHttp = await this.HttpClientConsultaListaAsync(urlEndpoint);

                var listaConverter = await this.DeserealizaRespostaApiAsync<List<CodigoCNPJNomeFilial>>(retornoHttp);

                return listaConverter;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }

        public async Task<List<VendedorBase>?> ListarVendedoresClienteAsync(string nomeBancoCliente, string cnpjFilial) {
            string idErro = "ListarFiliaisClienteAsync";
            if (
                Util.StringVaziaNulaEmBranco(nomeBancoCliente) ||
                Util.StringVaziaNulaEmBranco(cnpjFilial)
                ) {
                // Each blank parameter adds its own message, so two blank values produce one
                // recorded error with two lines joined by Environment.NewLine, and no request is
                // sent.
                var listaErroParametros = new List<string>();
                if (Util.StringVaziaNulaEmBranco(nomeBancoCliente)) listaErroParametros.Add("Parametro nomeBancoCliente não pode ser nulo ou em branco.");
                if (Util.StringVaziaNulaEmBranco(cnpjFilial)) listaErroParametros.Add("Parametro cnpjFilial não pode ser nulo ou em branco.");
                this.AdicionaErro(String.Join(Environment.NewLine, listaErroParametros), idErro);
                return null;
            }
            try {
                this.ConfiguraClientHttp();
                // Both values become path segments: loja1 and 123 give
                // .../listarVendedoresCliente/loja1/123.
                var urlEndpoint = $"{ this.RetornaUrlEndpoint(this.endpointConsultaListaVendedores)}/{nomeBancoCliente}/{cnpjFilial}";

                var retornoHttp = await this.HttpClientConsultaListaAsync(urlEndpoint);

                var listaConverter = await this.DeserealizaRespostaApiAsync<List<VendedorBase>>(retornoHttp);

                return listaConverter;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }
    }

    /// <summary>
    /// Shape of one seller as deserialized from the seller listing. Every property is nullable, so
    /// JSON fields that are absent stay null.
    /// </summary>
    public class VendedorBase {

        public string? Codigo {get;set;}
        public string? Nome {get;set;}
        public string? CNPJ {get;set;}
        public string? Celular {get;set;}
        public string? EMail {get;set;}
    }

}
