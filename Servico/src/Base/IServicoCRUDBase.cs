/*
 * Declares the two base service contracts: a generic CRUD one over a reference type T, and a
 * non-generic one built around a Permissao. Both expose a settable NotificacaoServico and the same
 * methods to add, check, show and clear errors and information, with or without an identificador
 * string. They differ in their permission checks: the CRUD contract's take no argument, while the
 * permissions contract's accept an optional identificador that defaults to null.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Ferramenta.Notificacao;
using Modelo.Pesquisa;

namespace Servico.Base
{
    public interface IServicoCRUDBase<T> where T : class
    {
        NotificacaoServico Notificacoes { get; set; }

        void DefineBancoConexaoConfiguracao(BancoStringConexao bancoConfiguracao);

        T Alterar(T entidade);
        bool Excluir(T entidade);
        bool Existe(T entidade);
        /// <summary>
        /// The key is typed as object, so no compile-time check ties it to the entity's key type.
        /// </summary>
        bool Existe(Object idCodigoEntidade);
        List<CodigoNomeModelo> GetList();
        /// <summary>
        /// The list form returns bool, while the single form returns a T.
        /// </summary>
        bool Incluir(List<T> lista);
        T Incluir(T entidade);
        T Ler(Object idCodigoEntidade);

        bool SemPermissao();
        bool PodeAcessar();
        bool PodeAlterar();
        bool PodeExcluir();
        bool PodeIncluir();

        bool Valida(T entidade);
        void LimpaErros();
        bool TemErros();
        bool TemErros(string identificador);
        string ExibeErros();
        string ExibeErrosPorCampo(string identificador);
        void AdicionaErro(string mensagem);
        void AdicionaErro(string mensagem, string identificador);
        void AdicionaErro(Exception ex);
        void AdicionaErro(Exception ex, string identificador);
        void AdicionaInformacao(string mensagem);
        void AdicionaInformacao(string mensagem, string identificador);
    }

    public interface IServicoPermissoesBase
    {
        string NomeServico { get; }
        NotificacaoServico Notificacoes { get; set; }
        Permissao Permissoes { get; }

        void AdicionaErro(Exception ex);
        void AdicionaErro(Exception ex, string identificador);
        void AdicionaErro(string mensagem);
        void AdicionaErro(string mensagem, string identificador);
        void AdicionaInformacao(string mensagem);
        void AdicionaInformacao(string mensagem, string identificador);
        string ExibeErros();
        string ExibeErrosPorCampo(string identificador);
        void LimpaErros();
        bool PodeAcessar(string identificador = null);
        bool PodeAlterar(string identificador = null);
        bool PodeExcluir(string identificador = null);
        bool PodeIncluir(string identificador = null);
        bool SemPermissao(string identificador = null);
        bool TemErros();
        bool TemErros(string identificador);
    }
}
