using Modelo._Util;
using Modelo.Cadastro;
using Persistencia.Configuracao;
using Servico.Ferramenta.Notificacao;
using System;

namespace Servico.Base
{
    /// <summary>
    /// servico base
    /// </summary>
    public class ServicoPermissoesBase : IServicoPermissoesBase
    {
        #region Propriedades

        /// <summary>
        /// This is set only when a program name is given. It is appended to every ExibeErros,
        /// ExibeErrosPorCampo and ExibeInformacoes result.
        /// </summary>
        public string NomeServico { get; private set; }

        /// <summary>
        /// carrega as permissoes
        /// </summary>
        public Permissao Permissoes { get; private set; }

        /// <summary>
        /// tratamento de erros
        /// </summary>
        public NotificacaoServico Notificacoes { get; set; }
        #endregion

        #region Construtor

        /// <summary>
        /// iniciar
        /// </summary>
        public ServicoPermissoesBase(string programa, bool gravaErrosEmLog = true, bool gravaAlertasEmLog = true, bool gravaSucessosEmLog = true)
        {
            // Notificacoes comes first: CarregaPermissoes records its failures there.
            Notificacoes = new NotificacaoServico(programa, gravaErrosEmLog, gravaAlertasEmLog, gravaSucessosEmLog);
            Permissoes = CarregaPermissoes(programa);
        }
        #endregion

        #region Permissoes
        /// <summary>
        /// carrega objeto de permissoes
        /// </summary>
        /// <returns>permissoes</returns>
        private Permissao CarregaPermissoes(string programa)
        {
            //parametros internos
            string identificador = "CarregaPermissoes";

            if (Util.StringVaziaNulaEmBranco(programa))
            {
                AdicionaErro("O parametro programa deve ser informado.", identificador);
                Permissoes = new Permissao();
                return Permissoes;
            }

            try
            {
                // The name is stored before the lookup, so it still appears in the notices if
                // GetPermissao throws.
                this.NomeServico = programa;
                Permissao permissao = new Permissao();
                MenuItemDAL.GetPermissao(programa, permissao);
                return permissao;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, identificador);
                return new Permissao();
            }
        }

        /// <summary>
        /// acesso ao serviço?
        /// retorna true caso não possa acessar
        /// </summary>
        /// <returns>true ou false</returns>
        public bool SemPermissao(string identificador = null)
        {
            if (Permissoes.SemPermissao())
            {
                // The optional identifier is appended after the message, followed by a space. A
                // null or blank identifier appends nothing.
                AdicionaErro("Usuário sem permissão para acessar o serviço. " + (Util.StringVaziaNulaEmBranco(identificador) ? "" : identificador + " "));
                return true;
            }

            return false;
        }

        /// <summary>
        /// realiza validações para permissao de inclusão, ex: aceita classificação
        /// retorna true caso possa acessar
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeIncluir(string identificador = null)
        {
            if (!Permissoes.PodeIncluir())
            {
                AdicionaErro("Usuário sem permissão para INCLUIR no serviço. " + (Util.StringVaziaNulaEmBranco(identificador) ? "" : identificador + " "));
                return false;
            }

            return true;
        }

        /// <summary>
        /// realiza validações para permissao de alteração, ex: aceita classificação
        /// retorna true caso possa acessar
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeAlterar(string identificador = null)
        {
            if (!Permissoes.PodeAlterar())
            {
                AdicionaErro("Usuário sem permissão para ALTERAR no serviço. " + (Util.StringVaziaNulaEmBranco(identificador) ? "" : identificador + " "));
                return false;
            }

            return true;
        }

        /// <summary>
        /// realiza validações para permissao de exclusão, ex: aceita classificação
        /// retorna true caso possa acessar
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeExcluir(string identificador = null)
        {
            if (!Permissoes.PodeExcluir())
            {
                AdicionaErro("Usuário sem permissão para EXCLUIR no serviço. " + (Util.StringVaziaNulaEmBranco(identificador) ? "" : identificador + " "));
                return false;
            }

            return true;
        }

