/*
 * Writes notification messages to a log file and, when enabled, to the database through LoggDAL,
 * filtering them per message type with static switches. Configura sets the folder, file name and
 * switches for the whole process. Until it runs, errors, successes and alerts are off and database
 * logging is on. The typed wrappers build a NotificacaoMensagem and pass it to Grava, which checks
 * the type switch unless forced, formats the text with Formata, writes it through
 * Arquivo.InsereTexto and then inserts a truncated row. All state is static and shared by every
 * caller.
 */
using Modelo.Configuracao;
using Modelo.Configuracao.Enums;
using Modelo._Util;
using System;
using System.IO;
using static Modelo._Util.Util;

namespace Servico.Ferramentas.LogMensagens
{
    public class LogMensagemServico
    {
        private static string Caminho = Path.Combine(CaminhoAplicacao(), "Logs");
        /// <summary>
        /// Evaluated once when the type is first used, so the date prefix stays fixed until
        /// Configura or AlteraNomeArquivo computes it again.
        /// </summary>
        private static string NomeArquivo = DateTime.Now.ToString("yyyyMMdd") + ".log";
        private static bool GravaErros = false;
        private static bool GravaSucessos = false;
        private static bool GravaAlertas = false;
        private static bool GravaLogBancoDados = true;
        public static void Configura(string caminho, string nomeArquivo, string gravaErros,
            string gravaSucessos, string gravaAlertas, string gravaLogBancoDados)
        {
            // A blank path falls back to the Logs folder under the application path.
            Caminho = StringVaziaNulaEmBranco(caminho) ? Path.Combine(CaminhoAplicacao(), "Logs") : caminho;
            // A given name is only prefixed with the date and a dash; no ".log" is appended here,
            // so "app.log" becomes "yyyyMMdd-app.log".
            NomeArquivo = StringVaziaNulaEmBranco(nomeArquivo) ? DateTime.Now.ToString("yyyyMMdd") + ".log" : DateTime.Now.ToString("yyyyMMdd") + "-" + nomeArquivo;
            // A blank flag counts as enabled; otherwise only "s" or "true" enable it, in any case,
            // so "N" or "1" give false and "TRUE" gives true.
            GravaErros = StringVaziaNulaEmBranco(gravaErros)
                      || ((gravaErros?.ToLower() == "s") || (gravaErros?.ToLower() == "true") == true);
            GravaSucessos = StringVaziaNulaEmBranco(gravaSucessos)
                            || ((gravaSucessos?.ToLower() == "s") || (gravaSucessos?.ToLower() == "true") == true);
            GravaAlertas = StringVaziaNulaEmBranco(gravaAlertas)
                         || ((gravaAlertas?.ToLower() == "s") || (gravaAlertas?.ToLower() == "true") == true);
            GravaLogBancoDados = StringVaziaNulaEmBranco(gravaLogBancoDados)
                              || ((gravaLogBancoDados?.ToLower() == "s") || (gravaLogBancoDados?.ToLower() == "true") == true);
        }
        public static void AlteraNomeArquivo(string nomeArquivo)
        {
            // Unlike Configura, this appends ".log", so "erros" becomes "yyyyMMdd-erros.log".
            NomeArquivo = DateTime.Now.ToString("yyyyMMdd") + "-" + nomeArquivo + ".log";
        }
        public static bool GravaLogTipo(EnumNotificaoTipo tipoNotificacao)
        {
            // Any type without its own arm maps to false, so such messages are written only when
            // forced.
            return tipoNotificacao switch
            {
                EnumNotificaoTipo.Alerta => GravaAlertas,
                EnumNotificaoTipo.Sucesso => GravaSucessos,
                EnumNotificaoTipo.Erro => GravaErros,
                _ => false,
            };
        }
        public static void Grava(NotificacaoMensagem notificacao, string caminho = null, string nomeArquivo = null, bool forcaGravacao = false)
        {
            if (notificacao == null)
                return;
            try
            {
                // forcaGravacao skips only this type filter; the database step below still depends
                // on GravaLogBancoDados.
                if ((!forcaGravacao) && (!GravaLogTipo(notificacao.Tipo)))
                    return;
                // Per-call path and file name override the configured ones only when non-blank.
                caminho = StringVaziaNulaEmBranco(caminho) ? Caminho : caminho;
                nomeArquivo = StringVaziaNulaEmBranco(nomeArquivo) ? NomeArquivo : nomeArquivo;
                // The file is written before the database insert, so if writing throws, the catch
                // below also skips the insert.
                Arquivo.InsereTexto(Path.Combine(caminho, nomeArquivo), Formata(notificacao));

                if (GravaLogBancoDados)
                {
                    // Program and method are cut to 36 characters, the upper-cased type to 16 and
                    // the message to 8000 before insertion.
                    Persistencia.Cadastro.LoggDAL.Incluir(Truncar(notificacao.Programa, 36), Truncar(notificacao.Metodo, 36), Truncar(notificacao.Tipo.ToString().ToUpper(), 16), Truncar(notificacao.Mensagem, 8000));
                }

            }
            catch (Exception)
            {
                //Ignora exceção propositalmente
            }
        }

