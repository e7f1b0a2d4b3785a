/*
 * Records one notification, the program and method it came from, and its kind, and formats it as
 * text. Its values are set only by the constructors.
 */
using Modelo.Configuracao.Enums;
using System;

namespace Modelo.Configuracao
{
    public class NotificacaoMensagem
    {
        #region Propriedades
        public string Programa { get; private set; }
        public string Metodo { get; private set; }
        public string Mensagem { get; private set; }
        public EnumNotificaoTipo Tipo { get; private set; }
        public DateTime DataHora { get; private set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Defaults to an error with empty texts. DataHora stays at DateTime.MinValue because only
        /// the other constructor stamps the time.
        /// </summary>
        public NotificacaoMensagem()
        {
            this.Programa = "";
            this.Metodo = "";
            this.Mensagem = "";
            this.Tipo = EnumNotificaoTipo.Erro;
        }

        public NotificacaoMensagem(string programa, string metodo, string mensagem, EnumNotificaoTipo tipo)
        {
            this.Programa = programa?.Trim() ?? "";
            this.Metodo = metodo?.Trim() ?? "";
            this.Mensagem = mensagem?.Trim() ?? "";
            this.Tipo = tipo;
            this.DataHora = DateTime.Now;
        }
        #endregion

        /// <summary>
        /// Puts the message first, then on a second line the local timestamp, the type, the program
        /// and the method.
        /// </summary>
        public override string ToString()
        {
            return $"{Mensagem}{Environment.NewLine}{DataHora} - {Tipo} -> {Programa} -> {Metodo}";
        }
    }
}
