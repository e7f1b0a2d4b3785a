/*
 * Base for CRUD services over an entity type: each public operation clears the notification list,
 * checks the permissions loaded at construction, then delegates to an overridable internal hook
 * that calls the persistence object. Failures never propagate as exceptions; they are recorded in
 * Notificacoes and the caller gets default, null or false, then inspects TemErros or ExibeErros.
 * Permissions are resolved once in the constructor, either by program name through MenuItemDAL or
 * by rule and functionality through PermissaoDAL. Subclasses must override Valida, since the base
 * version always rejects, so inclusion cannot succeed without an override.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Base;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using Servico.Ferramenta.Notificacao;

namespace Servico.Base
{
    public abstract class ServicoCRUDBase<T> : IServicoCRUDBase<T> where T : class
    {
        /// <summary>
        /// Loaded once in the constructor and never reloaded, so permission changes made after
        /// construction are not seen by this instance.
        /// </summary>
        internal Permissao Permissoes { get; private set; }
        internal PersistenciaBase<T> PersistenciaEntidade { get; private set; }
        /// <summary>
        /// Collects the errors and information for the current operation; most public methods clear
        /// it first, so its content reflects only the last call.
        /// </summary>
        public NotificacaoServico Notificacoes { get; set; }
        /// <summary>
        /// Assigned through DefineBancoConexaoConfiguracao or directly; the shown methods never
        /// read it.
        /// </summary>
        internal BancoStringConexao BancoConexao { get; set; }
        /// <summary>
        /// Appended to every permission error and to ExibeErros output, so it identifies the
        /// service in messages.
        /// </summary>
        public string ProgramaExecucao { get; private set; }
        internal string NomeClasse { get; private set; }

        public void DefineBancoConexaoConfiguracao(BancoStringConexao bancoConfiguracao)
        {
            BancoConexao = bancoConfiguracao;
        }
        public ServicoCRUDBase(string programa, PersistenciaBase<T> persistenciaBase, bool gravaLogErro = true, bool gravaLogAlerta = false, bool gravaLogSucesso = false)
        {
            // Notificacoes must be created before CarregaPermissoes runs, because that method
            // reports missing parameters and lookup exceptions through it.
            Notificacoes = new NotificacaoServico(programa, gravaLogErro, gravaLogAlerta, gravaLogSucesso);
            ProgramaExecucao = programa;
            // CarregaPermissoes returns a default Permissao when the permission lookup throws.
            Permissoes = CarregaPermissoes(programa);
            PersistenciaEntidade = persistenciaBase;
            NomeClasse = nameof(NomeClasse);
        }

        public ServicoCRUDBase(string regra, string funcionalidade, PersistenciaBase<T> persistenciaBase, bool gravaLogErro = true, bool gravaLogAlerta = false, bool gravaLogSucesso = false)
        {
            // Here notifications are keyed by regra while ProgramaExecucao takes funcionalidade,
            // so error texts name the functionality rather than the rule.
            Notificacoes = new NotificacaoServico(regra, gravaLogErro, gravaLogAlerta, gravaLogSucesso);
            ProgramaExecucao = funcionalidade;
            Permissoes = CarregaPermissoes(regra, funcionalidade);
            PersistenciaEntidade = persistenciaBase;
            NomeClasse = nameof(NomeClasse);
        }

        /// <summary>
        /// Default rejects every entity and records an error, so both Incluir overloads fail until
        /// a subclass overrides this with real validation.
        /// </summary>
        public virtual bool Valida(T entidade)
        {
            Notificacoes.AdicionaErro("Método obrigatório não implementado.", "Valida");
            return false;
        }

        /// <summary>
        /// Reads the Id and Codigo members by name and prefers Id; for example Id blank and Codigo
        /// "A1" gives "A1", Id "7" gives "7" whatever Codigo holds, and both blank records an error
        /// and returns null.
        /// </summary>
        internal virtual string RetornaCodigoIDEntidade(T entidade)
        {
            string? id = Util.RetornaValorObjetoAnonimo(entidade, "Id");
            string? codigo = Util.RetornaValorObjetoAnonimo(entidade, "Codigo");

            if (Util.StringVaziaNulaEmBranco(id) && Util.StringVaziaNulaEmBranco(codigo))
            {
                Notificacoes.AdicionaErro("", "RetornaCodigoIDEntidade");
                return null;
            }
            else
                return Util.StringVaziaNulaEmBranco(id) ? codigo : id;
        }

        /// <summary>
        /// Uses the same Id-then-Codigo lookup and the same error identifier as
        /// RetornaCodigoIDEntidade.
        /// </summary>
        internal virtual string RetornaNomeDescricaoEntidade(T entidade)
        {
            string? id = Util.RetornaValorObjetoAnonimo(entidade, "Id");
            string? codigo = Util.RetornaValorObjetoAnonimo(entidade, "Codigo");

            if (Util.StringVaziaNulaEmBranco(id) && Util.StringVaziaNulaEmBranco(codigo))
            {
                Notificacoes.AdicionaErro("", "RetornaCodigoIDEntidade");
                return null;
            }
            else
                return Util.StringVaziaNulaEmBranco(id) ? codigo : id;
        }

        /// <summary>
        /// Persistence hooks are internal virtual so a subclass can change how data is read or
        /// written while the public method keeps the permission checks and exception handling.
        /// </summary>
        internal virtual T PersistenciaLer(object idCodigoEntidade)
        {
            return PersistenciaEntidade.Ler(idCodigoEntidade);
        }
        public T Ler(object idCodigoEntidade)
        {
            // Clearing first means TemErros after this call reports only this read; a null result
            // with no errors means persistence returned nothing.
            Notificacoes.LimpaErros();
            string identificador = nameof(Ler);
            if (!PodeAcessar())
                return default;
            else
            {
                try
                {
                    return PersistenciaLer(idCodigoEntidade);
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return default;
                }
            }
        }

        internal virtual string PersistenciaIncluir(T entidade)
        {
            return PersistenciaEntidade.Incluir(entidade);
        }
        /// <summary>
        /// Order is permission, then Valida, then persistence; persistence reports failure by
        /// returning a non-blank message rather than throwing.
        /// </summary>
        public T Incluir(T entidade)
        {
            Notificacoes.LimpaErros();

            string identificador = nameof(Incluir);
            if (!PodeIncluir())
                return default;
            else if (!Valida(entidade))
                return default;
            else
            {
                try
                {
                    string? mensagemErro = PersistenciaIncluir(entidade);
                    if (!Util.StringVaziaNulaEmBranco(mensagemErro))
                    {
                        Notificacoes.AdicionaErro((string)mensagemErro, identificador);
                        return default;
                    }
                    // Returns the same instance passed in, so any key set by persistence during
                    // insertion is visible to the caller.
                    return entidade;
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return default;
                }
            }
        }
        /// <summary>
        /// Entities that fail Valida are skipped and set erro, so the result is false when some
        /// items were not inserted; Valida's own messages stay in Notificacoes.
        /// </summary>
        public bool Incluir(System.Collections.Generic.List<T> lista)
        {
            Notificacoes.LimpaErros();

            string identificador = nameof(Incluir) + "-Lista";
            if (!PodeIncluir())
                return false;
            else
            {
                try
                {
                    // A null or empty list is reported inside the try, after the permission check,
                    // so a caller without inclusion rights sees the permission error instead.
                    if (lista == null || lista.Count == 0)
                    {
                        Notificacoes.AdicionaErro("Não foi possível incluir. Lista sem elementos ou nula.");
                        return false;
                    }
                    bool erro = false;
                    // The loop keeps going after a failed item, so with three items where the
                    // second fails Valida, the first and third are still persisted and the method
                    // returns false.
                    for (int i = 0; i < lista.Count; i++)
                    {
                        T entidade = lista[i];
                        if (!Valida(entidade))
                        {
                            erro = true;
                        }
                        else
                        {
                            string? mensagemErro = PersistenciaIncluir(entidade);
                            if (!Util.StringVaziaNulaEmBranco(mensagemErro))
                            {
                                Notificacoes.AdicionaErro((string)mensagemErro, identificador);
                                erro = true;
                            }
                        }
                    }
                    return !erro;
                }
                catch (System.Exception ex)
                {
                    // An exception stops the loop; items already persisted before it stay
                    // persisted and the method returns false.
                    Notificacoes.AdicionaErro(ex, identificador);
                    return false;
                }
            }
        }

        internal virtual string PersistenciaAlterar(T entidade)
        {
            return PersistenciaEntidade.Alterar(entidade);
        }
        /// <summary>
        /// Only the alteration permission is checked before persistence; Valida is not called on
        /// this path.
        /// </summary>
        public T Alterar(T entidade)
        {
            Notificacoes.LimpaErros();

            string identificador = nameof(Incluir);

            if (!PodeAlterar())
                return default;
            else
            {
                try
                {
                    string? mensagemErro = PersistenciaAlterar(entidade);
                    if (!Util.StringVaziaNulaEmBranco(mensagemErro))
                    {
                        Notificacoes.AdicionaErro((string)mensagemErro, identificador);
                        return default;
                    }
                    return entidade;
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return default;
                }
            }
        }

        internal virtual string PersistenciaExcluir(T entidade)
        {
            return PersistenciaEntidade.Excluir(entidade);
        }
        /// <summary>
        /// Success is a blank message from persistence; any non-blank text becomes an error and the
        /// result is false.
        /// </summary>
        public bool Excluir(T entidade)
        {
            Notificacoes.LimpaErros();
            if (!PodeExcluir())
                return false;
            else
            {
                string identificador = nameof(Incluir);
                try
                {
                    string? mensagemErro = PersistenciaExcluir(entidade);

                    if (!Util.StringVaziaNulaEmBranco(mensagemErro))
                    {
                        Notificacoes.AdicionaErro((string)mensagemErro, identificador);
                        return false;
                    }
                    return true;
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return false;
                }
            }
        }

        /// <summary>
        /// Resolves the key through RetornaCodigoIDEntidade, which may be null after recording an
        /// error when the entity has neither Id nor Codigo.
        /// </summary>
        internal virtual bool PersistenciaExiste(T entidade)
        {
            return PersistenciaEntidade.VerSeExiste(RetornaCodigoIDEntidade(entidade));
        }
        public bool Existe(T entidade)
        {
            Notificacoes.LimpaErros();
            // Uses Permissoes.SemPermissao rather than PodeAcessar, so existence checks follow a
            // different permission test from Ler and GetList.
            if (SemPermissao()) return false; else
            {
                try
                {
                    return PersistenciaExiste(entidade);
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, nameof(Incluir));
                    return false;
                }
            }
        }


        internal virtual bool PersistenciaExiste(object CodigoIDEntidade)
        {
            return PersistenciaEntidade.VerSeExiste(CodigoIDEntidade);
        }
        /// <summary>
        /// Passes the raw key straight to persistence, with no Id or Codigo lookup.
        /// </summary>
        public bool Existe(object CodigoIDEntidade)
        {
            Notificacoes.LimpaErros();
            if (SemPermissao()) return false; else
            {
                try
                {
                    return PersistenciaExiste(CodigoIDEntidade);
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, nameof(Incluir));
                    return false;
                }
            }
        }

        internal virtual System.Collections.Generic.List<CodigoNomeModelo> PersistenciaGetList()
        {
            return PersistenciaEntidade.GetList();
        }

        public virtual System.Collections.Generic.List<CodigoNomeModelo> GetList()
        {
            Notificacoes.LimpaErros();
            string identificador = nameof(GetList);
            // Null is returned both when access is denied and when persistence throws; TemErros
            // tells those apart from a real result.
            if (!PodeAcessar()) return null; else
            {
                try
                {
                    System.Collections.Generic.List<CodigoNomeModelo> registros = PersistenciaGetList();

                    return registros;
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return null;
                }
            }
        }


        #region "Permissoes"

        /// <summary>
        /// When programa is blank it assigns Permissoes itself and returns it; the constructor then
        /// assigns the same object again.
        /// </summary>
        private Permissao CarregaPermissoes(string programa)
        {
            string identificador = nameof(CarregaPermissoes);
            if (Util.StringVaziaNulaEmBranco(programa))
            {
                Notificacoes.AdicionaErro("O parametro programa deve ser informado.", identificador);
                Permissoes = new Permissao();
                return Permissoes;
            }
            else
            {
                try
                {
                    Permissao permissaoAux = new();
                    // GetPermissao fills permissaoAux in place rather than returning a new object,
                    // so the instance created above is the one used.
                    MenuItemDAL.GetPermissao(programa, permissaoAux);

                    return permissaoAux;
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return new Permissao();
                }
            }
        }

        /// <summary>
        /// Carrega as permissoes de acordo com as permissoes do funcionario.
        /// </summary>
        private Permissao CarregaPermissoes(string regra, string funcionalidade)
        {
            string identificador = nameof(CarregaPermissoes);

            // Both parameters are checked before deciding, so a call with both blank records two
            // messages.
            if (Util.StringVaziaNulaEmBranco(regra))
            {
                Notificacoes.AdicionaErro("O parametro regra deve ser informado.", identificador);
            }
            if (Util.StringVaziaNulaEmBranco(funcionalidade))
            {
                Notificacoes.AdicionaErro("O parametro funcionalidade deve ser informado.", identificador);
            }

            // Notificacoes was just created by the constructor, so any errors at this point come
            // from the two checks above.
            if (Notificacoes.TemErros())
            {
                Permissoes = new Permissao();
                return Permissoes;
            }
            else
            {
                try
                {
                    Permissao permissaoAux = new();
                    // When Comum.UsuarioLiberacao is "T" the lookup is skipped and the freshly
                    // constructed Permissao is returned unchanged.
                    if(!Comum.UsuarioLiberacao.Equals("T"))
                        _ = PermissaoDAL.Ler(regra, funcionalidade, permissaoAux);

                    return permissaoAux;
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return new Permissao();
                }
            }
        }

        internal string RetornaErroPermissaoAcesso() { return "Usuário sem permissão para acessar o serviço. " + ProgramaExecucao; }
        internal string RetornaErroPermissaoInclusao() { return "Usuário sem permissão para INCLUIR no serviço. " + ProgramaExecucao; }
        internal string RetornaErroPermissaoAlteracao() { return "Usuário sem permissão para ALTERAR no serviço. " + ProgramaExecucao; }
        internal string RetornaErroPermissaoExclusao() { return "Usuário sem permissão para EXCLUIR no serviço. " + ProgramaExecucao; }

        /// <summary>
        /// Returns true when access is denied, the inverse sense of the Pode methods, and records
        /// the access error in that case.
        /// </summary>
        public bool SemPermissao()
        {
            if (Permissoes.SemPermissao())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoAcesso());
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each Pode method records its own error on denial, so the public operations only need to
        /// return default, null or false.
        /// </summary>
        public bool PodeIncluir()
        {
            if (!Permissoes.PodeIncluir())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoInclusao());
                return false;
            }
            return true;
        }
        public bool PodeAlterar()
        {
            if (!Permissoes.PodeAlterar())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoAlteracao());
                return false;
            }
            return true;
        }
        public bool PodeExcluir()
        {
            if (!Permissoes.PodeExcluir())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoExclusao());
                return false;
            }
            return true;
        }
        public bool PodeAcessar()
        {
            if (!Permissoes.PodeAcessar())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoAcesso());
                return false;
            }
            return true;
        }
        #endregion "Permissoes"

        #region "Erros"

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
        /// <summary>
        /// Reading the errors clears them, so a second call with no new errors returns only the " -
        /// Servico " suffix plus ProgramaExecucao.
        /// </summary>
        public string ExibeErros()
        {
            string erro = Notificacoes.ExibeErros;
            LimpaErros();
            return erro + " - Servico " + ProgramaExecucao;
        }
        /// <summary>
        /// Unlike ExibeErros this does not clear the errors, so the same messages remain for later
        /// calls.
        /// </summary>
        public string ExibeErrosPorCampo(string identificador)
        {
            return Notificacoes.ExibeErrosPorCampo(identificador) + " - Servico " + ProgramaExecucao;
        }
        public void AdicionaErro(string mensagem)
        {
            Notificacoes.AdicionaErro(mensagem);
        }
        public void AdicionaErro(string mensagem, string identificador)
        {
            Notificacoes.AdicionaErro(mensagem, identificador);
        }
        public void AdicionaErro(System.Exception ex)
        {
            Notificacoes.AdicionaErro(ex);
        }
        public void AdicionaErro(System.Exception ex, string identificador)
        {
            Notificacoes.AdicionaErro(ex, identificador);
        }
        public void AdicionaInformacao(string mensagem)
        {
            Notificacoes.AdicionaInformacao(mensagem);
        }
        public void AdicionaInformacao(string mensagem, string identificador)
        {
            Notificacoes.AdicionaInformacao(mensagem, identificador);
        }
        /// <summary>
        /// A null idErro is shown as "x"; for example idErro null and message "timeout" give "Erro
        /// desconhedido em x. timeout".
        /// </summary>
        public string RetornaErroExcecao(System.Exception ex, string idErro)
        {
            return "Erro desconhedido em " + (idErro ?? "x") + ". " + ex.Message;
        }

        #endregion
    }
}
