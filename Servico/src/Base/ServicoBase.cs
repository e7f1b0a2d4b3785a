/*
 * Gives services one place to record errors and information messages, and formats them for display
 * with " - Servico " plus the service name appended. ServicoBancoAPIBase gets this from
 * ClienteHTTPBase, which also builds the HTTP client, while ServicoBase keeps its own
 * NotificacaoServico built from the name and the three log flags. ServicoBase forwards every add,
 * check and clear call to that object. Its display methods consume what they show: ExibeErros
 * clears errors, ExibeInfos clears only information, and ExibeNotificacoes clears both.
 */
namespace Servico.Base
{
    using Modelo._Util;
    using Servico.Ferramenta.Notificacao;
    using System;

    /// <summary>
    /// The bank name becomes programaServico in the base class, so it names the notification log
    /// and also ends up in the HTTP User-Agent header.
    /// </summary>
    public class ServicoBancoAPIBase : ClienteHTTPBase
    {
        public ServicoBancoAPIBase(string banco, bool gravaErrosEmLog = true, bool gravaAlertasEmLog = true, bool gravaSucessosEmLog = true) : base(banco, gravaErrosEmLog, gravaAlertasEmLog, gravaSucessosEmLog)
        {
        }
    }

    public class ServicoBase : IServicoBase
    {
        /// <summary>
        /// programaServico em nome-do-programa na tabela teadmin_qry.config
        /// usada pelo serviço quando excluir o log de acordo com a antiguidade informada.
        /// </summary>
        internal string NomeServico { get; private set; }

        public NotificacaoServico Notificacoes { get; set; }

        /// <summary>
        /// When no name is given, "ServicoSemNome" is used, and it is appended to every message
        /// these methods display.
        /// </summary>
        public ServicoBase(string nomeServico = "ServicoSemNome", bool gravaErrosEmLog = true, bool gravaAlertasEmLog = true, bool gravaSucessosEmLog = true)
        {
            Notificacoes = new(nomeServico, gravaErrosEmLog, gravaAlertasEmLog, gravaSucessosEmLog);
            NomeServico = nomeServico;
        }

        public void LimpaErros()
        {
            Notificacoes.LimpaErros();
        }

        public bool TemErros()
        {
            return Notificacoes.TemErros();
        }

        public bool TemErros(string identificador)
        {
            return Notificacoes.TemErros(identificador);
        }

        public string ExibeErros()
        {
            // The text is read before LimpaErros runs because clearing first would empty it; on
            // empty text the method returns "" without the suffix and clears nothing.
            var erros = Notificacoes.ExibeErros;
            if (Util.StringVaziaNulaEmBranco(erros)) return "";
            LimpaErros();
            return erros + " - Servico " + NomeServico;
        }

        public string ExibeErrosPorCampo(string identificador)
        {
            // Unlike ExibeErros, this clears nothing and appends the suffix even when no message
            // exists for the identifier.
            return Notificacoes.ExibeErrosPorCampo(identificador) + " - Servico " + NomeServico;
        }

        internal void AdicionaErro(string mensagem)
        {
            Notificacoes.AdicionaErro(mensagem);
        }

        internal void AdicionaErro(string mensagem, string identificador)
        {
            Notificacoes.AdicionaErro(mensagem, identificador);
        }

        internal void AdicionaErro(Exception ex)
        {
            Notificacoes.AdicionaErro(ex);
        }

        internal void AdicionaErro(Exception ex, string identificador)
        {
            Notificacoes.AdicionaErro(ex, identificador);
        }

        internal void AdicionaInformacao(string mensagem)
        {
            Notificacoes.AdicionaInformacao(mensagem);
        }

        internal void AdicionaInformacao(string mensagem, string identificador)
        {
            Notificacoes.AdicionaInformacao(mensagem, identificador);
        }

        public string ExibeInfos()
        {
            var infos = Notificacoes.ExibeInformacoes;
            if (Util.StringVaziaNulaEmBranco(infos)) return "";

            // Showing information messages clears only them; pending errors stay for ExibeErros.
            Notificacoes.LimpaInformacoes();
            return infos + " - Servico " + NomeServico;
        }

        public string ExibeNotificacoes()
        {
            // Reads the combined text first, then clears errors and information, so the messages
            // shown here are removed from the object.
            var infos = Notificacoes.ExibeNotificacoes;
            if (Util.StringVaziaNulaEmBranco(infos)) return "";

            LimpaErros();
            Notificacoes.LimpaInformacoes();
            return infos + " - Servico " + NomeServico;
        }
    }
}