        /// <summary>
        /// acesso ao serviço
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeAcessar(string identificador = null)
        {
            if (!Permissoes.PodeAcessar())
            {
                AdicionaErro("Usuário sem permissão para ACESSAR o serviço");
                return false;
            }

            return true;
        }
        #endregion

        #region Erros

        /// <summary>
        /// limpa erros
        /// </summary>
        public void LimpaErros()
        {
            Notificacoes.LimpaErros();
        }

        /// <summary>
        /// retorna quantidade de erros
        /// </summary>
        public bool TemErros()
        {
            return Notificacoes.TemErros();
        }

        /// <summary>
        /// retorna a quantidade de erros com o identificador informado
        /// </summary>
        /// <returns>True ou false</returns>
        public bool TemErros(string identificador)
        {
            return Notificacoes.TemErros(identificador);
        }

        /// <summary>
        /// erros
        /// </summary>
        /// <returns>erros</returns>
        public string ExibeErros()
        {
            // Reading the errors also clears them, so a second call returns only the " - Servico
            // …" suffix.
            string erros = Notificacoes.ExibeErros;
            LimpaErros();
            // For example, errors "X" and NomeServico "FmPedidos" give "X - Servico FmPedidos".
            return erros + " - Servico " + NomeServico;
        }

        /// <summary>
        /// erros filtrados pelo identificador passado
        /// </summary>
        /// <returns>Erros</returns>
        public string ExibeErrosPorCampo(string identificador)
        {
            // Unlike ExibeErros, this leaves the errors in place.
            return Notificacoes.ExibeErrosPorCampo(identificador) + " - Servico " + NomeServico;
        }

        /// <summary>
        /// adiciona erro
        /// </summary>
        /// <param name="mensagem">mensagem</param>
        public void AdicionaErro(string mensagem)
        {
            Notificacoes.AdicionaErro(mensagem);
        }

        /// <summary>
        /// adiciona erro
        /// </summary>
        /// <param name="mensagem">mensagem</param>
        /// <param name="identificador">identificador</param>
        public void AdicionaErro(string mensagem, string identificador)
        {
            Notificacoes.AdicionaErro(mensagem, identificador);
        }

        /// <summary>
        /// adiciona erro
        /// </summary>
        /// <param name="ex">Exception</param>
        public void AdicionaErro(Exception ex)
        {
            Notificacoes.AdicionaErro(ex);
        }

        /// <summary>
        /// adiciona erro
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="identificador">identificador</param>
        public void AdicionaErro(Exception ex, string identificador)
        {
            Notificacoes.AdicionaErro(ex, identificador);
        }
        #endregion

        #region Informacoes

        /// <summary>
        /// limpa informções
        /// </summary>
        public bool LimpaInformacoes()
        {
            // This always returns true.
            Notificacoes.LimpaInformacoes();
            return true;
        }

        /// <summary>
        /// retorna quantidade de informações
        /// </summary>
        public bool TemInformacoes()
        {
            return Notificacoes.TemInformacoes();
        }

        /// <summary>
        /// informações
        /// </summary>
        /// <returns>informações</returns>
        public string ExibeInformacoes()
        {
            // As with ExibeErros, the informations are cleared once read.
            string informacoes = Notificacoes.ExibeInformacoes;
            LimpaInformacoes();
            return informacoes + " - Servico " + NomeServico;
        }

        /// <summary>
        /// adiciona informção
        /// </summary>
        /// <param name="mensagem">mensagem</param>
        public void AdicionaInformacao(string mensagem)
        {
            Notificacoes.AdicionaInformacao(mensagem);
        }

        /// <summary>
        /// adiciona informacao
        /// </summary>
        /// <param name="mensagem">mensagem</param>
        /// <param name="identificador">identificador</param>
        public void AdicionaInformacao(string mensagem, string identificador)
        {
            Notificacoes.AdicionaInformacao(mensagem, identificador);
        }
        #endregion
    }
}
