/*
 * Sends e-mail over SMTP with MailKit and manages the SMTP account settings that the sends depend
 * on. Ready-made senders (supplier quotation, invoice, API sign-up confirmation, API token) build
 * a MensagemEmail and pass it to Envia, which opens one connection and hands each message to
 * ExecutaEnvio. Settings are stored per user and optional branch through MemoriaDAL and loaded
 * into the static ConexaoSMTP, so a Carrega or Grava call has to set ConexaoSMTP before any send
 * can succeed. Every step adds to the static ListaNotificacoes and to the log; callers read that
 * list afterwards through TemErros, ExibeErros or ExibeListaNotificacoes.
 */
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo.Configuracao;
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo;
using Modelo._Util;
using MailKit;
using Servico.Ferramenta.Email.Modelo;
using Modelo.Cadastro;

namespace Servico.Ferramentas.Email
{
    public class EmailServico
    {
        public static List<object> OpcoesSeguranca;
        /// <summary>
        /// Set only by the constructor below. The static Envia methods take their messages as
        /// arguments and never read this property.
        /// </summary>
        public Ferramenta.Email.Modelo.MensagemEmail Mensagem { get; private set; }
        /// <summary>
        /// One list shared by every caller. Envia replaces it at the start of each batch, and both
        /// success and error entries are appended to it.
        /// </summary>
        public static List<string> ListaNotificacoes { get; private set; } = new List<string>();

        /// <summary>
        /// Only builds Mensagem from the print order, template and attachments. Nothing is sent
        /// until the message is passed to Envia.
        /// </summary>
        public EmailServico(PedidoImpressao pedido, Modelum modelo, List<string> caminhoAnexos,
            string assunto = "", string destinatarioEmail = "", string destinatarioNome = "", string cc = "", string cco = "")
        {
            Mensagem = new Ferramenta.Email.Modelo.MensagemEmail(pedido, modelo, caminhoAnexos, assunto, destinatarioEmail, destinatarioNome, cc, cco);
        }

        /// <summary>
        /// Builds the choices for a security-protocol picker: the SecureSocketOptions value names
        /// with an empty string inserted at index 0, so "no choice" is the first entry.
        /// </summary>
        public static List<string> ListaProtocoloSeguranca()
        {
            var lista = Enum.GetValues(typeof(SecureSocketOptions)).Cast<SecureSocketOptions>().Select(v => v.ToString()).ToList();

            lista.Insert(0, "");

            return lista;
        }

        /// <summary>
        /// Maps a protocol name back to the enum. Any text not listed, including the empty first
        /// entry from ListaProtocoloSeguranca, null or a name in different case such as "none",
        /// falls to Auto.
        /// </summary>
        public static SecureSocketOptions ConverteStringEmProtocoloSeguranca(string protocolo)
        {
            switch (protocolo)
            {
                case "None":
                    return SecureSocketOptions.None;
                case "Auto":
                    return SecureSocketOptions.Auto;
                case "SslOnConnect":
                    return SecureSocketOptions.SslOnConnect;
                case "StartTls":
                    return SecureSocketOptions.StartTls;
                case "StartTlsWhenAvailable":
                    return SecureSocketOptions.StartTlsWhenAvailable;
                default:
                    return SecureSocketOptions.Auto;

            }
        }

        /// <summary>
        /// Builds the quotation message from the print model and sends it through the
        /// single-message Envia. Any exception raised while building it is logged with the current
        /// SMTP account and server, and the method returns false instead of throwing.
        /// </summary>
        public static bool EnviaCotacaoFornecedor(Modelo.Comercial.CompraCotacaoImpressao cotacao, List<string> caminhosAnexos)
        {
            try
            {
                var email = new MensagemEmail(cotacao, caminhosAnexos);
                return Envia(email);
            }
            catch (Exception e)
            {
                AdicionaErro($"{DateTime.Now} - Erro de autenticação conta {ConexaoSMTP.Email}." +
                   $" Conta {ConexaoSMTP.Email}; Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca} " +
                   $" {e.Message}", "EnviaCotacaoFornecedor");
                return false;
            }
        }

