/*
 * Holds SMTP account settings in two forms: ConfiguracaoSMTP is a plain object that can be filled
 * from stored text, and ConexaoSMTP is one static account shared by the whole process. Configura
 * copies a ConfiguracaoSMTP, or loose values, into the static account. On the way it encrypts the
 * password unless the password is blank or marked as already encrypted. Both forms apply the same
 * completeness check.
 */
using MailKit.Security;
using Modelo._Util;
using Servico.Ferramentas.Email;

namespace Servico.Ferramenta.Email.Modelo
{
    /// <summary>
    /// One SMTP account's settings, as stored per user and branch or read from the app settings.
    /// </summary>
    public class ConfiguracaoSMTP
    {
        public string NomeConta { get; set; } = "";
        public string Email { get; set; } = "";
        public string Usuario { get; set; } = "";
        public string Senha { get; set; } = "";
        public string ClientId { get; set; } = "";
        public string Scope { get; set; } = "";
        public string UrlRedirecionamento { get; set; } = "";
        public string Servidor { get; set; } = "";
        public int Porta { get; set; }
        /// <summary>Name of a SecureSocketOptions value ("Auto", "SslOnConnect" ...).</summary>
        public string Seguranca { get; set; } = "";
        /// <summary>Whether Senha is already encrypted.</summary>
        public bool SenhaCriptografada { get; set; }

        public ConfiguracaoSMTP() { }

        public ConfiguracaoSMTP(string email, string usuario, string senha, string clientId, string scope, string urlRedirecionamento,
            string servidor, string porta, string seguranca, bool senhaCriptografada, string nomeConta)
        {
            Email = email ?? "";
            Usuario = usuario ?? "";
            Senha = senha ?? "";
            ClientId = clientId ?? "";
            Scope = scope ?? "";
            UrlRedirecionamento = urlRedirecionamento ?? "";
            Servidor = servidor ?? "";
            // The port arrives as text and is converted by Util.ConverteParaInteiro;
            // ConsisteDadosConexao later requires it to be above zero.
            Porta = Util.ConverteParaInteiro(porta);
            Seguranca = seguranca ?? "";
            SenhaCriptografada = senhaCriptografada;
            NomeConta = nomeConta ?? "";
        }

        /// <summary>An account can be used when it names the address, user, password, server and a port.</summary>
        public bool ConsisteDadosConexao(bool senhaCripto = false)
        {
            return !Util.StringVaziaNulaEmBranco(Email) && !Util.StringVaziaNulaEmBranco(Usuario) && !Util.StringVaziaNulaEmBranco(Senha)
                && !Util.StringVaziaNulaEmBranco(Servidor) && Porta > 0;
        }
    }

    /// <summary>
    /// The SMTP account in use by this program. The password is kept encrypted, as EmailServico
    /// decrypts it when it authenticates.
    /// </summary>
    public static class ConexaoSMTP
    {
        /// <summary>
        /// This key is passed to Util.ProtegeString.Encrypt in Configura, and whatever reverses
        /// that encryption must use the same key.
        /// </summary>
        internal const string ChaveProtecao = "CHAVE_PROTECAO_AQUI";

        public static string NomeConta { get; private set; } = "";
        public static string Email { get; private set; } = "";
        public static string Usuario { get; private set; } = "";
        public static string Senha { get; private set; } = "";
        public static string Servidor { get; private set; } = "";
        public static int Porta { get; private set; }
        /// <summary>
        /// Until Configura runs, every text is empty, the port is zero and the protocol is None, so
        /// ConsisteDadosConexao returns false.
        /// </summary>
        public static SecureSocketOptions ProtocoloSeguranca { get; private set; } = SecureSocketOptions.None;

        public static void Configura(string email, string usuario, string senha, string servidor, int porta, string seguranca, string nomeConta, bool senhaCripto)
        {
            Email = email ?? "";
            Usuario = usuario ?? "";
            // Only a non-blank password that is not already encrypted gets encrypted. For example,
            // "abc" with senhaCripto false is encrypted, null becomes empty, and a blank or
            // pre-encrypted value is kept as given, which avoids encrypting twice.
            Senha = senhaCripto || Util.StringVaziaNulaEmBranco(senha) ? senha ?? "" : Util.ProtegeString.Encrypt(senha, ChaveProtecao);
            Servidor = servidor ?? "";
            Porta = porta;
            // The security text is turned into a SecureSocketOptions value by
            // EmailServico.ConverteStringEmProtocoloSeguranca.
            ProtocoloSeguranca = EmailServico.ConverteStringEmProtocoloSeguranca(seguranca);
            NomeConta = nomeConta ?? "";
        }

        /// <summary>
        /// ClientId, Scope and UrlRedirecionamento are not carried into the static account, and
        /// SenhaCriptografada decides whether Senha is encrypted here.
        /// </summary>
        public static void Configura(ConfiguracaoSMTP configuracao)
        {
            Configura(configuracao.Email, configuracao.Usuario, configuracao.Senha, configuracao.Servidor, configuracao.Porta,
                configuracao.Seguranca, configuracao.NomeConta, configuracao.SenhaCriptografada);
        }

        public static bool ConsisteDadosConexao()
        {
            // The stored Senha is normally encrypted, so this check tests only that a password is
            // present, not that it is correct.
            return !Util.StringVaziaNulaEmBranco(Email) && !Util.StringVaziaNulaEmBranco(Usuario) && !Util.StringVaziaNulaEmBranco(Senha)
                && !Util.StringVaziaNulaEmBranco(Servidor) && Porta > 0;
        }
    }
}
