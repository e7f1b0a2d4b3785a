/*
 * Holds a tree of API settings whose nesting (Logging.LogLevel, Kestrel.Endpoints.Http/Https.Url)
 * follows the ASP.NET Core appsettings layout. Every class has a parameterless constructor and
 * property defaults, so a serializer can build each level. The two-URL constructors pass the
 * endpoint URLs down the chain, from the settings to Kestrel, then to Endpoints, then to one
 * object per scheme.
 */
using Modelo.Configuracao;
using System.Text.Json.Serialization;

namespace TortaVio.CanaisComerciais.BradatroApi.Admin
{
    public class BradatroAPIAppSettings
    {
        public string AllowedHosts { get; set; } = "*";

        public string URLSiteAdministracao { get; set; } = string.Empty;

        public string URLAPI { get; set; } = "http://localhost:5272";

        public string VersaoAPI { get; set; } = "v1";

        public bool DesabilitaVerificacaoContaUsuario { get; set; } = true;

        /// <summary>
        /// DBAPI, JWT and SMTP start as null behind the null-forgiving operator, so something such
        /// as deserialization must assign them before they are read.
        /// </summary>
        public InstanciaBancoDadosConfigs DBAPI { get; set; } = null!;

        public JWTConfigs JWT { get; set; } = null!;

        public SMTPConfigs SMTP { get; set; } = null!;

        public BradatroAPILoggin Logging { get; set; } = new BradatroAPILoggin();

        public BradatroAPIKestrel Kestrel { get; set; } = new BradatroAPIKestrel();

        public BradatroAPIAppSettings()
        {

        }

        /// <summary>
        /// Only the Kestrel endpoints take the given URLs. URLAPI and every other property keep
        /// their defaults.
        /// </summary>
        public BradatroAPIAppSettings(string urlHttp, string urlHttps)
        {
            Kestrel = new BradatroAPIKestrel(urlHttp, urlHttps);
        }
    }

    public class BradatroAPILoggin
    {
        public BradatroAPILogLevel LogLevel { get; set; } = new BradatroAPILogLevel();

        public BradatroAPILoggin()
        {

        }
    }

    public class BradatroAPILogLevel
    {
        public string Default { get; set; } = "Information";

        /// <summary>
        /// The attribute makes System.Text.Json use the dotted key "Microsoft.AspNetCore", which
        /// cannot be a C# identifier.
        /// </summary>
        [JsonPropertyName("Microsoft.AspNetCore")]
        public string MicrosoftAspNetCore { get; set; } = "Warning";

        public BradatroAPILogLevel()
        {

        }
    }

    public class BradatroAPIKestrel
    {
        public BradatroAPIEndpointsURLs Endpoints { get; set; } = new BradatroAPIEndpointsURLs();

        public BradatroAPIKestrel()
        {

        }

        public BradatroAPIKestrel(string urlHttp, string urlHttps)
        {
            Endpoints = new BradatroAPIEndpointsURLs(urlHttp, urlHttps);
        }
    }

    public class BradatroAPIEndpointsURLs
    {
        /// <summary>
        /// With no arguments, the endpoints default to port 5272 for HTTP, the same port as the
        /// URLAPI default, and port 7272 for HTTPS.
        /// </summary>
        public BradatroAPIEndpointURL Http { get; set; } = new BradatroAPIEndpointURL("http://localhost:5272");

        public BradatroAPIEndpointURL Https { get; set; } = new BradatroAPIEndpointURL("https://localhost:7272");

        public BradatroAPIEndpointsURLs()
        {

        }

        /// <summary>
        /// Both URLs are stored as given, with no format check, and they replace the default
        /// endpoint objects.
        /// </summary>
        public BradatroAPIEndpointsURLs(string urlHttp, string urlHttps)
        {
            Http = new BradatroAPIEndpointURL(urlHttp);
            Https = new BradatroAPIEndpointURL(urlHttps);
        }
    }

    public class BradatroAPIEndpointURL
    {
        public string Url { get; set; } = string.Empty;

        public BradatroAPIEndpointURL()
        {

        }

        public BradatroAPIEndpointURL(string url)
        {
            Url = url;
        }
    }
}