        /// <summary>
        /// Builds a plain-text sign-up confirmation and sends it with blind copies. Returns false
        /// and logs if anything throws, for example when usuario.Nome is null.
        /// </summary>
        public static bool EnviaConfirmacaoCadastroAPI(UsuarioCalteTorAPI usuario, LoginCalteTorAPI login, string urlSiteCadastro)
        {
            try
            {
                // The greeting uses only the text before the first space of Nome, so "Maria Silva"
                // is greeted as "Maria". The link is built as
                // urlSiteCadastro/confirmarConta/EMail/TokenVerificacao/TokenAlteracaoSenha, and
                // its values are inserted without URL encoding.
                var mensagem = $" Olá, {usuario.Nome.Split(" ")[0]}\r\n " +
                    $" {Environment.NewLine}\r\n" +
                    $" {Environment.NewLine}\r\n" +
                    $" Para confirmar seu cadastro na API BRADATRO, clique (ou copie) no link abaixo.\r\n" +
                    $" {Environment.NewLine}\r\n" +
                    $" {urlSiteCadastro}/confirmarConta/{usuario.EMail}/{login.TokenVerificacao}/{login.TokenAlteracaoSenha}";

                // The configuration-token paragraph is added only when the user has a non-blank
                // token.
                if (!Util.StringVaziaNulaEmBranco(usuario.Token))
                {
                    mensagem += "\r\n\r\n Para configurar o aplicativo, utilize o token abaixo - copie e cole na tela \"Scanear Configuração\", acessível através da tela \"Configurações API\" > botão \"Importar Configuração\"." +
                        "\r\n    " + usuario.Token;
                }

                mensagem += "\r\n Att,\r\n Bradatro Sistemas \r\n www.empresa.example";

                // The cco string holds several addresses separated by semicolons.
                // ConsisteEnderecoEmail later splits it into one mailbox per address.
                var email = new MensagemEmail("Confirmação de cadastro", usuario.EMail, usuario.Nome, mensagem,
                    cco: "contato@empresa.example; suporte@empresa.example; parceiro@parceiro.example");
                return EmailServico.Envia(email);
            }
            catch (Exception e)
            {
                AdicionaErro($"{DateTime.Now} - Erro de autenticação conta {ConexaoSMTP.Email}." +
                      $" Conta {ConexaoSMTP.Email}; Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca} " +
                      $" {e.Message}", "EnviaConfirmacaoCadastroAPI");
                return false;
            }
        }

        /// <summary>
        /// Sends the API access token. reenvioDeSenha only changes the second sentence: true says a
        /// new token was generated, false says the account was just registered.
        /// </summary>
        public static bool EnviaTokenConfiguracaoAPI(UsuarioCalteTorAPI usuario, bool reenvioDeSenha = false)
        {
            try
            {
                var complemento = reenvioDeSenha ? "Foi gerado um novo token de acesso à sua conta." : "Sua conta foi cadastrada com sucesso para acessar nossos serviços de API.";

                var mensagem = $"Olá, {usuario.Nome.Split(" ")[0]}" +
                    $"\r\n\r\n{complemento}" +
                    $"\r\n";

                // The token block is skipped when Token is blank, but the download section below
                // is always appended.
                if (!Util.StringVaziaNulaEmBranco(usuario.Token))
                {
                    mensagem += "\r\n\r\nTOKEN DE ACESSO - CONFIGURAR APLICAÇÃO:\r\n=======================================\r\n" +
                        usuario.Token +
                        "\r\n\r\n" +
                        "*Para configurar o aplicativo, utilize o token abaixo - copie e cole na tela \"Scanear Configuração\", acessível através da tela \"Configurações API\" > botão \"Importar Configuração\". \r\n" +
                        "...*Disponível no TagMobile.";
                }

                mensagem +=
                     $"\r\n \r\n " +
                     $"TAG MOBILE\r\n " +
                     $"==========\r\n " +
                     "Para baixar o aplicativo TagMobile V8, escolha a opção abaixo:\r\n" +
                     "    - Android: http://downloads.example/tagmobile/download/tagmobilev8.apk\r\n" +
                     "    - Windows 10: http://downloads.example/tagmobile/download/TagMobile.WIN.zip";

                mensagem += Environment.NewLine +
                    $"\r\n Att,\r\n Bradatro Sistemas \r\n www.empresa.example";

                // The blind copy always goes to a single fixed address, because the null
                // assignment is replaced on the very next line.
                string comCopiaOCulta = null;
                comCopiaOCulta = "suporte@empresa.example";

                var email = new MensagemEmail("Bradatro API - Token configuração", usuario.EMail, usuario.Nome, mensagem,
                    cco: comCopiaOCulta);
                return EmailServico.Envia(email);
            }
            catch (Exception e)
            {
                AdicionaErro($"{DateTime.Now} - Erro de autenticação conta {ConexaoSMTP.Email}." +
                     $" Conta {ConexaoSMTP.Email}; Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca} " +
                     $" {e.Message}", "EnviaTokenConfiguracaoAPI");
                return false;
            }
        }