        /// <summary>
        /// Blank messages are dropped before any notification is built; the three wrappers differ
        /// only in the type they set.
        /// </summary>
        public static void GravaErro(string mensagem, string programa, string metodo, string caminho = null, string nomeArquivo = null, bool forcaGravacao = false)
        {
            if (StringVaziaNulaEmBranco(mensagem))
                return;
            NotificacaoMensagem notificacao = new(programa, metodo, mensagem, EnumNotificaoTipo.Erro);
            Grava(notificacao, caminho, nomeArquivo, forcaGravacao);
        }
        public static void GravaAlerta(string mensagem, string programa, string metodo, string caminho = null, string nomeArquivo = null, bool forcaGravacao = false)
        {
            if (StringVaziaNulaEmBranco(mensagem))
                return;
            NotificacaoMensagem notificacao = new(programa, metodo, mensagem, EnumNotificaoTipo.Alerta);
            Grava(notificacao, caminho, nomeArquivo, forcaGravacao);
        }
        public static void GravaSucesso(string mensagem, string programa, string metodo, string caminho = null, string nomeArquivo = null, bool forcaGravacao = false)
        {
            if (StringVaziaNulaEmBranco(mensagem))
                return;
            NotificacaoMensagem notificacao = new(programa, metodo, mensagem, EnumNotificaoTipo.Sucesso);
            Grava(notificacao, caminho, nomeArquivo, forcaGravacao);
        }
        /// <summary>
        /// The identificacao value fills the method slot, and the default path and file are always
        /// used with the type filter bypassed.
        /// </summary>
        public static void GravaErroForcado(string mensagem, string programa, string identificacao)
        {
            if (StringVaziaNulaEmBranco(mensagem))
                return;
            NotificacaoMensagem notificacao = new(programa, identificacao, mensagem, EnumNotificaoTipo.Erro);
            Grava(notificacao, null, null, true);
        }
        public static void GravaSucessoForcado(string mensagem, string programa, string metodo)
        {
            if (StringVaziaNulaEmBranco(mensagem))
                return;
            NotificacaoMensagem notificacao = new(programa, metodo, mensagem, EnumNotificaoTipo.Sucesso);
            Grava(notificacao, null, null, true);
        }
        /// <summary>
        /// Produces "[time]     [TYPE -&gt; programa -&gt; metodo]     msg" followed by CRLF and a
        /// dashed separator line; the time text follows the current culture.
        /// </summary>
        private static string Formata(NotificacaoMensagem notificacao)
        {
            try
            {
                string msg = notificacao.Mensagem;
                string tipoMsg = notificacao.Tipo.ToString();
                string programa = notificacao.Programa;
                string metodo = notificacao.Metodo;
                return $"[{DateTime.Now.ToLongTimeString()}]     [{tipoMsg.ToUpper()} -> {programa} -> {metodo}]     {msg}\r\n-----------------------";
            }
            catch (Exception)
            {
                //Ignora exceção propositalmente
                return null;
            }
        }
    }
}
