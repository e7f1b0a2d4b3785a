/*
 * Minimal service contract that exposes only a settable NotificacaoServico.
 */
using Modelo.Cadastro;
using Servico.Ferramenta.Notificacao;
using System.Web;

namespace Servico.Base
{
    public interface IServicoBase
    {
        NotificacaoServico Notificacoes { get; set; }

    }
}