        /// <summary>
        /// Same pattern as EnviaCotacaoFornecedor, but the message is built from the note and its
        /// customer or supplier record. Errors are logged and turned into false.
        /// </summary>
        public static bool EnviaNota(Modelo.Cadastro.MV nota, Modelo.Cadastro.CliFor clifor, List<string> caminhosAnexos)
        {
            try
            {
                var email = new MensagemEmail(nota, clifor, caminhosAnexos);
                return Envia(email);
            }
            catch (Exception e)
            {
                AdicionaErro($"{DateTime.Now} - Erro de autenticação conta {ConexaoSMTP.Email}." +
                   $" Conta {ConexaoSMTP.Email}; Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca} " +
                   $" {e.Message}", "EnviaCotacaoFornecedor");
                return false;
            }
        }

        /// <summary>
        /// Sends a batch over one connection: validate the input, connect, authenticate, call
        /// ExecutaEnvio for each message, then disconnect. The return value reports only whether
        /// the connection and login worked. A message that fails inside ExecutaEnvio does not
        /// change it, so callers must check ListaNotificacoes or each message to see what was
        /// delivered.
        /// </summary>
        public static bool Envia(List<MensagemEmail> listaMensagens, ConfiguracaoSMTP configuracaoSMTP = null)
        {
            var idErro = "Envia";
            // Clears the notifications left by earlier calls, so after this method the list holds
            // only this batch's entries.
            ListaNotificacoes = new List<string>();

            if (listaMensagens == null || listaMensagens.Count == 0)
            {
                AdicionaErro($"Sem mensagens para enviar.", idErro);
                return false;
            }

            else if (!ConexaoSMTP.ConsisteDadosConexao())
            {
                AdicionaErro($"Dados inválidos para acesso ao servidor SMTP. " +
                         $"Conta: {ConexaoSMTP.Email} - Servidor: {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca}.",
                        idErro);
                return false;
            }

            else
            {
                // The protocol logger writes the SMTP conversation to smtp.log in the process
                // working directory. The using block disposes the client on every return path,
                // including those that skip Disconnect.
                using (var email = new SmtpClient(new ProtocolLogger("smtp.log")))
                {
                    try
                    {
                        // Accepts the server certificate only when the TLS handshake reports no
                        // policy errors. An expired, mismatched or untrusted certificate makes
                        // Connect throw, which the outer catch handles.
                        email.ServerCertificateValidationCallback = delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate c, System.Security.Cryptography.X509Certificates.X509Chain h, System.Net.Security.SslPolicyErrors e) { return e == System.Net.Security.SslPolicyErrors.None; };
                        // A failure here, such as a bad host or port or a failed TLS setup, is
                        // caught by the outer catch and logged as a connection error.
                        email.Connect(ConexaoSMTP.Servidor, ConexaoSMTP.Porta, ConexaoSMTP.ProtocoloSeguranca);
                        AdicionaSucesso($"Conectando ao servidor {ConexaoSMTP.Usuario} {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca}.", idErro);

                        // The inner try covers login, every send and the disconnect. An exception
                        // in any of them is logged as an authentication error and returns false.
                        try
                        {

                            // The stored password is decrypted with a fixed key before login. If
                            // the stored value cannot be decrypted, the exception is caught by the
                            // inner catch.
                            var passwordDecrypt = Util.ProtegeString.Decrypt(ConexaoSMTP.Senha, "CHAVE_PROTECAO_AQUI");
                            email.Authenticate(ConexaoSMTP.Usuario, passwordDecrypt);
                            AdicionaSucesso($"Autenticado com sucesso com a conta {ConexaoSMTP.Email}." +
                                $"Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca} .", idErro);

                            // Messages are sent in list order on the same authenticated session.
                            // ExecutaEnvio catches its own errors, so one failed message does not
                            // stop the rest of the batch.
                            for (var i = 0; i < listaMensagens.Count; i++)
                            {
                                ExecutaEnvio(email, listaMensagens[i]);
                            }

                            // Passing true sends QUIT so the server closes the session properly
                            // before the client is disposed.
                            email.Disconnect(true);
                            AdicionaSucesso($"Conexão finalizada com sucesso." +
                                  $" Conta {ConexaoSMTP.Email}; Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca} ", idErro);
                            return true;
                        }
                        catch (Exception e)
                        {
                            AdicionaErro($"Erro de autenticação conta {ConexaoSMTP.Email}." +
                                    $" Conta {ConexaoSMTP.Email}; Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca} " +
                                    $" {e.Message}", idErro);
                            return false;
                        }
                    }
                    catch (Exception e)
                    {
                        AdicionaErro($"Erro ao conectar ao servidor." +
                            $" Conta {ConexaoSMTP.Email}; Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca} " +
                            $" {e.Message}", idErro);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps one message in a list so that it uses the same batch path and the same reset of
        /// notifications.
        /// </summary>
        public static bool Envia(MensagemEmail mensagem)
        {
            var listaMensagens = new List<MensagemEmail>
            {
                mensagem
            };
            return Envia(listaMensagens);
        }

        /// <summary>
        /// The parameter order differs from the MensagemEmail constructor: the body comes second
        /// here, but fourth there. The call below reorders the arguments.
        /// </summary>
        public static bool Envia(string assunto, string mensagem, string destinatario, string destinatarioNome, List<string> caminhosAnexos = null, string cc = "", string cco = "")
        {
            var email = new MensagemEmail(assunto, destinatario, destinatarioNome, mensagem,
                caminhosAnexos, cc, cco);
            return Envia(email);
        }

        /// <summary>
        /// Turns one MensagemEmail into a MimeMessage and sends it on a client that is already
        /// authenticated. It returns true or false, but Envia ignores that value. The outcome is
        /// recorded through DefineComoEnviada, or through a notification added to the message
        /// itself.
        /// </summary>
        private static bool ExecutaEnvio(SmtpClient email, MensagemEmail mensagem)
        {
            var idErro = "ExecutaEnvio";

            // A message that already carries notifications is not sent. Its messages are copied
            // into the shared list and logged as a single entry.
            if (mensagem.TemNotificacoes)
            {
                AdicionaErro(mensagem.ListaNotificacoes, "ExecutaEnvio");
                return false;
            }

            try
            {
                var emailMsg = new MimeMessage();
                // Each recipient field may hold several addresses and names separated by
                // semicolons or commas. A blank field gives an empty list.
                var listaDestinatarios = ConsisteEnderecoEmail(mensagem.DestinatarioNome, mensagem.Destinatario);
                var listaCopia = ConsisteEnderecoEmail(mensagem.ComCopiaNome, mensagem.ComCopia);
                var listaCopiaOculta = ConsisteEnderecoEmail(mensagem.ComCopiaOCultaNome, mensagem.ComCopiaOCulta);

                emailMsg.Subject = mensagem.Assunto;
                // The sender address is the login (Usuario), not the Email setting. The display
                // name is the account name followed by a fixed suffix.
                emailMsg.From.Add(new MailboxAddress($"{ConexaoSMTP.NomeConta} - Envio Automatico", ConexaoSMTP.Usuario));
                emailMsg.To.AddRange(listaDestinatarios);
                // Cc and Bcc are added only when they hold addresses, so no empty header lists are
                // set.
                if (listaCopia.Count > 0) emailMsg.Cc.AddRange(listaCopia);
                if (listaCopiaOculta.Count > 0) emailMsg.Bcc.AddRange(listaCopiaOculta);

                var bodyBuilder = new BodyBuilder();

                foreach (var item in mensagem.CaminhosAnexos)
                {
                    // Each path is trimmed before the file is read from disk. A missing file
                    // throws and is caught below like any other send error.
                    bodyBuilder.Attachments.Add(item?.Trim());
                }

                if (mensagem.AnexoByte != null && mensagem.AnexoByte.Count > 0)
                {
                    // Byte attachments are paired by index with NomeArquivoAnexoByte, so that list
                    // needs at least as many entries as AnexoByte.
                    for (var i = 0; i < mensagem.AnexoByte.Count; i++)
                    {
                        bodyBuilder.Attachments.Add(mensagem.NomeArquivoAnexoByte[i], mensagem.AnexoByte[i]);
                    }
                }

                // Only a plain-text body is set. The <br> tags in the log text below are for
                // whatever shows the notifications, not for the e-mail.
                bodyBuilder.TextBody = mensagem.Mensagem;
                emailMsg.Body = bodyBuilder.ToMessageBody();
                email.Send(emailMsg);
                AdicionaSucesso($"Sucesso! - {mensagem.Assunto} <br>" +
                    $"Para: {mensagem.Destinatario} {mensagem.ComCopia} {mensagem.ComCopiaOCulta} <br>{DateTime.Now.ToString(Util.FormatoDataHoraBr())} <br>" +
                    $"Conta {ConexaoSMTP.Email} - Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca} ", idErro);
                // The message is marked as sent only after Send has returned without an exception.
                mensagem.DefineComoEnviada();
                return true;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro! - {mensagem.Assunto} <br>" +
                    $"Para: {mensagem.Destinatario} {mensagem.ComCopia} {mensagem.ComCopiaOCulta} <br>{DateTime.Now.ToString(Util.FormatoDataHoraBr())} <br>" +
                    $"Conta {ConexaoSMTP.Email} - Servidor {ConexaoSMTP.Servidor} {ConexaoSMTP.Porta} {ConexaoSMTP.ProtocoloSeguranca}" +
                    $"{e.Message}", idErro);
                // The error is also stored on the message, so a caller holding the message can
                // check its own notifications after the batch.
                mensagem.AdicionaNotificacao($"{DateTime.Now} - Erro de envio. {e.Message}");
                return false;
            }
        }

        private static List<MailboxAddress> ConsisteEnderecoEmail(string nome, string email)
        {
            if (Util.StringVaziaNulaEmBranco(email))
                return new List<MailboxAddress>();

            // A null name is turned into an empty string so that the Split calls below cannot
            // fail. Every address then gets its name from its local part.
            if (nome == null)
                nome = "";

            var listNome = nome.Contains(";") ? nome.Split(";").ToList() : nome.Split(",").ToList();
            var listEmail = email.Contains(";") ? email.Split(";").ToList() : email.Split(",").ToList();
            var lista = new List<MailboxAddress>();

            if (listEmail != null && listEmail.Count > 0)
            {
                for (var i = 0; i < listEmail.Count; i++)
                {
                    var mail = listEmail[i].Trim();
                    // A missing or blank name at position i falls back to the text before "@" in
                    // that address.
                    var nomeTmp = listNome != null && i < listNome.Count && !Util.StringVaziaNulaEmBranco(listNome[i]) ? listNome[i].Trim() : mail.Split("@")[0].Trim();
                    lista.Add(new MailboxAddress(nomeTmp, mail));
                }
            }
            else
            {
                nome = Util.StringVaziaNulaEmBranco(nome) ? email.Split("@")[0] : nome;
                lista.Add(new MailboxAddress(email, nome));
            }

            return lista;
        }

        /// <summary>
        /// Checks the settings and saves them as key/value pairs under "SmtpConfig", or
        /// "SmtpConfig-&lt;branch&gt;" when a branch is given. On success it also loads them into
        /// the static ConexaoSMTP, so later sends use them at once. senhaCripto tells the check
        /// whether Senha is already encrypted, and it is stored as "S" or "N".
        /// </summary>
        public static bool GravaDadosConexaoSMTP(ConfiguracaoSMTP configuracao, string codigoUsuario, string codigoFilial = "", bool senhaCripto = false)
        {
            try
            {
                // Invalid settings return false without writing any notification from here.
                if (!configuracao.ConsisteDadosConexao(senhaCripto))
                    return false;

                var nomeFunc = "SmtpConfig" + (Util.StringVaziaNulaEmBranco(codigoFilial) ? "" : "-" + codigoFilial);
                var dados = new Memoria(codigoUsuario, nomeFunc);
                dados.Memorias.Add(new Tupla { C1 = "NomeConta", C2 = configuracao.NomeConta });
                dados.Memorias.Add(new Tupla { C1 = "Email", C2 = configuracao.Email });
                dados.Memorias.Add(new Tupla { C1 = "Usuario", C2 = configuracao.Usuario });
                dados.Memorias.Add(new Tupla { C1 = "ClientId", C2 = configuracao.ClientId });
                dados.Memorias.Add(new Tupla { C1 = "Scope", C2 = configuracao.Scope });
                dados.Memorias.Add(new Tupla { C1 = "UrlRedirecionamento", C2 = configuracao.UrlRedirecionamento });
                dados.Memorias.Add(new Tupla { C1 = "Senha", C2 = configuracao.Senha });
                dados.Memorias.Add(new Tupla { C1 = "Servidor", C2 = configuracao.Servidor });
                dados.Memorias.Add(new Tupla { C1 = "Porta", C2 = configuracao.Porta.ToString() });
                dados.Memorias.Add(new Tupla { C1 = "Seguranca", C2 = configuracao.Seguranca });
                dados.Memorias.Add(new Tupla { C1 = "SenhaCriptografada", C2 = senhaCripto ? "S" : "N" });

                // Gravar reports failure as a non-empty message string. An empty or null result
                // means the record was saved.
                var ret = Persistencia.Cadastro.MemoriaDAL.Gravar(dados);
                if (!Util.StringVaziaNulaEmBranco(ret))
                {
                    AdicionaErro(ret, "GravaDadosConexaoSMTP");
                    return false;
                }

                // ClientId, Scope and UrlRedirecionamento are saved above but not passed to
                // ConexaoSMTP.Configura.
                ConexaoSMTP.Configura(configuracao.Email, configuracao.Usuario, configuracao.Senha,
                    configuracao.Servidor, configuracao.Porta, configuracao.Seguranca, configuracao.NomeConta, senhaCripto);
                return true;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao gravar dados da conexao smtp, usuário {codigoUsuario}, filial {codigoFilial}.{Environment.NewLine}{e.Message}", "GravaDadosConexaoSMTP");
                return false;
            }
        }

        public static ConfiguracaoSMTP LeDadosConexao(string codigoUsuario, string codigoFilial = "")
        {
            try
            {
                var configura = LeDadosConexaoRecentes(codigoUsuario, "SmtpConfig", codigoFilial);

                if (configura == null)
                    configura = LeDadosConexaoRecentes("TODOS");

                if (configura != null)
                    return configura;

                // lendo do appsetting
                var email = Ferramenta.AppConfig.AppConfigServico.BuscaValor("Email");
                var usuario = Ferramenta.AppConfig.AppConfigServico.BuscaValor("Usuario");
                var clientId = Ferramenta.AppConfig.AppConfigServico.BuscaValor("ClientId");
                var scope = Ferramenta.AppConfig.AppConfigServico.BuscaValor("Scope");
                var urlRedirecionamento = Ferramenta.AppConfig.AppConfigServico.BuscaValor("UrlRedirecionamento");
                var senha = Ferramenta.AppConfig.AppConfigServico.BuscaValor("Senha");
                var servidor = Ferramenta.AppConfig.AppConfigServico.BuscaValor("Servidor");
                var porta = Ferramenta.AppConfig.AppConfigServico.BuscaValor("Porta");
                var seguranca = Ferramenta.AppConfig.AppConfigServico.BuscaValor("Seguranca");
                var nomeConta = Ferramenta.AppConfig.AppConfigServico.BuscaValor("NomeConta");
                var senhaCriptografada = Ferramenta.AppConfig.AppConfigServico.BuscaValor("SenhaCriptografada");

                // A blank flag counts as encrypted, so only an explicit "N" marks the password as
                // plain text. The same rule is used in LeDadosConexaoRecentes.
                var isCriptografada = senhaCriptografada == "S" || Util.StringVaziaNulaEmBranco(senhaCriptografada);

                configura = new ConfiguracaoSMTP(email, usuario, senha, clientId, scope, urlRedirecionamento, servidor, porta,
                    seguranca, isCriptografada, nomeConta);

                // The result of this save is ignored. The settings are returned even if saving or
                // validation fails, though in that case ConexaoSMTP is not updated here.
                GravaDadosConexaoSMTP(configura, codigoUsuario, codigoFilial, isCriptografada);

                return configura;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao ler dados da conexao smtp, usuário {codigoUsuario}, filial {codigoFilial}.{Environment.NewLine}{e.Message}", "GravaDadosConexaoSMTP");
                return new ConfiguracaoSMTP();
            }
        }

        /// <summary>
        /// Reads one stored settings record and rebuilds a ConfiguracaoSMTP from its key/value
        /// pairs. It expects MemoriaDAL.Ler to fill mem.Memorias. Keys it does not know are
        /// ignored, and keys that are missing stay as empty strings. Returns null when the record
        /// has no pairs or an exception occurs, and LeDadosConexao relies on that null to move to
        /// its next source.
        /// </summary>
        public static ConfiguracaoSMTP LeDadosConexaoRecentes(string codigoUsuario, string codigoFuncionalidadeRecente = "SmtpConfig", string codigoFilial = "")
        {
            try
            {
                var configura = new ConfiguracaoSMTP();
                var email = "";
                var usuario = "";
                var clientId = "";
                var scope = "";
                var urlRedirecionamento = "";
                var senha = "";
                var servidor = "";
                var porta = "";
                var seguranca = "";
                var nomeConta = "";
                var senhaCriptografada = "";

                var mem = new Memoria()
                {
                    Funcionalidade = codigoFuncionalidadeRecente + (Util.StringVaziaNulaEmBranco(codigoFilial) ? "" : "-" + codigoFilial),
                    CodUsuario = codigoUsuario
                };

                var msg = Persistencia.Cadastro.MemoriaDAL.Ler(mem);
                if (mem == null || mem.Memorias.Count == 0)
                    return null;

                foreach (var tupla in mem.Memorias)
                {
                    switch (tupla.C1)
                    {
                        case "Email":
                            email = tupla.C2;
                            break;
                        case "Usuario":
                            usuario = tupla.C2;
                            break;
                        case "ClientId":
                            clientId = tupla.C2;
                            break;
                        case "Scope":
                            scope = tupla.C2;
                            break;
                        case "UrlRedirecionamento":
                            urlRedirecionamento = tupla.C2;
                            break;
                        case "Senha":
                            senha = tupla.C2;
                            break;
                        case "Servidor":
                            servidor = tupla.C2;
                            break;
                        case "Porta":
                            porta = tupla.C2;
                            break;
                        case "Seguranca":
                            seguranca = tupla.C2;
                            break;
                        case "NomeConta":
                            nomeConta = tupla.C2;
                            break;
                        case "SenhaCriptografada":
                            senhaCriptografada = tupla.C2;
                            break;
                    }
                }

                var isCriptografada = senhaCriptografada == "S" || Util.StringVaziaNulaEmBranco(senhaCriptografada);

                return new ConfiguracaoSMTP(email, usuario, senha, clientId, scope, urlRedirecionamento, servidor, porta, seguranca, isCriptografada, nomeConta);
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao gravar dados da conexao smtp - recentes. Usuário {codigoUsuario}, filial {codigoFilial}.{Environment.NewLine}{e.Message}", "GravaDadosConexaoSMTP");
                return null;
            }
        }

        /// <summary>
        /// Deletes the stored record for the key and branch, then clears the static connection to
        /// blank values, port 0 and None. Later sends then fail the connection-data check until
        /// settings are loaded again.
        /// </summary>
        public static bool RemoveDadosConexaoSMTP(string codigoUsuario, string codigoFuncionalidadeRecente = "SmtpConfig", string codigoFilial = "")
        {
            try
            {
                var dados = new Memoria(codigoUsuario, codigoFuncionalidadeRecente + (Util.StringVaziaNulaEmBranco(codigoFilial) ? "" : "-" + codigoFilial));

                var ret = Persistencia.Cadastro.MemoriaDAL.Excluir(dados);
                if (!Util.StringVaziaNulaEmBranco(ret))
                {
                    AdicionaErro(ret, "RemoveDadosConexaoSMTP");
                    return false;
                }

                ConexaoSMTP.Configura("", "", "", "", 0, SecureSocketOptions.None.ToString(), "", false);
                return true;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao remover dados da conexao smtp, usuário {codigoUsuario}, filial {codigoFilial}.{Environment.NewLine}{e.Message}", "RemoveDadosConexaoSMTP");
                return false;
            }
        }

        /// <summary>
        /// Loads the settings through the full fallback chain of LeDadosConexao and puts them into
        /// ConexaoSMTP. Because LeDadosConexao returns an empty object rather than null on error,
        /// the null branch is reached only if it returns null some other way.
        /// </summary>
        public static bool CarregaDadosConexaoSMTP(string codigoUsuario)
        {
            try
            {
                var configura = LeDadosConexao(codigoUsuario);

                if (configura == null)
                {
                    AdicionaErro("Não foi possível carregar a configuração de email do usuário " + codigoUsuario, "CarregaDadosConexaoSMTP");
                    return false;
                }

                ConexaoSMTP.Configura(configura);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool CarregaDadosConexaoSMTP(string codigoUsuario, string codigoFuncionalidadeRecente = "SmtpConfig")
        {
            try
            {
                var configura = LeDadosConexaoRecentes(codigoUsuario, codigoFuncionalidadeRecente);

                if (configura == null)
                {
                    AdicionaErro("Não foi possível carregar a configuração de email do usuário " + codigoUsuario, "CarregaDadosConexaoSMTP");
                    return false;
                }

                ConexaoSMTP.Configura(configura);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static List<CodigoNomeModelo> ListaCodigoNomeConexoesUsuario(string codigoUsuario)
        {
            try
            {
                var lista = new List<Modelo.Configuracao.CodigoNomeModelo>();
                var sql = "select \r\n" +
                    "    Funcionalidade as Codigo,\r\n" +
                    "    Valor as Nome\r\n" +
                    "from recentes\r\n" +
                    "where usuario in ('TODOS', @codigoUsuario) and Funcionalidade like 'SMTPCONFIG%' and Codigo in ('NomeConta')\r\n" +
                    "order by Nome";

                using (var conn = new Microsoft.Data.SqlClient.SqlConnection(RegraNegocio.Conexao))
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.Parameters.Clear();
                        cmd.Connection = conn;
                        cmd.CommandText = sql;
                        // The user code is sent as a parameter, not joined into the SQL text.
                        cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@codigoUsuario", codigoUsuario));
                        cmd.CommandTimeout = 60;
                        conn.Open();

                        using (var dr = cmd.ExecuteReader())
                        {
                            if (dr == null)
                                return new List<Modelo.Configuracao.CodigoNomeModelo>();

                            while (dr.Read())
                            {
                                lista.Add(new Modelo.Configuracao.CodigoNomeModelo(dr["Codigo"], dr["Nome"]));
                            }
                        }
                    }
                }

                // An empty result here, not an error, is what triggers the list of all users.
                if (lista.Count == 0)
                    lista = ListaCodigoNomeConexoesGeral();

                return lista;
            }

            catch (Exception e)
            {
                AdicionaErro($"Erro ao listar nome de conexões existentes do usuário {codigoUsuario}.{Environment.NewLine}{e.Message}", "GravaDadosConexaoSMTP");
                return null;
            }
        }

        /// <summary>
        /// Same query without the user filter, so it returns the account names saved by all users,
        /// ordered by name.
        /// </summary>
        public static List<CodigoNomeModelo> ListaCodigoNomeConexoesGeral()
        {
            try
            {
                var lista = new List<Modelo.Configuracao.CodigoNomeModelo>();
                var sql = "select \r\n" +
                    "    Funcionalidade as Codigo,\r\n" +
                    "    Valor as Nome\r\n" +
                    "from recentes\r\n" +
                    "where Funcionalidade like 'SMTPCONFIG%' and Codigo in ('NomeConta')\r\n" +
                    "order by Nome";

                using (var conn = new Microsoft.Data.SqlClient.SqlConnection(RegraNegocio.Conexao))
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.Parameters.Clear();
                        cmd.Connection = conn;
                        cmd.CommandText = sql;

                        cmd.CommandTimeout = 60;
                        conn.Open();

                        using (var dr = cmd.ExecuteReader())
                        {
                            if (dr == null)
                                return new List<Modelo.Configuracao.CodigoNomeModelo>();

                            while (dr.Read())
                            {
                                lista.Add(new Modelo.Configuracao.CodigoNomeModelo(dr["Codigo"], dr["Nome"]));
                            }
                        }
                    }
                }

                return lista;
            }

            catch (Exception e)
            {
                AdicionaErro("Erro ao listar conexões existentes." + Environment.NewLine + e.Message, "GravaDadosConexaoSMTP");
                return null;
            }
        }

        /// <summary>
        /// Blank messages are ignored. The message is kept in the shared list and also written to
        /// the log under "EmailServico" with the given id.
        /// </summary>
        private static void AdicionaSucesso(string mensagem, string idErro)
        {
            if (Util.StringVaziaNulaEmBranco(mensagem))
                return;

            ListaNotificacoes.Add(mensagem);
            Servico.Ferramentas.LogMensagens.LogMensagemServico.GravaSucessoForcado(mensagem, "EmailServico", idErro);
        }

        /// <summary>
        /// Same as AdicionaSucesso, but the message is written to the log as an error.
        /// </summary>
        private static void AdicionaErro(string mensagem, string idErro)
        {
            if (Util.StringVaziaNulaEmBranco(mensagem))
                return;

            ListaNotificacoes.Add(mensagem);
            Servico.Ferramentas.LogMensagens.LogMensagemServico.GravaErroForcado(mensagem, "EmailServico", idErro);
        }

        /// <summary>
        /// Adds each message to the shared list one by one, but writes them to the log as a single
        /// entry joined by new lines.
        /// </summary>
        private static void AdicionaErro(List<string> listaMensagens, string idErro)
        {
            if (listaMensagens == null || listaMensagens.Count == 0)
                return;

            ListaNotificacoes.AddRange(listaMensagens);
            Servico.Ferramentas.LogMensagens.LogMensagemServico.GravaErroForcado(string.Join(Environment.NewLine, listaMensagens), "EmailServico", idErro);
        }

        /// <summary>
        /// Counts every notification, success entries included. After a successful Envia it
        /// therefore returns true, because the connection and login steps add entries.
        /// </summary>
        public static bool TemErros()
        {
            return ListaNotificacoes.Count > 0;
        }

        /// <summary>
        /// Returns all notifications joined by new lines and clears the list, so a second call
        /// returns an empty string.
        /// </summary>
        public static string ExibeErros()
        {
            if (ListaNotificacoes.Count == 0)
                return "";

            var retorno = String.Join(Environment.NewLine, ListaNotificacoes);
            ListaNotificacoes = new List<string>();
            return retorno;
        }

        /// <summary>
        /// Gives back the current list object and puts a new empty one in its place, so later
        /// notifications do not change the list the caller received.
        /// </summary>
        public static List<string> ExibeListaNotificacoes()
        {
            var retorno = ListaNotificacoes;
            ListaNotificacoes = new List<string>();
            return retorno;
        }

        /// <summary>
        /// Discards all notifications without reading them.
        /// </summary>
        public static void LimpaNotificacoes()
        {
            ListaNotificacoes = new List<string>();
        }
    }
}
