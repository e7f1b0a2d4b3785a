/*
 * Manages API users and their companies. Most methods check their arguments and an inherited
 * permission gate (PodeAcessar, PodeIncluir or PodeAlterar), then delegate to CalteTorAPIDAL.
 * Failures and exceptions become entries in the inherited notifications, and the method returns
 * null, false or (0, false, false) instead of throwing. Registration and login reset share one
 * path: a generated password is hashed with a random HMACSHA512 key kept as its salt, the login is
 * saved, and the plain password reaches the user inside an encrypted JSON token sent by email.
 * Access tokens come from the injected token service, and each issued refresh token is stored per
 * login. A refresh token must match and be unexpired before SairLogin removes it or
 * GerarTokenRefreshTokenLogin issues a new token.
 */
using Modelo.API.Bradatro.CalteTorAPI;
using Persistencia.API;
using Servico.Cadastro;
using Servico.Ferramentas.Email;
using Servico.Ferramenta.Token;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Servico;
using Servico.Base;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo._Util;
using System.Collections.Generic;
using System;
using Modelo.API.SegurancaBase;
using System.Linq;
using System.Security.Claims;
using Modelo.Configuracao;

namespace Servico.API.CalteTorAPI
{
    /// <summary>
    /// Apart from the inherited notification list, the only instance state is the injected services
    /// and the configuration values copied in the constructor.
    /// </summary>
    public class CalteTorAPIServico : ServicoBradatroAPIBase<UsuarioCalteTorAPI, string>, IDBTagAPIServico
    {
        private IFilialServico servicoFilial;
        /// <summary>
        /// Token service with two jobs: it creates random confirmation tokens for new logins, and
        /// it issues and validates access tokens. When it fails, its own notifications are copied
        /// into this service's list.
        /// </summary>
        private ITokenServico servicoToken;
        /// <summary>
        /// Administration site URL, passed only to the registration confirmation email.
        /// </summary>
        private string urlSiteCadastro = "";
        /// <summary>
        /// API address embedded in the encrypted configuration token built by
        /// CriaLoginAPITokenCriptografado, together with versaoAPI below.
        /// </summary>
        private string urlAPI = "";
        private string versaoAPI = "";
        /// <summary>
        /// When true, new logins are created already verified and without a pending password-change
        /// token; see CriaLoginRandomico.
        /// </summary>
        private bool desabilitaVerificacaoContaUsuario = false;

        /// <summary>
        /// Configuration values are copied once here, so later changes to them are not seen by this
        /// instance. Convert.ToBoolean treats a missing DesabilitaVerificacaoContaUsuario as false.
        /// Text other than true or false throws a FormatException, which makes construction fail.
        /// </summary>
        public CalteTorAPIServico(IFilialServico filialServico, ITokenServico tokenServico, IHttpContextAccessor httpContextAccessor, IConfiguration configuration, ILoggServico loggServico) : base("FmUsuarios", httpContextAccessor, configuration, loggServico, true, false, false)
        {
            servicoFilial = filialServico;
            servicoToken = tokenServico;
            urlSiteCadastro = configuration["URLSiteAdministracao"];
            urlAPI = configuration["URLAPI"];
            versaoAPI = configuration["VersaoAPI"];
            desabilitaVerificacaoContaUsuario = Convert.ToBoolean(configuration["DesabilitaVerificacaoContaUsuario"]);
        }

