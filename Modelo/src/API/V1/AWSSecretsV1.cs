/*
 * Groups production and test database settings with the JWT and SMTP configuration sections in one
 * settable object.
 */
using Modelo.Configuracao;

namespace Modelo.API.V1
{
    public class AWSSecretsV1
    {
        #region "Propriedades"
        public InstanciaBancoDadosConfigs BancoProducao { get; set; }
        public InstanciaBancoDadosConfigs BancoTeste { get; set; }
        public JWTConfigs JWT { get; set; }
        public SMTPConfigs SMTP { get; set; }

        #endregion

    }
}
