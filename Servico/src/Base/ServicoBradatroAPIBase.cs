using Modelo._Util;
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo.API.Bradatro.CalteTorAPI.Enums;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Configuracao;
using Servico.Ferramenta.Notificacao;
using System;
using System.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace Servico.Base
{
    /// <summary>
    /// TAPI is the entity type taken by Valida and the id helpers.
    /// </summary>
    public abstract class ServicoBradatroAPIBase<TAPI, T> : IServicoAPIBase<TAPI, T>
        where TAPI : class
        where T : class
    {
        #region Propriedades
        private readonly IHttpContextAccessor httpContextAccessor;
        private readonly IConfiguration configuration;
        public string ProgramaExecucao { get; private set; }

        /// <summary>
        /// carrega as permissoes
        /// </summary>
        internal Permissao Permissoes { get; private set; }
        internal string NomeClasse { get; private set; }

        /// <summary>
        /// tratamento de erros
        /// </summary>
        public NotificacaoServico Notificacoes { get; set; }

        /// <summary>
        /// usuario logado 
        /// </summary>
        public UsuarioCalteTorAPI UsuarioContexto { get; private set; }

        /// <summary>
        /// cnpj logado 
        /// </summary>
        public EmpresaCalteTorAPIBase EmpresaContexto { get; private set; }

        /// <summary>
        /// configurações empresa
        /// </summary>
        public ConfigsEmpresaCalteTorAPI ConfiguracoesEmpresaContexto { get; private set; }

        /// <summary>
        /// string conexão configuração
        /// </summary>
        public BancoStringConexao BancoConexaoConfiguracao { get; private set; }

        /// <summary>
        /// servico logg
        /// </summary>
        public Cadastro.ILoggServico ServicoLogg { get; set; }
        #endregion

        #region Construtor
        /// <summary>
        /// iniciar
        /// </summary>
        public ServicoBradatroAPIBase(string programa, IHttpContextAccessor httpContextAccessor, IConfiguration configuration, Cadastro.ILoggServico loggServico, bool gravaLogErro = true, bool gravaLogAlerta = false, bool gravaLogSucesso = false)
        {
            // Notificacoes must exist before CarregaPermissoes and CarregaRegrasEmpresa run below,
            // since both add notices.
            this.httpContextAccessor = httpContextAccessor;
            this.configuration = configuration;
            this.ServicoLogg = loggServico;
            this.ProgramaExecucao = programa;
            this.NomeClasse = "NomeClasse";
            this.Notificacoes = new NotificacaoServico(programa, gravaLogErro, gravaLogAlerta, gravaLogSucesso);

            // HttpContext must be non-null, so this service can only be built while a request is
            // in progress. If User.Identity is not a ClaimsIdentity, identity is null and the
            // claim loaders return empty models.
            var identity = httpContextAccessor.HttpContext.User.Identity as ClaimsIdentity;

            // A false result means a company-linked user without a code. That blocks all
            // permissions on the next step.
            bool validaDadosClaim = ValidaDadosClaim(identity, out UsuarioCalteTorAPI usuarioContexto, out EmpresaCalteTorAPIBase empresaContexto, out ConfigsEmpresaCalteTorAPI configuracoesEmpresaContexto);

            this.UsuarioContexto = usuarioContexto;
            this.EmpresaContexto = empresaContexto;
            this.ConfiguracoesEmpresaContexto = configuracoesEmpresaContexto;

            // When the claims are invalid, CarregaPermissoes returns a Permissao(false) instead of
            // looking one up.
            Permissoes = CarregaPermissoes(ProgramaExecucao, !validaDadosClaim);

            //carrega regras se estiver autenticado
            if (empresaContexto.CNPJ != null && empresaContexto.BancoNome != null)
                CarregaRegrasEmpresa(empresaContexto, validaDadosClaim);
        }
        #endregion

        #region Dados Context

        /// <summary>
        /// valida dados do claim
        /// </summary>
        /// <param name="identity">identidade do usuario</param>
        /// <param name="usuarioAPI">usuario</param>
        /// <param name="empresaAPI">empresa</param>
        /// <param name="configsEmpresaAPI">configurações da empresa</param>
        /// <returns>false caso seja usuario vinculado a empresa sem código, true caso contrario</returns>
        public bool ValidaDadosClaim(ClaimsIdentity identity, out UsuarioCalteTorAPI usuarioAPI, out EmpresaCalteTorAPIBase empresaAPI, out ConfigsEmpresaCalteTorAPI configsEmpresaAPI)
        {

            //carrega dados claim
            usuarioAPI = CarregaDadosVendedorClaim(identity);
            // Company and configuration claims are read with .Value directly. Once a token carries
            // any claims, each of those claims must be present, or a NullReferenceException is
            // thrown from the constructor.
            empresaAPI = CarregaDadosEmpresaClaim(identity);
            configsEmpresaAPI = CarregaConfigsEmpresaClaim(identity);

            if (EnumRegraAcesso.EMPRESAVINCULADA.ToString() == usuarioAPI.Funcao && Util.StringVaziaNulaEmBranco(usuarioAPI.Codigo))
                return false;

            return true;
        }

        /// <summary>
        /// carrega dados usuario logado nos claims
        /// </summary>
        /// <returns>Usuario com dados</returns>
        public UsuarioCalteTorAPI CarregaDadosVendedorClaim(ClaimsIdentity identity)
        {
            // With no identity or no claims, an empty user is returned.
            if (identity == null || identity.Claims.Count() == 0)
                return new UsuarioCalteTorAPI();

            // Unlike the company claims, a missing user claim becomes "" rather than throwing.
            string usuarioCodigo = identity.FindFirst("UsuarioCodigo")?.Value ?? "";

            string usuarioNome = identity.FindFirst("UsuarioNome")?.Value ?? "";
            string usuarioCPF = identity.FindFirst("UsuarioCPF")?.Value ?? "";
            string usuarioFuncao = identity.FindFirst("UsuarioFuncao")?.Value ?? "";
            string usuarioOperador = identity.FindFirst("UsuarioOperador")?.Value ?? "";
            string usuarioStatus = identity.FindFirst("UsuarioStatus")?.Value ?? "";
            string usuarioEmail = identity.FindFirst("UsuarioEMail")?.Value ?? "";
            string usuarioTelefone = identity.FindFirst("UsuarioTelefone")?.Value ?? "";
            string empresaCnpj = identity.FindFirst("EmpresaCNPJ")?.Value ?? "";

            return new UsuarioCalteTorAPI(empresaCnpj, usuarioCodigo, usuarioNome, usuarioCPF, usuarioTelefone, usuarioEmail, usuarioStatus, usuarioFuncao, usuarioOperador);
        }

        /// <summary>
        /// carrega dados empresa logada nos claims
        /// </summary>
        public EmpresaCalteTorAPIBase CarregaDadosEmpresaClaim(ClaimsIdentity identity)
        {
            if (identity == null || identity.Claims.Count() == 0)
                return new EmpresaCalteTorAPIBase();

            var usuarioNome = identity.FindFirst("EmpresaNome").Value;
            var usuarioBancoNome = identity.FindFirst("EmpresaBancoNome").Value;
            var usuarioFilialCodigo = identity.FindFirst("EmpresaFilialCodigo").Value;
            var usuarioCNPJ = identity.FindFirst("EmpresaCNPJ").Value;
            var usuarioEmail = identity.FindFirst("EmpresaEmail").Value;
            var usuarioDataCadastro = Util.ConverteParaData(identity.FindFirst("EmpresaDataCadastro").Value);
            var usuarioStatus = identity.FindFirst("EmpresaStatus").Value;

            return new EmpresaCalteTorAPIBase(usuarioCNPJ, usuarioFilialCodigo, usuarioNome, usuarioBancoNome, usuarioEmail, usuarioDataCadastro, usuarioStatus);
        }

        /// <summary>
        /// carrega configurações da empresa logada nos claims
        /// </summary>
        public ConfigsEmpresaCalteTorAPI CarregaConfigsEmpresaClaim(ClaimsIdentity identity)
        {
            if (identity == null || identity.Claims.Count() == 0)
                return new ConfigsEmpresaCalteTorAPI();

            // EmpresaCNPJ is always left "" here. The company CNPJ comes from
            // CarregaDadosEmpresaClaim instead.
            ConfigsEmpresaCalteTorAPI retorno = new ConfigsEmpresaCalteTorAPI()
            {
                EmpresaCNPJ = "",
                CliforCarteira = identity.FindFirst("ConfiguracaoCliforCarteira").Value,
                CliforCategoriaCredito = identity.FindFirst("ConfiguracaoCliforCategoriaCredito").Value,
                CliforGrupoPreco = identity.FindFirst("ConfiguracaoCliforGrupoPreco").Value,
                CliforGrupoImposto = identity.FindFirst("ConfiguracaoCliforGrupoImposto").Value,
                PedidoOPeracao = identity.FindFirst("ConfiguracaoPedidoOPeracao").Value,
                PedidoFato = identity.FindFirst("ConfiguracaoPedidoFato").Value,
                PedidoNatureza = identity.FindFirst("ConfiguracaoPedidoNatureza").Value,
                PedidoCentroCusto = identity.FindFirst("ConfiguracaoPedidoCentroCusto").Value,
                PedidoTipo = identity.FindFirst("ConfiguracaoPedidoTipo").Value,
                TabelaPrecoPadrao = identity.FindFirst("ConfiguracaoTabelaPrecoPadrao").Value,
                InativaProdutoSemPreco = identity.FindFirst("ConfiguracaoInativaProdutoSemPreco").Value,
                ProdutosPrecosTabelaPrecos = identity.FindFirst("ConfiguracaoProdutosPrecosTabelaPrecos").Value,
                ExportaParaMobile = identity.FindFirst("ConfiguracaoExportaParaMobile").Value,
                ExportaParaEcommerce = identity.FindFirst("ConfiguracaoExportaParaEcommerce").Value,
                ExportaParaNFCE = identity.FindFirst("ConfiguracaoExportaParaNFCE").Value,
            };

            return retorno;
        }

        /// <summary>
        /// retorna se deve utilizar tabela de preços
        /// </summary>
        public bool UtilizaTabelaPreco()
        {
            // Only exactly "S" counts as true, so "s", "Sim" or "" all return false.
            return this.ConfiguracoesEmpresaContexto.ProdutosPrecosTabelaPrecos == "S";
        }

        /// <summary>
        /// carrega regras por empresa
        /// </summary>
        /// <param name="empresaContexto">cnpj filial logada</param>
        /// <param name="acessoValido">true caso seja uma chamada autenticada</param>
        public void CarregaRegrasEmpresa(EmpresaCalteTorAPIBase empresaContexto, bool acessoValido)
        {
            //parametros internos
            string identificador = "CarregaRegrasEmpresa";

            // All failures are caught and turned into notices, so the constructor never throws
            // from this step.
            try
            {
                //carrega string de conexão
                string stringConexao = ConsisteRetornaStringConexao(empresaContexto.BancoNome);

                // se não conseguir montar não deve executar o restante do codigo
                if (Util.StringVaziaNulaEmBranco(stringConexao))
                {
                    // Returning here leaves BancoConexaoConfiguracao unset and skips the branch
                    // lists and the rule load.
                    AdicionaErro("Não foi possível carregar a string de conexão - " + empresaContexto.BancoNome + ".");
                    return;
                }

                //carrega string conexao
                RegraNegocio.Conexao = stringConexao;
                // RegraNegocio.Conexao is assigned through the type, not per instance. The branch
                // queries and RegraNegocioDAL.Carga below run only after it holds this company's
                // connection.
                this.BancoConexaoConfiguracao = new BancoStringConexao(stringConexao);

                //cnpj matriz, filiais e ids
                Servico.Cadastro.FilialServico filialServico = new Servico.Cadastro.FilialServico(NomeClasse);
                // The Comum lists are also assigned through the type, so they hold the branches of
                // the last company loaded.
                Comum.ListaFiliaisCNPJ = filialServico.ListarCNPJsFiliais();
                Comum.ListaCodigoCNPJNomeFiliais = filialServico.ListarCodigoNomeCNPJsFiliais();

                //carrega regras de negócio
                if (empresaContexto != null && !Util.StringVaziaNulaEmBranco(empresaContexto.BancoNome))
                    RegraNegocioDAL.Carga();
            }
            catch (System.Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
            }
        }

        /// <summary>
        /// retorna a string de conexao por empresa dado
        /// </summary>
        /// <param name="nomeBanco">nome do banco ou string de conexao</param>
        /// <returns>string de conexao</returns>
        public string ConsisteRetornaStringConexao(string nomeBanco)
        {
            //parametros internos
            string identificador = "ConsisteRetornaStringConexao";

            try
            {
                string servidor = string.Empty;
                string bancoDados = string.Empty;

                // Input containing ";" is read as "server;database" and only the first two parts
                // are used. Otherwise the whole value is the database name on
                // RegraNegocio.InstanciaCalteTorAPI. A null nomeBanco throws here and ends in the
                // catch, which returns null.
                if (nomeBanco.Contains(";"))
                {
                    string[] vetor = nomeBanco.Split(";");
                    // This turns a doubled backslash into one. For example, "SRV\\INST;Vendas"
                    // gives server "SRV\INST" and database "Vendas".
                    servidor = vetor[0].Replace("\\\\", "\\");
                    bancoDados = vetor[1];
                }
                else
                {
                    servidor = RegraNegocio.InstanciaCalteTorAPI;
                    bancoDados = nomeBanco;
                }

                // For example, "SRV\INST" and "Vendas" give "Data Source=SRV\INST;Initial
                // Catalog=Vendas". The login options are appended next.
                string stringBase = string.Format("Data Source={0};Initial Catalog={1}", servidor, bancoDados);
                // MultipleActiveResultSets=True lets several commands keep readers open on one
                // connection at the same time.
                string strings = stringBase + string.Format(";Persist Security Info=True;User ID={0};Password={1};MultipleActiveResultSets=True;TrustServerCertificate=True;", RegraNegocio.UsuarioCalteTorAPI, RegraNegocio.SenhaCalteTorAPI);

                return strings;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// validações
        /// </summary>
        /// <param name="entidade">entidade</param>
        /// <returns>true ou false</returns>
        public virtual bool Valida(TAPI entidade)
        {
            // Subclasses must override this. Without an override, every validation fails with this
            // notice.
            Notificacoes.AdicionaErro("Método obrigatório não implementado.", "Valida");
            return false;
        }

        #region Ações Básicas

        /// <summary>
        /// retorna id/codigo da entidade
        /// </summary>
        /// <param name="entidade">entidade</param>
        /// <returns>id/código</returns>
        internal virtual string RetornaCodigoIDEntidade(TAPI entidade)
        {
            string id = Util.RetornaValorObjetoAnonimo(entidade, "Id");
            string codigo = Util.RetornaValorObjetoAnonimo(entidade, "Codigo");

            if (Util.StringVaziaNulaEmBranco(id) && Util.StringVaziaNulaEmBranco(codigo))
            {
                Notificacoes.AdicionaErro("Identificador ou código não informado.", "RetornaCodigoIDEntidade");
                return null;
            }

            return Util.StringVaziaNulaEmBranco(id) ? codigo : id;
        }

        /// <summary>
        /// retorna id/codigo da entidade
        /// </summary>
        /// <param name="entidade">entidade</param>
        /// <returns>id/código</returns>
        internal virtual string RetornaNomeDescricaoEntidade(TAPI entidade)
        {
            // This returns the same Id-or-Codigo value as RetornaCodigoIDEntidade and records
            // errors under that method's name.
            string id = Util.RetornaValorObjetoAnonimo(entidade, "Id");
            string codigo = Util.RetornaValorObjetoAnonimo(entidade, "Codigo");

            if (Util.StringVaziaNulaEmBranco(id) && Util.StringVaziaNulaEmBranco(codigo))
            {
                Notificacoes.AdicionaErro("Identificador ou código não informado.", "RetornaCodigoIDEntidade");
                return null;
            }

            return Util.StringVaziaNulaEmBranco(id) ? codigo : id;
        }
        #endregion

        #region Permissoes
        /// <summary>
        /// carrega objeto de permissoes
        /// </summary>
        /// <returns>permissoes</returns>
        private Permissao CarregaPermissoes(string programa, bool bloquearFuncionalidades = false)
        {
            //parametros internos
            string identificador = "CarregaPermissoes";

            // An empty program name is checked before the block flag, so it gets a default
            // Permissao and not Permissao(false).
            if (Util.StringVaziaNulaEmBranco(programa))
            {
                Notificacoes.AdicionaErro("O parametro programa deve ser informado.", identificador);
                Permissoes = new Permissao();
                return Permissoes;
            }
            else if (bloquearFuncionalidades)
            {
                Notificacoes.AdicionaErro("Acesso negado ao usuario.", identificador);
                // Permissao(false) is the fully denied set used for a company-linked user without
                // a code.
                Permissoes = new Permissao(false);
                return Permissoes;
            }

            try
            {
                Permissao permissao = new Permissao();
                MenuItemDAL.GetPermissao(programa, permissao);
                return permissao;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
                return new Permissao();
            }
        }

        #region Descricoes Erros Permissoes

        /// <summary>
        /// retorna descricao erro 'PodeAcessar'
        /// </summary>
        internal string RetornaErroPermissaoAcesso()
        {
            // ProgramaExecucao is appended so the message names the program that was denied.
            return "Usuário sem permissão para acessar o serviço. " + ProgramaExecucao;
        }

        /// <summary>
        /// retorna descricao erro 'PodeIncluir'
        /// </summary>
        internal string RetornaErroPermissaoInclusao()
        {
            return "Usuário sem permissão para INCLUIR no serviço. " + ProgramaExecucao;
        }

        /// <summary>
        /// retorna descricao erro 'PodeAlterar'
        /// </summary>
        internal string RetornaErroPermissaoAlteracao()
        {
            return "Usuário sem permissão para ALTERAR no serviço. " + ProgramaExecucao;
        }

        /// <summary>
        /// retorna descricao erro 'PodeExcluir'
        /// </summary>
        internal string RetornaErroPermissaoExclusao()
        {
            return "Usuário sem permissão para EXCLUIR no serviço. " + ProgramaExecucao;
        }
        #endregion

        /// <summary>
        /// acesso ao serviço?
        /// retorna true caso não possa acessar
        /// </summary>
        /// <returns>true ou false</returns>
        public bool SemPermissao()
        {
            // The sense here is inverted: true means access is denied.
            if (Permissoes.SemPermissao())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoAcesso());
                return true;
            }

            return false;
        }

        /// <summary>
        /// realiza validações para permissao de inclusão, ex: aceita classificação
        /// retorna true caso possa acessar
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeIncluir()
        {
            if (!Permissoes.PodeIncluir())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoInclusao());
                return false;
            }

            return true;
        }

        /// <summary>
        /// realiza validações para permissao de alteração, ex: aceita classificação
        /// retorna true caso possa acessar
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeAlterar()
        {
            if (!Permissoes.PodeAlterar())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoAlteracao());
                return false;
            }

            return true;
        }

        /// <summary>
        /// realiza validações para permissao de exclusão, ex: aceita classificação
        /// retorna true caso possa acessar
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeExcluir()
        {
            if (!Permissoes.PodeExcluir())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoExclusao());
                return false;
            }

            return true;
        }

        /// <summary>
        /// acesso ao serviço
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeAcessar()
        {
            if (!Permissoes.PodeAcessar())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoAcesso());
                return false;
            }

            return true;
        }
        #endregion


        #region Erros

        /// <summary>
        /// retorna a string de erro de Exception
        /// </summary>
        public string RetornaErroExcecao(Exception ex, string idErro)
        {
            // A null idErro is shown as "x". For example, (ex, null) gives "Erro desconhedido em
            // x. " followed by the exception message.
            return "Erro desconhedido em " + (idErro ?? "x") + ". " + ex.Message;
        }

        /// <summary>
        /// limpa erros
        /// </summary>
        public void LimpaErros()
        {
            Notificacoes.LimpaErros();
        }

        /// <summary>
        /// retorna quantidade de erros
        /// </summary>
        public bool TemErros()
        {
            return Notificacoes.TemErros();
        }

        /// <summary>
        /// retorna a quantidade de erros com o identificador informado
        /// </summary>
        /// <returns>True ou false</returns>
        public bool TemErros(string identificador)
        {
            return Notificacoes.TemErros(identificador);
        }

        /// <summary>
        /// erros
        /// </summary>
        /// <returns>erros</returns>
        public string ExibeErros()
        {
            // Reading the errors also clears them, so a repeated call returns only the suffix.
            string erros = Notificacoes.ExibeErros;
            LimpaErros();
            return erros + " - Servico " + ProgramaExecucao;
        }

        /// <summary>
        /// erros filtrados pelo identificador passado
        /// </summary>
        /// <returns>Erros</returns>
        public string ExibeErrosPorCampo(string identificador)
        {
            // Unlike ExibeErros, this does not clear the errors.
            return Notificacoes.ExibeErrosPorCampo(identificador) + " - Servico " + ProgramaExecucao;
        }

        /// <summary>
        /// adiciona erro
        /// </summary>
        /// <param name="mensagem">mensagem</param>
        public void AdicionaErro(string mensagem)
        {
            Notificacoes.AdicionaErro(mensagem);
        }

        /// <summary>
        /// adiciona erro
        /// </summary>
        /// <param name="mensagem">mensagem</param>
        /// <param name="identificador">identificador</param>
        public void AdicionaErro(string mensagem, string identificador)
        {
            Notificacoes.AdicionaErro(mensagem, identificador);
        }

        /// <summary>
        /// adiciona erro
        /// </summary>
        /// <param name="ex">Exception</param>
        public void AdicionaErro(Exception ex)
        {
            Notificacoes.AdicionaErro(ex);
        }

        /// <summary>
        /// adiciona erro
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="identificador">identificador</param>
        public void AdicionaErro(Exception ex, string identificador)
        {
            Notificacoes.AdicionaErro(ex, identificador);
        }
        #endregion

        #region Informacoes
        /// <summary>
        /// adiciona informção
        /// </summary>
        /// <param name="mensagem">mensagem</param>
        public void AdicionaInformacao(string mensagem)
        {
            Notificacoes.AdicionaInformacao(mensagem);
        }

        /// <summary>
        /// adiciona informacao
        /// </summary>
        /// <param name="mensagem">mensagem</param>
        /// <param name="identificador">identificador</param>
        public void AdicionaInformacao(string mensagem, string identificador)
        {
            Notificacoes.AdicionaInformacao(mensagem, identificador);
        }
        #endregion
    }
}
