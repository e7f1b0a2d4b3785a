/*
 * Issues HMAC-SHA256-signed JWTs that carry user, company and configuration claims, together with
 * a random refresh token, and validates incoming tokens back into a ClaimsIdentity. Generation and
 * validation both reload RegraNegocio.JWT into the configuracoesJWT field first, so signing and
 * checking use the same Key, Issuer and Audience. Failures in generation and the algorithm check
 * are recorded through Notificacoes and produce null. AWSConfiguracoesJWT separately reads a
 * JWTConfigs object as JSON from AWS Secrets Manager and throws on failure.
 */
using Amazon;
using Amazon.SecretsManager;
using Amazon.SecretsManager.Model;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using Modelo;
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo.API.SegurancaBase;
using Modelo.Configuracao;
using Servico.Base;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Servico.Ferramenta.Token
{
    public class TokenServico : ServicoBase, ITokenServico
    {
        /// <summary>
        /// Only the IConfiguration constructor sets this; the parameterless constructor leaves it
        /// null.
        /// </summary>
        private IConfiguration configuration;

        /// <summary>
        /// Overwritten at the start of each generation or validation call, so all calls on one
        /// instance share the latest settings.
        /// </summary>
        private JWTConfigs configuracoesJWT;

        public TokenServico(IConfiguration configuration) : base("Token Servico") 
        {
            this.configuration = configuration;
        }

        public TokenServico() : base("Token Servico")
        {
        }


        public TokenAPI GeraToken(UsuarioCalteTorAPI usuario, EmpresaCalteTorAPIBase empresa, ConfigsEmpresaCalteTorAPI configuracoes)
        {
            var metodo = "GeraToken";
            try
            {
                // A null CNPJ throws inside the try block and is reported through the catch below
                // rather than by this check.
                if (usuario == null || empresa == null || configuracoes == null || usuario.Id == 0 || empresa.CNPJ.Equals(""))
                {
                    Notificacoes.AdicionaErro("Parametros devem ser informados.", metodo); return null;
                }

                //Configurações Jwt
                configuracoesJWT = RegraNegocio.JWT;
                // Without a Key no signing key can be built, so generation stops here with an
                // error.
                if (configuracoesJWT == null || configuracoesJWT.Key == null)
                { Notificacoes.AdicionaErro("Erro ao carregar configurações JWT do servidor.", metodo); return null; }




                // Aqui passo os dados do usuario para Claim(Token usado no gatehao)
                var claims = new[]
                {
                    new Claim(JwtRegisteredClaimNames.Sub, configuracoesJWT.Subject),
                    new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()),
                    new Claim(JwtRegisteredClaimNames.Iat, DateTimeOffset.Now.ToUnixTimeSeconds().ToString()),
                    new Claim(ClaimTypes.Role, usuario.Funcao),
                    new Claim(ClaimTypes.Name, usuario.EMail),

                    // dados do usuario
                    new Claim("UsuarioId", usuario.Id.ToString()),
                    new Claim("UsuarioCodigo", usuario.Codigo),
                    new Claim("UsuarioNome", usuario.Nome),
                    new Claim("UsuarioCPF", usuario.CPF),
                    new Claim("UsuarioFuncao", usuario.Funcao),
                    new Claim("UsuarioStatus", usuario.Status),
                    new Claim("UsuarioEMail", usuario.EMail),
                    new Claim("UsuarioTelefone", usuario.Telefone),
                    new Claim("UsuarioOperador", usuario.Operador??""),
                    new Claim("UsuarioLiberacao", usuario.Liberacao??""),

                    // dados da empresa (tabela MASTER)
                    new Claim("EmpresaNome", empresa.Nome),
                    new Claim("EmpresaBancoNome", empresa.BancoNome),
                    new Claim("EmpresaEmail", empresa.Email),
                    new Claim("EmpresaFilialCodigo", empresa.FilialCodigo),
                    new Claim("EmpresaCNPJ", empresa.CNPJ),
                    new Claim("EmpresaDataCadastro", empresa.DataCadastro.ToString()),
                    new Claim("EmpresaStatus", empresa.Status),

                    // configurações (tabela Configuracoes)
                    new Claim("ConfiguracaoCliforCarteira", configuracoes.CliforCarteira),
                    new Claim("ConfiguracaoCliforCategoriaCredito", configuracoes.CliforCategoriaCredito),
                    new Claim("ConfiguracaoCliforGrupoPreco", configuracoes.CliforGrupoPreco),
                    new Claim("ConfiguracaoCliforGrupoImposto", configuracoes.CliforGrupoImposto),
                    new Claim("ConfiguracaoPedidoOPeracao", configuracoes.PedidoOPeracao),
                    new Claim("ConfiguracaoPedidoFato", configuracoes.PedidoFato),
                    new Claim("ConfiguracaoPedidoNatureza", configuracoes.PedidoNatureza),
                    new Claim("ConfiguracaoPedidoCentroCusto", configuracoes.PedidoCentroCusto),
                    new Claim("ConfiguracaoPedidoTipo", configuracoes.PedidoTipo),
                    new Claim("ConfiguracaoTabelaPrecoPadrao", configuracoes.TabelaPrecoPadrao),
                    new Claim("ConfiguracaoInativaProdutoSemPreco", configuracoes.InativaProdutoSemPreco),
                    new Claim("ConfiguracaoProdutosPrecosTabelaPrecos", configuracoes.ProdutosPrecosTabelaPrecos),
                    new Claim("ConfiguracaoExportaParaEcommerce", configuracoes.ExportaParaEcommerce),
                    new Claim("ConfiguracaoExportaParaMobile", configuracoes.ExportaParaMobile),
                    new Claim("ConfiguracaoExportaParaNFCE", configuracoes.ExportaParaNFCE)

                };

                // Reaching this line means every Claim value was non-null. Claim rejects null
                // values, which is why Operador and Liberacao fall back to "", and any other null
                // field ends in the catch below.
                var key = configuracoesJWT.Key;

                // The signing key is the UTF-8 bytes of Key, and validation builds its key the
                // same way, so both sides must read the same Key string.
                var securityKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(key));
                var credentials = new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256);
                var validoDe = DateTime.UtcNow;
                // The access token lives 12 hours: issued at 10:00 UTC, it expires at 22:00 UTC.
                // validoDe is only reported in TokenAPI and is not set as a not-before time.
                var validoAte = DateTime.UtcNow.AddHours(12);

                var token = new JwtSecurityToken(
                    issuer: configuracoesJWT.Issuer,
                    audience: configuracoesJWT.Audience,
                    claims: claims,
                    expires: validoAte,
                    signingCredentials: credentials
                );

                // Serializes the token to the compact header.payload.signature string.
                var tokenJwt = new JwtSecurityTokenHandler().WriteToken(token);
                var refreshTokenGeneretade = GeraTokenRandomico();

                // Refresh expiry is measured from local time, while the access token uses UTC.
                // With RefreshTokenValidityInDays set to 7, the refresh token expires 7 local days
                // from now.
                var validadeRefreshToken = DateTime.Now.AddDays(configuracoesJWT.RefreshTokenValidityInDays);

                var retorno = new TokenAPI(tokenJwt, refreshTokenGeneretade, validoDe, validoAte, validadeRefreshToken);
                return retorno;
            }
            catch (Exception ex)
            {
                // Any exception, including a null claim value, is recorded under "GeraToken", and
                // the caller gets null instead of a token.
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Fills 64 bytes from a cryptographic random generator, and Base64 turns them into an
        /// 88-character string.
        /// </summary>
        public string GeraTokenRandomico()
        {
            var randomNumber = new byte[64];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomNumber);
                return Convert.ToBase64String(randomNumber);
            }
        }

        public string GeraTokenConfirmacaoRandomico()
        {
            // The Guid's 16 bytes become 32 uppercase hexadecimal characters.
            return Convert.ToHexString(Guid.NewGuid().ToByteArray());
        }

        public ClaimsIdentity ValidaTokenRetornaClaimsIdentity(string authToken)
        {
            // Obtém as configurações do JWT
            configuracoesJWT = RegraNegocio.JWT;

            var tokenHandler = new JwtSecurityTokenHandler();
            var validationParameters = GetValidationParameters();
            // ValidateAudience is not set and so keeps its default of true, checking against
            // configuracoesJWT.Audience. The LifetimeValidator replaces the default lifetime
            // check, so no clock skew is allowed.
            var parametros = new TokenValidationParameters
            {
                ValidAudience = configuracoesJWT.Audience,
                ValidIssuer = configuracoesJWT.Issuer,
                ValidateIssuer = true,
                ValidateLifetime = true,
                LifetimeValidator = CustomLifetimeValidator,
                RequireExpirationTime = true,
                IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(configuracoesJWT.Key)), // Usa a chave das configurações
                ValidateIssuerSigningKey = true,
            };

            // ValidateToken throws on a bad signature, issuer, audience or lifetime. Those
            // exceptions leave this method, since it catches nothing, and only the algorithm
            // mismatch below returns null.
            var claim = tokenHandler.ValidateToken(authToken, parametros, out var rawValidatedToken);
            var jwtSecurityToken = rawValidatedToken as JwtSecurityToken;
            // Accepts only tokens whose header algorithm is HmacSha256, compared without regard to
            // case, which matches what GeraToken signs with.
            if (jwtSecurityToken is null
                || !jwtSecurityToken.Header.Alg.Equals(SecurityAlgorithms.HmacSha256, StringComparison.InvariantCultureIgnoreCase))
            {
                Notificacoes.AdicionaErro("Token inválido");
                return null;
            }

            // The as cast returns null if the principal's first identity is not a ClaimsIdentity.
            var claimsIdentity = claim.Identity as ClaimsIdentity;

            return claimsIdentity;
        }

        /// <summary>
        /// notBefore is ignored, and a token without an expiry is rejected. With expiry at 22:00:00
        /// UTC, a check at 22:00:01 UTC returns false.
        /// </summary>
        private bool CustomLifetimeValidator(DateTime? notBefore, DateTime? expires, SecurityToken tokenToValidate, TokenValidationParameters param)
        {
            if (expires != null)
            {
                return expires > DateTime.UtcNow;
            }
            return false;
        }

        /// <summary>
        /// Builds a looser parameter set that turns off lifetime, audience and issuer checks and
        /// keeps only the signing key. Like the other methods, it also refreshes configuracoesJWT.
        /// </summary>
        private TokenValidationParameters GetValidationParameters()
        {
            // Obtém as configurações do JWT
            configuracoesJWT = RegraNegocio.JWT;

            // Configura TokenValidationParameters usando as configurações
            return new TokenValidationParameters
            {
                ValidateLifetime = false, // Desabilita validação de vida útil (opcional)
                ValidateAudience = false, // Desabilita validação de audience (opcional)
                ValidateIssuer = false,   // Desabilita validação de emissor (opcional)
                ValidIssuer = configuracoesJWT.Issuer, // Define emissor válido
                ValidAudience = configuracoesJWT.Audience, // Define audience válido
                IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(configuracoesJWT.Key)), // Usa a chave das configurações
            };
        }

        /// <summary>
        /// Reads the AWSCURRENT version of a fixed secret name in a fixed region and returns it as
        /// JWTConfigs.
        /// </summary>
        public async Task<JWTConfigs> AWSConfiguracoesJWT()
        {
            string secretName = "BradatroAPIJWT";
            string region = "sa-east-1";

            IAmazonSecretsManager client = new AmazonSecretsManagerClient(RegionEndpoint.GetBySystemName(region));

            GetSecretValueRequest request = new GetSecretValueRequest
            {
                SecretId = secretName,
                VersionStage = "AWSCURRENT",
            };

            GetSecretValueResponse response;

            try
            {
                // Any failure of this call, such as a missing secret or missing permission,
                // propagates to the caller.
                response = await client.GetSecretValueAsync(request);
            }
            catch (Exception e)
            {
                throw e;
            }

            // SecretString holds the secret's text and is null for a binary secret. In that case
            // Deserialize throws ArgumentNullException.
            string json = response.SecretString;

            // Converte o JSON em objeto JWTConfigs
            var configuracoesBanco = JsonSerializer.Deserialize<JWTConfigs>(json);
            // A JSON literal null deserializes to null and is turned into an exception here. With
            // the default options, property names must match JWTConfigs case-sensitively, and
            // unmatched properties stay at their defaults.
            if (configuracoesBanco == null)
                throw new Exception("Não foi possível retornar as configurações do banco de dados.");

            return configuracoesBanco;

        }
    }
}
