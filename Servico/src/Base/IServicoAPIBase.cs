/*
 * Generic API service contract over two reference types, TAPI and T: settable notification and
 * Logg services, a connection-string lookup by nomeBanco, and permission checks.
 */
using Modelo.Configuracao;
using Servico.Cadastro;
using Servico.Ferramenta.Notificacao;

namespace Servico.Base
{
    public interface IServicoAPIBase<TAPI, T>
        where TAPI : class
        where T : class
    {
        NotificacaoServico Notificacoes { get; set; }
        ILoggServico ServicoLogg { get; set; }
        string ProgramaExecucao { get; }

        bool UtilizaTabelaPreco();
        string ConsisteRetornaStringConexao(string nomeBanco);
        bool SemPermissao();
        bool PodeAcessar();
        bool PodeAlterar();
        bool PodeExcluir();
        bool PodeIncluir();
    }
}
