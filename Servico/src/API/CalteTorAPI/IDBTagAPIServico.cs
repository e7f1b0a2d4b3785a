/*
 * Declares the service contract for the users, companies, configuration records, passwords and
 * tokens of the CalteTor API, built on IServicoAPIBase with UsuarioCalteTorAPI and string as its
 * type arguments. Users are looked up either by numeric id or by e-mail through paired overloads,
 * and companies by CNPJ. The password members pass the encrypted password and its salt as two byte
 * arrays. The token members pass TokenAPI and TokenAPIResponse values between generation, refresh,
 * storage and logout.
 */
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo.API.SegurancaBase;
using Modelo.Configuracao;
using Servico.Base;
using System.Collections.Generic;
using System.Security.Claims;
using Microsoft.IdentityModel.Tokens;

namespace Servico.API.CalteTorAPI
{
    public interface IDBTagAPIServico : IServicoAPIBase<UsuarioCalteTorAPI, string>
    {
        bool AlteraEmpresa(EmpresaCalteTorAPIBase empresa);

		UsuarioCalteTorAPI Alterar(UsuarioCalteTorAPI usuario);

		bool AlterarConfiguracaoEmpresa(ConfigsEmpresaCalteTorAPI configEmpresa);

		bool AlterarConfiguracaoEmpresaUsuario(ConfigsEmpresaUsuarioCalteTorAPI configEmpresa);

		bool AlterarConfiguracaoUsuario(ConfigsUsuarioCalteTorAPI configUsuario);

		/// <summary>
		/// Takes the same login and change-token pair as PodeAlterarSenha, plus the new password.
		/// </summary>
		bool AlteraSenha(string login, string senha, string tokenAlteracaoSenha);

		EmpresaCalteTorAPIBase CadastraEmpresa(EmpresaCalteTorAPIBase empresa);

		UsuarioCalteTorAPI Cadastrar(UsuarioCalteTorAPI usuario);

		bool ConfirmaCadastroUsuario(string tokenConfirmacao,string emailUsuario);

		LoginCalteTorAPI CriaLoginRandomico(string emailUsuario,string senhaGerada);

		bool Existe(int idUsuario);

		bool Existe(string emailUsuario);

		bool RedefineLogin(string emailUsuario);

		(int Id, bool existe, bool ativo) ExisteAtivo(string emailUsuario);

		bool ExisteEmpresa(string cnpj);
		
		/// <summary>
		/// The two out arrays carry the encrypted password and its salt. They have the same types
		/// as the arrays LerSenha returns and VerificaSenhaCriptografada takes, so stored bytes can
		/// be compared with a typed password.
		/// </summary>
		void GeraSenhaCriptografada(string senha, out byte[] senhaCriptografada, out byte[] salt);

		UsuarioCalteTorAPI Ler(int idUsuario);

		UsuarioCalteTorAPI Ler(string emailUsuario);

		ConfigsEmpresaCalteTorAPI LerConfiguracoesEmpresa(string CNPJEmpresa);

		ConfigsEmpresaUsuarioCalteTorAPI LerConfiguracoesEmpresaUsuario(string CNPJEmpresa);

		ConfigsUsuarioCalteTorAPI LerConfiguracoesUsuario(string emailUsuario);

		EmpresaCalteTorAPIBase LerEmpresa(string cnpj);

		void LerSenha(int idUsuario, out byte[] senhaCriptografada, out byte[] salt);

		/// <summary>
		/// When this method is called through the interface with no argument, C# inserts the
		/// default false declared here, whatever default an implementation declares.
		/// </summary>
		List<UsuarioCalteTorAPI> Listar(bool exibirInativos = false);

		List<string> ListarBancosClientes();

		List<Modelo.Configuracao.CodigoDescricaoModelo> ListarCodigoNomeEmpresas(bool exibirInativas = false);

		List<EmpresaCalteTorAPIBase> ListarEmpresas(bool exibirInativas=false);

        List<object> ListarFiliaisCliente(string nomeBancoCliente);

        List<VendedorResumidoCalteTorAPI> ListarVendedoresCliente(string nomeBancoCliente, string cnpjFilial);

		bool PodeAlterarSenha(string login, string TokenAlteracaoSenha);

		bool SenhaConfere(int idUsuario, string senhaDigitada);

		bool VerificaSenhaCriptografada(string senha, byte[] senhaCriptografada, byte[] salt);


		TokenAPI ConsultaDadosUsuarioRetornaToken(string emailUsuario);

		/// <summary>
		/// Takes the user, the company and the company configuration together and returns a
		/// TokenAPI. GravaRefreshTokenLogin then takes a TokenAPI of that type with a login.
		/// </summary>
		TokenAPI GeraGravaToken(
			UsuarioCalteTorAPI usuario,
			EmpresaCalteTorAPIBase empresa,
			ConfigsEmpresaCalteTorAPI configuracoes
		);

		bool GravaRefreshTokenLogin(string login, TokenAPI dadosTokenLogin);

		/// <summary>
		/// Takes the TokenAPIResponse sent by the client, the same type SairLogin accepts, and
		/// returns a new TokenAPI.
		/// </summary>
		TokenAPI GerarTokenRefreshTokenLogin(TokenAPIResponse tokenEnviado);

		bool RemoveRefreshTokenLogin(string login);

		bool RemoveTodosRefreshTokensLogin();

		ClaimsIdentity ValidaTokenRetornaClaimsIdentity(string authToken);

		bool SairLogin(TokenAPIResponse tokenEnviado);


		bool EnviaEmailTokenConfiguracaoAPI(UsuarioCalteTorAPI usuario, bool reenviaSenha = false);

		void ConsisteRetornaUsuarioLiberacao(string nomeBancoCliente, string codigoVendedor, UsuarioCalteTorAPI usuarioAPI);
	}
}