        /// <summary>
        /// Registration runs in this order: generate a password, build a login for the user's
        /// email, save the user and login together through the DAL, then attach the encrypted
        /// configuration token and email it. The result of the email call is ignored. A failed send
        /// only adds notifications and the saved user is still returned, so callers should check
        /// the notifications even when the result is not null.
        /// </summary>
        public UsuarioCalteTorAPI Cadastrar(UsuarioCalteTorAPI usuario)
        {
            string nomeMetodo = nameof(Cadastrar);
            try
            {
                if (!PodeIncluir()) return null;

                // The plain password must be kept until the token is built further down, because
                // the login itself holds only its hash and salt.
                string senhaGerada = Senha.Gerar(8, 3);
                LoginCalteTorAPI login = CriaLoginRandomico(usuario.EMail, senhaGerada);
                // usuario is replaced by what the DAL returns; null means the insert did not
                // happen.
                usuario = CalteTorAPIDAL.Cadastrar(usuario, login);
                if (usuario == null) {
                    Notificacoes.AdicionaErro("Erro ao cadastrar usuario");
                    return null;
                }

                // The token uses login.Login, which CriaLoginRandomico set to the user's email,
                // and the plain password generated above.
                usuario.Token = CriaLoginAPITokenCriptografado(login.Login, senhaGerada);
                EnviaEmailTokenConfiguracaoAPI(usuario);
                return usuario;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Updates the user through the DAL behind the PodeAlterar gate. No fields are validated
        /// here, and null is returned both when the gate refuses and on an exception.
        /// </summary>
        public UsuarioCalteTorAPI Alterar(UsuarioCalteTorAPI usuario)
        {
            string nomeMetodo = nameof(Alterar);
            try
            {
                if (!PodeAlterar()) return null;

                return CalteTorAPIDAL.Alterar(usuario);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// An id of 0 short-circuits before Existe is called. Otherwise Existe(int) runs its own
        /// gate and DAL lookup, and a missing user produces the 'não localizado' notification and
        /// null. Existe sits outside the try but catches its own exceptions.
        /// </summary>
        public UsuarioCalteTorAPI Ler(int idUsuario)
        {
            string nomeMetodo = nameof(Ler);
            if (idUsuario == 0 || !Existe(idUsuario))
            {
                Notificacoes.AdicionaErro($"Usuário não localizado com Id {idUsuario}.");
                return null;
            }

            try
            {
                if (!PodeAcessar()) return null;
                UsuarioCalteTorAPI usuario = CalteTorAPIDAL.Ler(idUsuario);

                return usuario;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Looks a user up by email; null, empty or whitespace input is rejected before any gate or
        /// DAL call. ConsultaDadosUsuarioRetornaToken relies on this returning null on every
        /// failure path.
        /// </summary>
        public UsuarioCalteTorAPI Ler(string emailUsuario)
        {
            string nomeMetodo = nameof(Ler);
            if (Util.StringVaziaNulaEmBranco(emailUsuario))
            {
                Notificacoes.AdicionaErro("Parametro EMAILUSUARIO não pode ser nulo ou em branco.");
                return null;
            }

            try
            {
                if (!PodeAcessar()) return null;
                UsuarioCalteTorAPI usuario = CalteTorAPIDAL.Ler(emailUsuario);
                return usuario;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Passes exibirInativos through and gives the DAL a fixed false as its second argument.
        /// </summary>
        public List<UsuarioCalteTorAPI> Listar(bool exibirInativos = false)
        {
            string nomeMetodo = nameof(Listar);
            try
            {
                if (!PodeAcessar()) return null;
                List<UsuarioCalteTorAPI> lista = CalteTorAPIDAL.Listar(exibirInativos, false);
                return lista;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Returns the DAL tuple unchanged. RedefineLogin reads it as (id, ativo,
        /// podeDigitarPedido) and treats an id of 0 or -1 as not found. Every failure path here
        /// returns (0, false, false), so a missing user can only be told apart from a refused gate
        /// or an exception through the notifications.
        /// </summary>
        public (int, bool, bool) ExisteAtivo(string emailUsuario)
        {
            string nomeMetodo = nameof(ExisteAtivo);
            if (Util.StringVaziaNulaEmBranco(emailUsuario))
            {
                Notificacoes.AdicionaErro("Parametro EMAILUSUARIO não pode ser nulo ou em branco.");
                return (0, false, false);
            }

            try
            {
                if (!PodeAcessar()) return (0, false, false);
                return CalteTorAPIDAL.ExisteAtivo(emailUsuario);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return (0, false, false);
            }
        }

        /// <summary>
        /// Checks existence by email; AlteraSenha and LerConfiguracoesUsuario use it as a
        /// precondition. A missing user returns false without adding a notification here.
        /// </summary>
        public bool Existe(string emailUsuario)
        {
            string nomeMetodo = nameof(Existe);
            if (Util.StringVaziaNulaEmBranco(emailUsuario))
            {
                Notificacoes.AdicionaErro("Parametro EMAILUSUARIO não pode ser nulo ou em branco.");
                return false;
            }

            try
            {
                if (!PodeAcessar()) return false;
                return CalteTorAPIDAL.Existe(emailUsuario);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Checks existence by id for Ler(int) and AlterarConfiguracaoUsuario; an id of 0 is
        /// rejected with a notification.
        /// </summary>
        public bool Existe(int idUsuario)
        {
            string nomeMetodo = nameof(Existe);
            if (idUsuario == 0)
            {
                Notificacoes.AdicionaErro("Parametro IDUSUARIO não pode ser 0.");
                return false;
            }

            try
            {
                if (!PodeAcessar()) return false;
                return CalteTorAPIDAL.Existe(idUsuario);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Resets a user's credentials. The user must exist and be active. A new password and login
        /// are generated, the DAL replaces the stored login for that id, and the new encrypted
        /// token is emailed with reenviaSenha set. Returns true once the login is stored; the email
        /// result does not change the return value.
        /// </summary>
        public bool RedefineLogin(string emailUsuario)
        {
            string nomeMetodo = nameof(RedefineLogin);
            if (Util.StringVaziaNulaEmBranco(emailUsuario))
            {
                Notificacoes.AdicionaErro("Parametro EMAILUSUARIO não pode ser nulo ou em branco.");
                return false;
            }

            // This gate sits outside the try; ExisteAtivo and Ler check PodeAcessar again further
            // down.
            if (!PodeAcessar()) return false;
            try
            {
                (int id, bool ativo, bool podeDigitarPedido) = ExisteAtivo(emailUsuario);
                // The DAL can report a missing user as either 0 or -1, and both count as not found
                // here.
                if (id == 0 || id == -1)
                {
                    Notificacoes.AdicionaErro($"Usuário não localizado com email {emailUsuario}.");
                    return false;
                }

                if (!ativo)
                {
                    Notificacoes.AdicionaErro($"Usuário {emailUsuario} inativo.");
                    return false;
                }

                // The user is loaded so the email has the user's data and so the new token can be
                // attached to it; the id comes from ExisteAtivo.
                UsuarioCalteTorAPI usuario = Ler(id);
                if (usuario == null)
                {
                    Notificacoes.AdicionaErro("Não foi possível carregar dados do usuário.");
                    return false;
                }

                string senhaGerada = Senha.Gerar(8, 3);
                // The login is rebuilt from the email parameter with a fresh hash, salt and
                // confirmation tokens, in the same way as for a new registration.
                LoginCalteTorAPI login = CriaLoginRandomico(emailUsuario, senhaGerada);
                if (login == null)
                {
                    Notificacoes.AdicionaErro("Não foi possível gerar um novo login [1].");
                    return false;
                }

                // The token is built only after the new login is saved, so a failed save sends no
                // email.
                bool gravou = CalteTorAPIDAL.RedefineLogin(login, id);
                if (!gravou)
                {
                    Notificacoes.AdicionaErro("Não foi possível gerar um novo login [2].");
                    return false;
                }

                usuario.Token = CriaLoginAPITokenCriptografado(login.Login, senhaGerada);
                EnviaEmailTokenConfiguracaoAPI(usuario, true);

                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Builds an unsaved LoginCalteTorAPI with id 0 for an email. It hashes the given password,
        /// sets fresh confirmation tokens and leaves the refresh token empty. Nothing is persisted
        /// here; Cadastrar and RedefineLogin pass the result to the DAL.
        /// </summary>
        public LoginCalteTorAPI CriaLoginRandomico(string emailUsuario, string senhaGerada)
        {
            string nomeMetodo = nameof(CriaLoginRandomico);
            if (Util.StringVaziaNulaEmBranco(emailUsuario))
            {
                Notificacoes.AdicionaErro("Parametro emailUsuario não pode ser nulo ou em branco.");
                return null;
            }

            try
            {
                LoginCalteTorAPI login = new LoginCalteTorAPI(0);
                byte[] senhaHashGerada;
                byte[] senhaSaltGerada;
                // Hash and salt come from one HMACSHA512 instance, so they must be stored as a
                // pair; VerificaSenhaCriptografada needs both.
                GeraSenhaCriptografada(senhaGerada, out senhaHashGerada, out senhaSaltGerada);
                
                login.Login = emailUsuario;
                login.SenhaHash = senhaHashGerada;
                login.SenhaSalt = senhaSaltGerada;

                // TokenVerificacao is generated whether or not account verification is disabled.
                login.TokenVerificacao = servicoToken.GeraTokenConfirmacaoRandomico();
                // With verification disabled, the account is marked verified now, no
                // password-change token is issued and its expiry is set to now. Otherwise
                // DataVerificacao stays null and a password-change token valid for one day is
                // issued. Example: a login built at 10:00 with verification enabled gets an expiry
                // of 10:00 the next day.
                login.DataVerificacao = desabilitaVerificacaoContaUsuario ? DateTime.Now : null;
                login.TokenAlteracaoSenha = desabilitaVerificacaoContaUsuario ? null : servicoToken.GeraTokenConfirmacaoRandomico();
                login.DataExpiracaoTokenAlteracaoSenha = desabilitaVerificacaoContaUsuario ? DateTime.Now : DateTime.Now.AddDays(1);
                // The refresh token fields start empty; GeraGravaToken stores them once a token is
                // issued.
                login.RefreshToken = null;
                login.DataExpiracaoRefreshToken = null;

                return login;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Builds the configuration token sent to the user. An anonymous object holding a fixed
        /// Nome, the configured API URL and version, the login and the plain password is serialized
        /// to JSON and encrypted with Util.ProtegeString256. System.Text.Json keeps the property
        /// names as declared, so whoever reads the decrypted JSON must expect Nome, URLFull,
        /// Versao, Usuario and Senha.
        /// </summary>
        public string CriaLoginAPITokenCriptografado(string usuario, string senha)
        {
            string nomeMetodo = nameof(CriaLoginAPITokenCriptografado);
            try
            {
                var loginAPI = new
                {
                    Nome = "PROFOXAPI",
                    URLFull = urlAPI,
                    Versao = versaoAPI,
                    Usuario = usuario,
                    Senha = senha
                };

                string json = JsonSerializer.Serialize(loginAPI);
                string jsonCriptografado = Util.ProtegeString256.Encrypt(json);

                return jsonCriptografado;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Sends the registration confirmation with the administration site URL. On failure, the
        /// email service's notifications are copied into this service's list.
        /// </summary>
        public bool EnviaEmailConfirmacaoCadastro(UsuarioCalteTorAPI usuario, LoginCalteTorAPI login)
        {
            string nomeMetodo = nameof(EnviaEmailConfirmacaoCadastro);
            try
            {
                bool retorno = EmailServico.EnviaConfirmacaoCadastroAPI(usuario, login, urlSiteCadastro);
                if (!retorno)
                {
                    Notificacoes.AdicionaErro(EmailServico.ListaNotificacoes);
                    return false;
                }

                return retorno;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Emails the encrypted token held in usuario.Token, so it must be called after Token is
        /// set. Cadastrar calls it with reenviaSenha false and RedefineLogin with true.
        /// </summary>
        public bool EnviaEmailTokenConfiguracaoAPI(UsuarioCalteTorAPI usuario, bool reenviaSenha = false)
        {
            string nomeMetodo = nameof(EnviaEmailConfirmacaoCadastro);
            try
            {
                bool retorno = EmailServico.EnviaTokenConfiguracaoAPI(usuario, reenviaSenha);
                if (!retorno)
                {
                    Notificacoes.AdicionaErro(EmailServico.ListaNotificacoes);
                    return false;
                }

                return retorno;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Reads the stored hash and salt for the id and hashes the typed password again with that
        /// salt. If LerSenha leaves the arrays null (id 0, refused gate or exception),
        /// VerificaSenhaCriptografada rejects the nulls and the result is false.
        /// </summary>
        public bool SenhaConfere(int idUsuario, string senhaDigitada)
        {
            string nomeMetodo = nameof(SenhaConfere);
            if (Util.StringVaziaNulaEmBranco(senhaDigitada))
            {
                Notificacoes.AdicionaErro("Parametro senhaDigitada não pode ser nulo ou em branco.");
                return false;
            }

            try
            {
                if (!PodeAcessar()) return false;
                LerSenha(idUsuario, out byte[] senhaArmazenadaCriptografada, out byte[] senhaArmazenadaSalt);
                bool conferiu = VerificaSenhaCriptografada(senhaDigitada, senhaArmazenadaCriptografada, senhaArmazenadaSalt);
                return conferiu;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Both outputs are set to null first so every early return leaves them assigned; only the
        /// DAL call fills them.
        /// </summary>
        public void LerSenha(int idUsuario, out byte[] senhaCriptografada, out byte[] salt)
        {
            string nomeMetodo = nameof(LerSenha);
            senhaCriptografada = null;
            salt = null;
            if (idUsuario == 0)
            {
                Notificacoes.AdicionaErro("Parametro IDUSUARIO não pode ser 0.");
                return;
            }

            try
            {
                if (!PodeAcessar()) return;
                CalteTorAPIDAL.LerSenha(idUsuario, out senhaCriptografada, out salt);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
            }
        }

        /// <summary>
        /// The token and the email must both be non-blank; the DAL performs the confirmation and
        /// its boolean is returned as is.
        /// </summary>
        public bool ConfirmaCadastroUsuario(string tokenConfirmacao, string emailUsuario)
        {
            string nomeMetodo = nameof(ConfirmaCadastroUsuario);
            if (Util.StringVaziaNulaEmBranco(tokenConfirmacao) || Util.StringVaziaNulaEmBranco(emailUsuario))
            {
                Notificacoes.AdicionaErro("Parametros não podem ser nulos.");
                return false;
            }

            try
            {
                if (!PodeAcessar()) return false;
                return CalteTorAPIDAL.ConfirmarCadastroUsuario(tokenConfirmacao, emailUsuario);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Leaves the check of the login and password-change token to the DAL. AlteraSenha treats a
        /// false result as a wrong or expired token.
        /// </summary>
        public bool PodeAlterarSenha(string login, string tokenAlteracaoSenha)
        {
            string nomeMetodo = nameof(PodeAlterarSenha);
            if (Util.StringVaziaNulaEmBranco(login) || Util.StringVaziaNulaEmBranco(tokenAlteracaoSenha))
            {
                Notificacoes.AdicionaErro("Parametros não podem ser nulos.");
                return false;
            }

            try
            {
                if (!PodeAcessar()) return false;

                return CalteTorAPIDAL.PodeAlterarSenha(login, tokenAlteracaoSenha);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// The order matters. The login must exist, then the password-change token must pass
        /// PodeAlterarSenha, and only then is a new hash with a fresh salt generated and stored, so
        /// each change gets a new salt.
        /// </summary>
        public bool AlteraSenha(string login, string senha, string tokenAlteracaoSenha)
        {
            string nomeMetodo = nameof(AlteraSenha);
            if (Util.StringVaziaNulaEmBranco(login) || Util.StringVaziaNulaEmBranco(senha) || Util.StringVaziaNulaEmBranco(tokenAlteracaoSenha))
            {
                Notificacoes.AdicionaErro("Parametros não podem ser nulos.");
                return false;
            }

            byte[] senhaCriptografada;
            byte[] salt;

            try
            {
                // A missing login returns false here without a notification from this method.
                if (!PodeAcessar() || !Existe(login)) return false;
                if (!PodeAlterarSenha(login, tokenAlteracaoSenha))
                {
                    Notificacoes.AdicionaErro("Sem permissão para alterar senha. Token ou data da alteração maior do que a data da solicitação.");
                    return false;
                }
                GeraSenhaCriptografada(senha, out senhaCriptografada, out salt);

                return CalteTorAPIDAL.AlterarSenha(login, senhaCriptografada, salt);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// new HMACSHA512() generates a random key. That key becomes the salt, and the HMAC of the
        /// UTF-8 password is the 64-byte hash. So the same password gives a different salt and hash
        /// on every call. On an exception both outputs are null.
        /// </summary>
        public void GeraSenhaCriptografada(string senha, out byte[] senhaCriptografada, out byte[] salt)
        {
            string nomeMetodo = nameof(GeraSenhaCriptografada);
            try
            {
                using (var criptografaHMAC = new HMACSHA512())
                {
                    salt = criptografaHMAC.Key;
                    senhaCriptografada = criptografaHMAC.ComputeHash(Encoding.UTF8.GetBytes(senha));
                }
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                salt = null;
                senhaCriptografada = null;
            }
        }

        /// <summary>
        /// Recreates the HMAC with the stored salt as its key and compares the result with the
        /// stored hash byte by byte; SequenceEqual also returns false when the lengths differ.
        /// Example: a password hashed by GeraSenhaCriptografada under key K verifies only when the
        /// same text is hashed again under K.
        /// </summary>
        public bool VerificaSenhaCriptografada(string senha, byte[] senhaCriptografada, byte[] salt)
        {
            string nomeMetodo = nameof(VerificaSenhaCriptografada);
            if (Util.StringVaziaNulaEmBranco(senha) || senhaCriptografada == null || salt == null)
            {
                Notificacoes.AdicionaErro("Parametros senha, senhaCriptografada e salt não podem ser nulo ou em branco.");
                return false;
            }

            try
            {
                using (var criptografaHMAC = new HMACSHA512(salt))
                {
                    byte[] novaSenha = criptografaHMAC.ComputeHash(Encoding.UTF8.GetBytes(senha));
                    return novaSenha.SequenceEqual(senhaCriptografada);
                }
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                salt = null;
                senhaCriptografada = null;
                return false;
            }
        }

        /// <summary>
        /// Logout runs in this order: the access token must validate and give the user's email
        /// through ClaimsIdentity.Name, the stored refresh token for that email must equal the one
        /// sent and be unexpired, and then the stored refresh token is removed.
        /// </summary>
        public bool SairLogin(TokenAPIResponse tokenEnviado)
        {
            string nomeMetodo = nameof(SairLogin);
            // Precondition: tokenEnviado is not null; only its two strings are checked here.
            if (Util.StringVaziaNulaEmBranco(tokenEnviado.Token) || Util.StringVaziaNulaEmBranco(tokenEnviado.RefreshToken))
            {
                Notificacoes.AdicionaErro("Token e RefreshToken devem ser informados.");
                return false;
            }

            try
            {
                ClaimsIdentity tokenDados = ValidaTokenRetornaClaimsIdentity(tokenEnviado.Token);
                if (tokenDados == null) return false; //Notificação é colocada dentro do método

                // The identity's Name is used as the login email for the stored refresh token
                // lookup.
                string emailUsuarioToken = tokenDados.Name;
                if (emailUsuarioToken == null)
                {
                    Notificacoes.AdicionaErro("Não foi possível verificar o email de usuario no token passado.");
                    return false;
                }

                TokenAPI refreshTokenBanco = LerRefreshTokenLogin(emailUsuarioToken);
                if (refreshTokenBanco == null)
                {
                    Notificacoes.AdicionaErro("Erro ao ler o Refresh Token gravado.");
                    return false;
                }

                //Primeiro verifica se o RefreshToken é válido (tabela FmCalteTorAPIlogin), e depois verifica se o token gravado é igual 
                //ao token passado (caso seja diferente, adiciona notificação de erro)
                bool refreshTokenValido = (refreshTokenBanco.RefreshToken == tokenEnviado.RefreshToken &&
                                            !(refreshTokenBanco.DataExpiracaoRefreshToken <= DateTime.Now));
                // Example: a stored 'abc' that expires in one hour passes when 'abc' is sent.
                // Sending 'abd', or a stored expiry at or before now, fails with this single
                // notification.
                if (!refreshTokenValido)
                {
                    Notificacoes.AdicionaErro("Refresh Token inválido ou expirado.");
                    return false;
                }

                // Only this last step goes through the PodeAlterar gate, inside
                // RemoveRefreshTokenLogin.
                return RemoveRefreshTokenLogin(emailUsuarioToken);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Issues a token for an email in these steps: load the user, then its company by
        /// EmpresaCNPJ, then that company's configuration. Next it checks the user's release status
        /// in the client database named by the company, and finally it generates and stores the
        /// token. Each lookup adds its own notification on failure, so this method just returns
        /// null.
        /// </summary>
        public TokenAPI ConsultaDadosUsuarioRetornaToken(string emailUsuario)
        {
            string nomeMetodo = nameof(ConsultaDadosUsuarioRetornaToken);
            if (Util.StringVaziaNulaEmBranco(emailUsuario))
            {
                Notificacoes.AdicionaErro("Parametro emailUsuario deve ser informado.");
                return null;
            }

            try
            {
                UsuarioCalteTorAPI usuario = Ler(emailUsuario);
                if (usuario == null) return null;

                EmpresaCalteTorAPIBase empresa = LerEmpresa(usuario.EmpresaCNPJ);
                if (empresa == null) return null;

                ConfigsEmpresaCalteTorAPI configEmpresa = LerConfiguracoesEmpresa(usuario.EmpresaCNPJ);
                if (configEmpresa == null) return null;

                // Liberacao is read from the same usuario object right after this call. 'B' means
                // blocked and stops the token from being issued.
                ConsisteRetornaUsuarioLiberacao(empresa.BancoNome, usuario.Codigo, usuario);
                if (usuario == null || usuario.Liberacao == "B") //B=Bloqueado
                {
                    Notificacoes.AdicionaErro($"Usuário {usuario.Codigo} sem permissão de acesso à API.");
                    return null;
                }

                TokenAPI retorno = GeraGravaToken(usuario, empresa, configEmpresa);
                return retorno;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Asks the token service for a token and treats a null result, or any error in that
        /// service's notifications, as failure. It then stores the refresh token under the user's
        /// email. The token is returned only if storing succeeded, so a returned token has had its
        /// refresh token written.
        /// </summary>
        public TokenAPI GeraGravaToken(UsuarioCalteTorAPI usuario, EmpresaCalteTorAPIBase empresa, ConfigsEmpresaCalteTorAPI configuracoes)
        {
            string nomeMetodo = nameof(GeraGravaToken);
            if (usuario == null || empresa == null || configuracoes == null)
            {
                Notificacoes.AdicionaErro("Parâmetros não podem ser nulos.");
                return null;
            }

            try
            {
                TokenAPI dadosToken = servicoToken.GeraToken(usuario, empresa, configuracoes);
                if (dadosToken == null || servicoToken.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoToken.Notificacoes.ExibeErros);
                    return null;
                }

                bool gravou = GravaRefreshTokenLogin(usuario.EMail, dadosToken);
                return gravou ? dadosToken : null;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Stores the refresh token data under the login, which is the user's email here. A false
        /// from the DAL adds a generic database error.
        /// </summary>
        public bool GravaRefreshTokenLogin(string login, TokenAPI dadosTokenLogin)
        {
            string nomeMetodo = nameof(GravaRefreshTokenLogin);
            if (dadosTokenLogin == null || Util.StringVaziaNulaEmBranco(login))
            {
                Notificacoes.AdicionaErro("Parametros login e dadosTokenLogin não podem ser nulos.");
                return false;
            }

            try
            {
                if (!PodeAlterar()) return false;

                bool gravou = CalteTorAPIDAL.GravaRefreshTokenLogin(login, dadosTokenLogin);
                if (!gravou) Notificacoes.AdicionaErro("Erro ao gravar os dados do refresh token no banco de dados.");
                return gravou;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Clears the stored refresh token for one login behind the PodeAlterar gate; SairLogin
        /// calls it as its last step.
        /// </summary>
        public bool RemoveRefreshTokenLogin(string login)
        {
            string nomeMetodo = nameof(RemoveRefreshTokenLogin);
            if (Util.StringVaziaNulaEmBranco(login))
            {
                Notificacoes.AdicionaErro("Parametro login não pode ser nulo.");
                return false;
            }

            try
            {
                if (!PodeAlterar()) return false;
                return CalteTorAPIDAL.RemoveRefreshTokenLogin(login);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Works like RemoveRefreshTokenLogin but for every login at once, so there is no argument
        /// to validate.
        /// </summary>
        public bool RemoveTodosRefreshTokensLogin()
        {
            string nomeMetodo = nameof(RemoveTodosRefreshTokensLogin);

            try
            {
                if (!PodeAlterar()) return false;
                return CalteTorAPIDAL.RemoveTodosRefreshTokensLogin();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// SairLogin and GerarTokenRefreshTokenLogin treat a null result as an error. An exception
        /// becomes a notification and returns null.
        /// </summary>
        public TokenAPI LerRefreshTokenLogin(string email)
        {
            string nomeMetodo = nameof(LerRefreshTokenLogin);
            try
            {
                return CalteTorAPIDAL.LerRefreshTokenLogin(email);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Refresh runs the same checks as SairLogin: a valid access token, the email from its
        /// Name, and a stored refresh token that is equal and unexpired. Instead of removing the
        /// refresh token, it issues a new token through ConsultaDadosUsuarioRetornaToken, which
        /// reads the user, company and release status again.
        /// </summary>
        public TokenAPI GerarTokenRefreshTokenLogin(TokenAPIResponse tokenEnviado)
        {
            string nomeMetodo = nameof(GerarTokenRefreshTokenLogin);
            if (Util.StringVaziaNulaEmBranco(tokenEnviado.Token) || Util.StringVaziaNulaEmBranco(tokenEnviado.RefreshToken))
            {
                Notificacoes.AdicionaErro("Token e RefreshToken devem ser informados.");
                return null;
            }

            try
            {
                ClaimsIdentity tokenDados = ValidaTokenRetornaClaimsIdentity(tokenEnviado.Token);
                if (tokenDados == null) return null; //Notificação é colocada dentro do método

                string emailUsuarioToken = tokenDados.Name;
                if (emailUsuarioToken == null)
                {
                    Notificacoes.AdicionaErro("Não foi possível verificar o email de usuario no token passado.");
                    return null;
                }

                TokenAPI refreshTokenBanco = LerRefreshTokenLogin(emailUsuarioToken);
                if (refreshTokenBanco == null)
                {
                    Notificacoes.AdicionaErro("Erro ao ler o Refresh Token gravado.");
                    return null;
                }

                //Primeiro verifica se o RefreshToken é válido (tabela FmCalteTorAPIlogin), e depois verifica se o token gravado é igual 
                //ao token passado (caso seja diferente, adiciona notificação de erro)
                bool refreshTokenValido = (refreshTokenBanco.RefreshToken == tokenEnviado.RefreshToken &&
                                            !(refreshTokenBanco.DataExpiracaoRefreshToken <= DateTime.Now));
                // Matching and expiry are checked together, so either failure gives the same
                // message.
                if (!refreshTokenValido)
                {
                    Notificacoes.AdicionaErro("Refresh Token inválido ou expirado.");
                    return null;
                }

                // GeraGravaToken stores the new token's refresh token before it is returned.
                return ConsultaDadosUsuarioRetornaToken(emailUsuarioToken);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Wraps the token service's validation and copies its errors into this service. SairLogin
        /// and GerarTokenRefreshTokenLogin rely on a null return already carrying a notification.
        /// </summary>
        public ClaimsIdentity ValidaTokenRetornaClaimsIdentity(string authToken)
        {
            string nomeMetodo = nameof(ValidaTokenRetornaClaimsIdentity);
            if (Util.StringVaziaNulaEmBranco(authToken))
            {
                Notificacoes.AdicionaErro("Parametro authToken deve ser informado.");
                return null;
            }

            try
            {
                ClaimsIdentity retorno = servicoToken.ValidaTokenRetornaClaimsIdentity(authToken);
                // A non-null identity is still rejected if the token service recorded any error.
                if (retorno == null || servicoToken.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoToken.Notificacoes.ExibeErros);
                    return null;
                }

                return retorno;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// configUsuario must not be null. The id must be non-zero and must exist, both checked
        /// before the PodeAlterar gate. The existence check runs outside the try but catches its
        /// own exceptions.
        /// </summary>
        public bool AlterarConfiguracaoUsuario(ConfigsUsuarioCalteTorAPI configUsuario)
        {
            string nomeMetodo = nameof(AlterarConfiguracaoUsuario);
            if (configUsuario.UsuarioId == 0)
            {
                Notificacoes.AdicionaErro("Parametro IDUSUARIO não pode ser 0.");
                return false;
            }

            if (!Existe(configUsuario.UsuarioId))
            {
                Notificacoes.AdicionaErro($"Usuário não localizado com ID {configUsuario.UsuarioId}");
                return false;
            }

            try
            {
                if (!PodeAlterar()) return false;
                return CalteTorAPIDAL.AlterarConfiguracaoUsuario(configUsuario);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Rejects a blank email and an unknown user before the gate, then the DAL reads the
        /// configuration by email.
        /// </summary>
        public ConfigsUsuarioCalteTorAPI LerConfiguracoesUsuario(string emailUsuario)
        {
            string nomeMetodo = nameof(LerConfiguracoesUsuario);
            if  (Util.StringVaziaNulaEmBranco(emailUsuario))
            {
                Notificacoes.AdicionaErro("Parametro emailUsuario não pode ser 0.");
                return null;
            }

            if (!Existe(emailUsuario))
            {
                Notificacoes.AdicionaErro("Erro ao carregar ConfigUsuario. Usuário não localizado com email " + emailUsuario + ".");
                return null;
            }

            try
            {
                if (!PodeAcessar()) return null;
                return CalteTorAPIDAL.LerConfiguracoesUsuario(emailUsuario);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// An existing CNPJ returns the passed empresa, not null, along with an error notification.
        /// Callers must look at the notifications to tell a duplicate from a successful insert.
        /// </summary>
        public EmpresaCalteTorAPIBase CadastraEmpresa(EmpresaCalteTorAPIBase empresa)
        {
            string nomeMetodo = nameof(CadastraEmpresa);
            try
            {
                if (!PodeIncluir()) return null;
                if (ExisteEmpresa(empresa.CNPJ))
                {
                    Notificacoes.AdicionaErro("Empresa CNPJ " + empresa.CNPJ + " cadastrada no banco de dados. Utilize o método Alterar.");
                    return empresa;
                }

                return CalteTorAPIDAL.CadastrarEmpresa(empresa);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// An update requires the CNPJ to exist already; this mirrors the duplicate check in
        /// CadastraEmpresa.
        /// </summary>
        public bool AlteraEmpresa(EmpresaCalteTorAPIBase empresa)
        {
            string nomeMetodo = nameof(AlteraEmpresa);
            try
            {
                if (!PodeAlterar()) return false;
                if (!ExisteEmpresa(empresa.CNPJ))
                {
                    Notificacoes.AdicionaErro("Empresa CNPJ " + empresa.CNPJ + " inexistente no banco de dados.");
                    return false;
                }
                return CalteTorAPIDAL.AlterarEmpresa(empresa);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        public List<EmpresaCalteTorAPIBase> ListarEmpresas(bool exibirInativas = false)
        {
            string nomeMetodo = nameof(ListarEmpresas);
            try
            {
                if (!PodeAcessar()) return null;
                return CalteTorAPIDAL.ListarEmpresas(exibirInativas);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Reads a company by CNPJ behind the gate. ConsultaDadosUsuarioRetornaToken and
        /// LerConfiguracoesEmpresaUsuario use the returned BancoNome to reach the client database.
        /// </summary>
        public EmpresaCalteTorAPIBase LerEmpresa(string cnpj)
        {
            string nomeMetodo = nameof(LerEmpresa);
            if (Util.StringVaziaNulaEmBranco(cnpj))
            {
                Notificacoes.AdicionaErro("Parametro CNPJ não pode ser nulo ou em branco.");
                return null;
            }

            try
            {
                if (!PodeAcessar()) return null;
                return CalteTorAPIDAL.LerEmpresa(cnpj);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Serves as the precondition for company updates and for reading and writing company
        /// configurations.
        /// </summary>
        public bool ExisteEmpresa(string cnpj)
        {
            string nomeMetodo = nameof(ExisteEmpresa);
            if (Util.StringVaziaNulaEmBranco(cnpj))
            {
                Notificacoes.AdicionaErro("Parametro CNPJ não pode ser nulo ou em branco.");
                return false;
            }

            try
            {
                if (!PodeAcessar()) return false;
                return CalteTorAPIDAL.ExisteEmpresa(cnpj);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }
        public List<CodigoDescricaoModelo> ListarCodigoNomeEmpresas(bool exibirInativas = false)
        {
            string nomeMetodo = nameof(ListarCodigoNomeEmpresas);
            try
            {
                if (!PodeAcessar()) return null;
                return CalteTorAPIDAL.ListarCodigoNomeEmpresas(exibirInativas);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Checks a null config, a blank CNPJ and an unknown company in that order, each with its
        /// own notification, before the PodeAlterar gate.
        /// </summary>
        public bool AlterarConfiguracaoEmpresaUsuario(ConfigsEmpresaUsuarioCalteTorAPI configEmpresa)
        {
            string nomeMetodo = nameof(AlterarConfiguracaoEmpresaUsuario);
            if (configEmpresa == null)
            {
                Notificacoes.AdicionaErro("Parametro configEmpresa não pode ser nulo.");
                return false;
            }

            if (Util.StringVaziaNulaEmBranco(configEmpresa.EmpresaCNPJ))
            {
                Notificacoes.AdicionaErro("Parametro CNPJEmpresa não pode ser nulo ou em branco.");
                return false;
            }

            if (!ExisteEmpresa(configEmpresa.EmpresaCNPJ))
            {
                Notificacoes.AdicionaErro("Erro ao alterar ConfigEmpresa. Empresa não localizada com CNPJ " + configEmpresa.EmpresaCNPJ + ".");
                return false;
            }

            try
            {
                if (!PodeAlterar()) return false;
                return CalteTorAPIDAL.AlterarConfiguracaoEmpresaUsuario(configEmpresa);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// When PermiteDefinirVendedorNoPedido is 'S', the company is read again to get BancoNome.
        /// The vendors of that client database for the company's CNPJ are then attached to
        /// ListaVendedoresAdicionais; otherwise the list stays as the DAL returned it.
        /// </summary>
        public ConfigsEmpresaUsuarioCalteTorAPI LerConfiguracoesEmpresaUsuario(string CNPJEmpresa)
        {
            string nomeMetodo = nameof(LerConfiguracoesEmpresaUsuario);
            if (Util.StringVaziaNulaEmBranco(CNPJEmpresa))
            {
                Notificacoes.AdicionaErro("Parametro CNPJEmpresa não pode ser nulo ou em branco.");
                return null;
            }

            if (!ExisteEmpresa(CNPJEmpresa))
            {
                Notificacoes.AdicionaErro("Erro ao ler ConfigEmpresa. Empresa não localizada com CNPJ " + CNPJEmpresa + ".");
                return null;
            }

            try
            {
                if (!PodeAcessar()) return null;
                ConfigsEmpresaUsuarioCalteTorAPI configEmpresaUsuario = CalteTorAPIDAL.LerConfiguracoesEmpresaUsuario(CNPJEmpresa);
                if (configEmpresaUsuario.PermiteDefinirVendedorNoPedido == "S") 
                {
                    //Lista de vendedores/representantes
                    EmpresaCalteTorAPIBase empresa = LerEmpresa(CNPJEmpresa);
                    configEmpresaUsuario.ListaVendedoresAdicionais = ListarVendedoresCliente(empresa.BancoNome, empresa.CNPJ);
                }

                return configEmpresaUsuario;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Uses the same validation chain as AlterarConfiguracaoEmpresaUsuario, for the
        /// company-level configuration that GeraGravaToken receives.
        /// </summary>
        public bool AlterarConfiguracaoEmpresa(ConfigsEmpresaCalteTorAPI configEmpresa)
        {
            string nomeMetodo = nameof(AlterarConfiguracaoEmpresa);
            if (configEmpresa == null)
            {
                Notificacoes.AdicionaErro("Parametro configEmpresa não pode ser nulo.");
                return false;
            }

            if (Util.StringVaziaNulaEmBranco(configEmpresa.EmpresaCNPJ))
            {
                Notificacoes.AdicionaErro("Parametro CNPJEmpresa não pode ser nulo ou em branco.");
                return false;
            }

            if (!ExisteEmpresa(configEmpresa.EmpresaCNPJ))
            {
                Notificacoes.AdicionaErro("Erro ao alterar ConfigEmpresa. Empresa não localizada com CNPJ " + configEmpresa.EmpresaCNPJ + ".");
                return false;
            }

            try
            {
                if (!PodeAlterar()) return false;
                return CalteTorAPIDAL.AlterarConfiguracaoEmpresa(configEmpresa);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// ConsultaDadosUsuarioRetornaToken calls this, and a null result here stops the token from
        /// being issued.
        /// </summary>
        public ConfigsEmpresaCalteTorAPI LerConfiguracoesEmpresa(string CNPJEmpresa)
        {
            string nomeMetodo = nameof(LerConfiguracoesEmpresa);
            if (Util.StringVaziaNulaEmBranco(CNPJEmpresa))
            {
                Notificacoes.AdicionaErro("Parametro CNPJEmpresa não pode ser nulo ou em branco.");
                return null;
            }

            if (!ExisteEmpresa(CNPJEmpresa))
            {
                Notificacoes.AdicionaErro("Erro ao ler ConfigEmpresa. Empresa não localizada com CNPJ " + CNPJEmpresa + ".");
                return null;
            }

            try
            {
                if (!PodeAcessar()) return null;
                return CalteTorAPIDAL.LerConfiguracoesEmpresa(CNPJEmpresa);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        public List<string> ListarBancosClientes()
        {
            string nomeMetodo = nameof(ListarBancosClientes);
            try
            {
                if (!PodeAcessar()) return null;
                return CalteTorAPIDAL.ListarBancosClientes();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Resolves the client database's connection string through the inherited
        /// ConsisteRetornaStringConexao and reads the branches from it. A blank string is reported
        /// with the inherited AdicionaErro and returns null.
        /// </summary>
        public List<object> ListarFiliaisCliente(string nomeBancoCliente)
        {
            string nomeMetodo = nameof(ListarFiliaisCliente);
            if (Util.StringVaziaNulaEmBranco(nomeBancoCliente))
            {
                Notificacoes.AdicionaErro("Parametro nomeBancoCliente não pode ser nulo ou em branco.");
                return null;
            }

            try
            {
                if (!PodeAcessar()) return null;
                string stringConexaoCliente = ConsisteRetornaStringConexao(nomeBancoCliente);
                if (Util.StringVaziaNulaEmBranco(stringConexaoCliente))
                {
                    AdicionaErro("Não foi possível carregar a string de conexão - " + nomeBancoCliente + ".");
                    return null;
                }

                return CalteTorAPIDAL.ListarFiliaisCliente(stringConexaoCliente);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Each parameter is checked on its own so that every blank one gets its own notification.
        /// Example: if both are blank, two notifications are added and null is returned.
        /// </summary>
        public List<VendedorResumidoCalteTorAPI> ListarVendedoresCliente(string nomeBancoCliente, string cnpjFilial)
        {
            string nomeMetodo = nameof(ListarVendedoresCliente);
            if (Util.StringVaziaNulaEmBranco(nomeBancoCliente) || Util.StringVaziaNulaEmBranco(cnpjFilial))
            {
                if (Util.StringVaziaNulaEmBranco(nomeBancoCliente)) Notificacoes.AdicionaErro("Parametro nomeBancoCliente não pode ser nulo ou em branco.", nomeMetodo);
                if (Util.StringVaziaNulaEmBranco(cnpjFilial)) Notificacoes.AdicionaErro("Parametro cnpjFilial não pode ser nulo ou em branco.", nomeMetodo);
                return null;
            }

            try
            {
                if (!PodeAcessar()) return null;
                string stringConexaoCliente = ConsisteRetornaStringConexao(nomeBancoCliente);
                if (Util.StringVaziaNulaEmBranco(stringConexaoCliente))
                {
                    AdicionaErro("Não foi possível carregar a string de conexão - " + nomeBancoCliente + ".");
                    return null;
                }

                return CalteTorAPIDAL.ListarVendedoresCliente(stringConexaoCliente, cnpjFilial);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Returns nothing. It resolves the client connection and hands usuarioAPI to the DAL, and
        /// the caller reads that object afterwards. There is no permission gate, and errors go
        /// through the inherited AdicionaErro.
        /// </summary>
        public void ConsisteRetornaUsuarioLiberacao(string nomeBancoCliente, string codigoVendedor, UsuarioCalteTorAPI usuarioAPI)
        {
            string nomeMetodo = nameof(ConsisteRetornaUsuarioLiberacao);
            try
            {
                string stringConexaoCliente = ConsisteRetornaStringConexao(nomeBancoCliente);
                if (Util.StringVaziaNulaEmBranco(stringConexaoCliente))
                {
                    AdicionaErro("Não foi possível carregar a string de conexão - " + nomeBancoCliente + ".");
                    return;
                }

                CalteTorAPIDAL.RetornaUsuarioLiberacao(stringConexaoCliente, codigoVendedor, usuarioAPI);
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, nomeMetodo);
            }
        }

    }
}
