// Configurações do programa (lidas do TortaVio.exe.config, seção applicationSettings; o valor
// padrão de cada uma é o mesmo do app.config).
namespace TortaVio.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance in a thread-safe wrapper, and Default hands every
        /// caller that same object.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        /// <summary>
        /// Application scope makes the value read-only at run time (no setter, nothing saved per
        /// user), and the attribute's default applies only when the config file has no entry of
        /// this name; the indexer key must match the entry name exactly, accents included.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost,55432;Initial Catalog=tortavio;User ID=tortavio;Password=tortavio")]
        public string Conexão => (string)this["Conexão"];

        /// <summary>
        /// With an empty default, a missing entry reads as an empty string, not null.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CaminhoAplicacao => (string)this["CaminhoAplicacao"];

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CaminhoLog => (string)this["CaminhoLog"];

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ArquivoLog => (string)this["ArquivoLog"];

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LogAlerta => (string)this["LogAlerta"];

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LogErro => (string)this["LogErro"];

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LogSucesso => (string)this["LogSucesso"];

        /// <summary>
        /// Like every setting here it is read as a string, so this flag comes back as text and is
        /// not turned into a bool.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GravaLogBancoDados => (string)this["GravaLogBancoDados"];

        /// <summary>
        /// The API addresses are kept as plain strings and are not parsed or checked as URIs here.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UrlApiDFE => (string)this["UrlApiDFE"];

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UrlApiManifestacao => (string)this["UrlApiManifestacao"];

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UrlApiBoleto => (string)this["UrlApiBoleto"];

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UrlApiCEP => (string)this["UrlApiCEP"];

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UrlApiWeb => (string)this["UrlApiWeb"];
    }
}
