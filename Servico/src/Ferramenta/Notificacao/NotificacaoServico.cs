/*
 * Keeps one service's error and information messages in an in-memory list, tagging each with the
 * service name, an identifier and a type, and sends each added entry to the log writer. The
 * AdicionaErro overloads all end in AdicionaErro(string, string), which drops blank messages,
 * fills a blank identifier from Util.IdentificaChamadas and appends the entry. The entity and
 * exception overloads first add entity keys or the exception text to the message. Readers filter
 * the same list by type, and the ...PorCampo methods also match entries whose Metodo contains a
 * given identifier. The Limpa methods replace the list with a filtered copy instead of editing it
 * in place.
 */
using Modelo;
using Modelo._Util;
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Configuracao.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servico.Ferramenta.Notificacao
{
    public class NotificacaoServico
    {
        /// <summary>
        /// This is the backing list for every reader below. Because the setter is private, only
        /// LimpaErros and LimpaInformacoes can swap it for a filtered copy, so a reference taken
        /// before that swap keeps the old entries.
        /// </summary>
        public List<NotificacaoMensagem> ListaNotificacoes { get; private set; }
        public List<NotificacaoMensagem> ListaErros
        {
            get
            {
                // Returns a new list on each call, and an empty list when the guard fails, so
                // callers can change the result without touching ListaNotificacoes.
                return ListaNotificacoes != null && ListaNotificacoes.Count > 0 ? ListaNotificacoes.Where(x => x.Tipo == EnumNotificaoTipo.Erro).ToList() : new List<NotificacaoMensagem> { };
            }
        }
        public string ExibeErros
        {
            get
            {
                // Joins only error texts with Environment.NewLine, and gives an empty string when
                // there are no errors.
                return string.Join(Environment.NewLine, ListaNotificacoes.Where(x => x.Tipo == EnumNotificaoTipo.Erro).Select(x => x.Mensagem).ToList());
            }
        }
        public string ExibeInformacoes
        {
            get
            {
                return string.Join(Environment.NewLine, ListaNotificacoes.Where(x => x.Tipo == EnumNotificaoTipo.Info).Select(x => x.Mensagem).ToList());
            }
        }
        public string ExibeNotificacoes
        {
            get
            {
                // Each entry becomes "[Tipo] Mensagem", so an error "Falha" renders as "[Erro]
                // Falha", one entry per line.
                return string.Join(Environment.NewLine, ListaNotificacoes.Select(x => $"[{x.Tipo.ToString()}] {x.Mensagem}").ToList());
            }
        }

        // Configurações
        internal bool GravaErrosEmLog { get; private set; }
        /// <summary>
        /// These flags, like GravaErrosEmLog, are set only by the constructor.
        /// </summary>
        internal bool GravaAlertasEmLog { get; private set; }
        internal bool GravaSucessosEmLog { get; private set; }
        internal string NomeServico { get; private set; }

        /// <summary>
        /// All arguments are optional: with none given, the name is "ServicoSemNome" and all three
        /// log flags are true. The list starts empty, so readers never see null right after
        /// construction.
        /// </summary>
        public NotificacaoServico(string nomeServico = "ServicoSemNome", bool gravaErrosEmLog = true, bool gravaAlertasEmLog = true, bool gravaSucessosEmLog = true)
        {
            ListaNotificacoes = new List<NotificacaoMensagem>();
            GravaErrosEmLog = gravaErrosEmLog;
            GravaAlertasEmLog = gravaAlertasEmLog;
            GravaSucessosEmLog = gravaSucessosEmLog;
            NomeServico = nomeServico;
        }

        /// <summary>
        /// Keeps every non-error entry in its original order and drops only Erro entries.
        /// </summary>
        public void LimpaErros()
        {
            ListaNotificacoes = ListaNotificacoes.Where(x => x.Tipo != EnumNotificaoTipo.Erro).ToList();
        }

        /// <summary>
        /// The identifier is taken from Util.IdentificaChamadas here, before the call is passed on
        /// to the core overload.
        /// </summary>
        public void AdicionaErro(string mensagem)
        {
            string identificador = Util.IdentificaChamadas();
            AdicionaErro(mensagem, identificador);
        }

        public void AdicionaErro(List<string> listaMensagem)
        {
            // Lines are joined with Environment.NewLine. An empty list joins to "", which the core
            // overload then discards without adding anything.
            var mensagem = string.Join(Environment.NewLine, listaMensagem);
            string identificador = Util.IdentificaChamadas();
            AdicionaErro(mensagem, identificador);
        }

        /// <summary>
        /// Every other AdicionaErro overload ends here. A blank message returns without adding or
        /// logging anything. The entry is appended before GravaLog runs, so it stays in the list
        /// even if logging throws.
        /// </summary>
        public void AdicionaErro(string mensagem, string identificador)
        {
            if (Util.StringVaziaNulaEmBranco(mensagem))
                return;

            identificador = Util.StringVaziaNulaEmBranco(identificador) ? Util.IdentificaChamadas() : identificador;

            var notificacaoMsg = new NotificacaoMensagem(NomeServico, identificador, mensagem, EnumNotificaoTipo.Erro);
            ListaNotificacoes.Add(notificacaoMsg);
            GravaLog(notificacaoMsg);
        }

        public void AdicionaErro(string mensagem, string identificador, CliFor entidade)
        {
            if (Util.StringVaziaNulaEmBranco(mensagem))
                return;

            // The blank check runs before entidade is read. The core overload repeats both checks
            // on what it receives.
            identificador = Util.StringVaziaNulaEmBranco(identificador) ? Util.IdentificaChamadas() : identificador;

            // For example, mensagem "Falha" with Codigo 10 and CNPJ "123" becomes "Falha -
            // ClienteCód.:10-CPFCNPJ:123".
            string msgTemp = "ClienteCód.:" + entidade.Codigo + "-CPFCNPJ:" + entidade.CNPJ;
            AdicionaErro(mensagem + " - " + msgTemp, identificador);
        }

        public void AdicionaErro(string mensagem, string identificador, PedidoAPI entidade)
        {
            if (Util.StringVaziaNulaEmBranco(mensagem))
                return;

            identificador = Util.StringVaziaNulaEmBranco(identificador) ? Util.IdentificaChamadas() : identificador;

            // Interpolation formats DataLiberacao and Valor with the current culture. Destinatario
            // is dereferenced, so it must not be null.
            string msgTemp = $"Pedido:{entidade.Id}-Data:{entidade.DataLiberacao}-CliCPFCNPJ:{entidade.Destinatario.CPFCNPJ}-Valor:{entidade.Valor}";

            AdicionaErro(mensagem + " - " + msgTemp, identificador);
        }

        public void AdicionaErro(string mensagem, string identificador, PedidoItem entidade)
        {
            if (Util.StringVaziaNulaEmBranco(mensagem))
                return;

            identificador = Util.StringVaziaNulaEmBranco(identificador) ? Util.IdentificaChamadas() : identificador;

            // The fields here are separated with ";", unlike the "-" used in the client and order
            // formats.
            string msgTemp = "Codigo:" + entidade.CodAlternativo + ";Nome:" + entidade.Nome;

            AdicionaErro(mensagem + " - " + msgTemp, identificador);
        }

        public void AdicionaErro(Exception ex)
        {
            // The stack trace is used as the identifier. When it is null, as for an exception that
            // was never thrown, the core overload substitutes Util.IdentificaChamadas. The message
            // always starts with "Erro." and a newline, so it is never blank and is always
            // recorded.
            AdicionaErro("Erro." + Environment.NewLine + ex.Message, ex.StackTrace);
        }

        public void AdicionaErro(Exception ex, string localVerificacao)
        {
            AdicionaErro("Erro." + Environment.NewLine + ex.Message, localVerificacao);
        }

        /// <summary>
        /// Unlike the string overloads, these build the entity text without a blank check, and
        /// localVerificacao goes to the core overload unchanged.
        /// </summary>
        public void AdicionaErro(Exception ex, string localVerificacao, CliFor entidade)
        {
            string msgTemp = "ClienteCód.:" + entidade.Codigo + "-CPFCNPJ:" + entidade.CNPJ;
            AdicionaErro($"Erro.{Environment.NewLine}{ex.Message} - {msgTemp}", localVerificacao);
        }
        public void AdicionaErro(Exception ex, string localVerificacao, PedidoAPI entidade)
        {
            string msgTemp = $"Pedido:{entidade.Id}-Data:{entidade.DataLiberacao}-CliCPFCNPJ:{entidade.Destinatario.CPFCNPJ}-Valor:{entidade.Valor}";
            AdicionaErro($"Erro.{Environment.NewLine}{ex.Message} - {msgTemp}", localVerificacao);
        }
        public void AdicionaErro(Exception ex, string localVerificacao, PedidoItem entidade)
        {
            string msgTemp = "Codigo:" + entidade.CodAlternativo + ";Nome:" + entidade.Nome;
            AdicionaErro($"Erro.{Environment.NewLine}{ex.Message} - {msgTemp}", localVerificacao);
        }

        public string ExibeErrosPorCampo(string identificador)
        {
            // Contains is a case-sensitive substring match on Metodo, so identifier "Gera" also
            // matches an entry whose Metodo is "GeraToken". A null identifier throws.
            return string.Join(Environment.NewLine, ListaNotificacoes.Where(x => x.Metodo.Contains(identificador) && x.Tipo == EnumNotificaoTipo.Erro).Select(x => x.Mensagem));
        }

        public List<NotificacaoMensagem> ListaErrosPorCampo(string identificador)
        {
            return ListaNotificacoes.Where(x => x.Metodo.Contains(identificador) && x.Tipo == EnumNotificaoTipo.Erro).ToList();
        }

        public bool TemErros(string identificador)
        {
            // Counts through ListaErrosPorCampo, so it uses the same substring matching.
            return ListaErrosPorCampo(identificador).Count > 0;
        }

        public bool TemErros()
        {
            // The null and empty checks return false before any scan.
            return ListaNotificacoes != null && ListaNotificacoes.Count > 0 && ListaNotificacoes.Where(x => x.Tipo == EnumNotificaoTipo.Erro).Count() > 0;
        }

        public void LimpaInformacoes()
        {
            // Uses the same filtered-copy replacement as LimpaErros, here dropping Info entries.
            ListaNotificacoes = ListaNotificacoes.Where(x => x.Tipo != EnumNotificaoTipo.Info).ToList();
        }

        public void AdicionaInformacao(string mensagem)
        {
            string identificador = Util.IdentificaChamadas();
            AdicionaInformacao(mensagem, identificador);
        }

        /// <summary>
        /// Unlike AdicionaErro, this adds and logs the entry even when the message is blank, and a
        /// blank identifier is stored as given.
        /// </summary>
        public void AdicionaInformacao(string mensagem, string identificador)
        {
            var notificacaoMsg = new NotificacaoMensagem(NomeServico, identificador, mensagem, EnumNotificaoTipo.Info);
            ListaNotificacoes.Add(notificacaoMsg);
            GravaLog(notificacaoMsg);
        }

        public List<NotificacaoMensagem> ListaInfosPorCampo(string identificador)
        {
            return ListaNotificacoes.Where(x => x.Metodo.Contains(identificador) && x.Tipo == EnumNotificaoTipo.Info).ToList();
        }

        public string ExibeInfosPorCampo(string identificador)
        {
            // Joins the NotificacaoMensagem objects themselves, so each line is whatever that
            // type's ToString returns.
            return string.Join(Environment.NewLine, ListaInfosPorCampo(identificador));
        }

        public bool TemInformacoes()
        {
            return ListaNotificacoes != null && ListaNotificacoes.Count > 0 && ListaNotificacoes.Where(x => x.Tipo == EnumNotificaoTipo.Info).Count() > 0;
        }

        /// <summary>
        /// Returns false and records an error under the fixed identifier
        /// "VerificaInformacaoLocalVerificao" when the argument is blank; otherwise returns true.
        /// </summary>
        private bool VerificaInformacaoLocalVerificao(string localVerificao)
        {
            if (Util.StringVaziaNulaEmBranco(localVerificao))
            {
                this.AdicionaErro("O parametro localVerificacao deve ser informado.", "VerificaInformacaoLocalVerificao");
                return false;
            }

            return true;
        }


        // Log
        private void GravaLog(NotificacaoMensagem mensagem)
        {
            // Runs after each error or information entry is appended and passes the whole message
            // to the static LogMensagemServico.Grava.
            Servico.Ferramentas.LogMensagens.LogMensagemServico.Grava(mensagem);
        }
    }
}
