/*
 * Base for CRUD services that check permissions loaded at construction and report every failure
 * through NotificacaoServico instead of throwing to the caller. The constructor creates
 * Notificacoes, loads Permissoes by program through MenuItemDAL and picks the connection. Each
 * public operation then clears earlier errors, runs its Pode* or SemPermissao check and calls an
 * internal virtual Persistencia* hook, catching any exception and recording it. The default hooks
 * fail with "Método obrigatório não implementado.", so a subclass overrides those for the
 * operations it offers. The default existence check is built on PersistenciaLer, so it needs no
 * hook of its own. Errors stay in Notificacoes until the next operation, LimpaErros or ExibeErros
 * clears them.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using Servico.Ferramenta.Notificacao;

namespace Servico.Base
{
    public abstract partial class ServicoCRUDBase2<T> : IServicoCRUDBase<T> where T : class
    {
        /// <summary>
        /// Variant that resolves its persistence calls on its own, through the partial members
        /// PersistenciaLer, PersistenciaIncluir and the like, and works against a configurable
        /// connection instead of a given persistence object.
        /// </summary>
        internal Permissao Permissoes { get; private set; }
        /// <summary>
        /// Every method reads this property at call time, so replacing it after construction sends
        /// all later errors to the new object and drops the ones already recorded.
        /// </summary>
        public NotificacaoServico Notificacoes { get; set; }
        internal BancoStringConexao BancoConexao { get; set; }
        /// <summary>
        /// Rebuilt on every read, so any change made through DefineBancoConexaoConfiguracao takes
        /// effect on the next call.
        /// </summary>
        internal string StringConexao => BancoConexao.ConverteParaString();
        /// <summary>
        /// Appended to every permission error text and to the output of ExibeErros and
        /// ExibeErrosPorCampo, so callers can tell which service failed.
        /// </summary>
        public string ProgramaExecucao { get; private set; }
        internal string NomeClasse { get; private set; }


        /// <summary>
        /// Only this overload exists, so this variant always loads permissions by program and never
        /// by rule and feature.
        /// </summary>
        public ServicoCRUDBase2(string programa, BancoStringConexao bancoConexao = null, bool gravaLogErro = true, bool gravaLogAlerta = false, bool gravaLogSucesso = false)
        {
            // Must come first: CarregaPermissoes records its errors through Notificacoes, and they
            // would have nowhere to go if it were created later.
            Notificacoes = new NotificacaoServico(programa, gravaLogErro, gravaLogAlerta, gravaLogSucesso);
            ProgramaExecucao = programa;
            // Runs before BancoConexao is assigned, so the permission lookup cannot rely on the
            // connection for this instance.
            Permissoes = CarregaPermissoes(programa);
            NomeClasse = nameof(NomeClasse);
            // A null argument falls back to the connection configured in RegraNegocio.Conexao.
            BancoConexao = bancoConexao == null ? new BancoStringConexao(Modelo.Configuracao.RegraNegocio.Conexao) : bancoConexao;
        }

        /// <summary>
        /// Unlike the constructor, this sets the value as given and does not fall back to
        /// RegraNegocio.Conexao when the argument is null.
        /// </summary>
        public void DefineBancoConexaoConfiguracao(BancoStringConexao bancoStringConexao)
        {
            BancoConexao = bancoStringConexao;
        }

        /// <summary>
        /// Subclasses must override this; the default always fails and blocks every Incluir.
        /// </summary>
        public virtual bool Valida(T entidade)
        {
            // Recorded under the identifier "Valida", so TemErros("Valida") tells a missing
            // override apart from the Incluir failures that it causes.
            Notificacoes.AdicionaErro("Método obrigatório não implementado.", "Valida");
            return false;
        }

        /// <summary>
        /// Prefers Id and falls back to Codigo; when both are blank it records an empty-message
        /// error and returns null.
        /// </summary>
        internal virtual string RetornaCodigoIDEntidade(T entidade)
        {
            // Worked example: an Id of "12" with a Codigo of "A" yields "12"; an Id that
            // StringVaziaNulaEmBranco flags with a Codigo of "A" yields "A".
            string? id = Util.RetornaValorObjetoAnonimo(entidade, "Id");
            string? codigo = Util.RetornaValorObjetoAnonimo(entidade, "Codigo");

            if (Util.StringVaziaNulaEmBranco(id) && Util.StringVaziaNulaEmBranco(codigo))
            {
                // The message is empty, yet it still counts as an error, so TemErros() becomes
                // true even though the displayed text adds nothing.
                Notificacoes.AdicionaErro("", "RetornaCodigoIDEntidade");
                return null;
            }
            else
                return Util.StringVaziaNulaEmBranco(id) ? codigo : id;
        }

        /// <summary>
        /// Identical to RetornaCodigoIDEntidade, including the identifier it records.
        /// </summary>
        internal virtual string RetornaNomeDescricaoEntidade(T entidade)
        {
            string? id = Util.RetornaValorObjetoAnonimo(entidade, "Id");
            string? codigo = Util.RetornaValorObjetoAnonimo(entidade, "Codigo");

            if (Util.StringVaziaNulaEmBranco(id) && Util.StringVaziaNulaEmBranco(codigo))
            {
                // Because this records under "RetornaCodigoIDEntidade",
                // TemErros("RetornaNomeDescricaoEntidade") stays false after this branch.
                Notificacoes.AdicionaErro("", "RetornaCodigoIDEntidade");
                return null;
            }
            else
                return Util.StringVaziaNulaEmBranco(id) ? codigo : id;
        }

        // The persistence hooks each subclass overrides for the operations it offers; like Valida,
        // an operation the subclass does not offer fails with "Método obrigatório não implementado.".
        internal virtual T PersistenciaLer(object idCodigoEntidade)
        {
            // This records an error instead of throwing, so Ler returns null with TemErros() true
            // and the message filed under "PersistenciaLer" rather than "Ler".
            Notificacoes.AdicionaErro("Método obrigatório não implementado.", nameof(PersistenciaLer));
            return default;
        }
        /// <summary>
        /// These return a non-blank message, which the public methods treat as failure and record
        /// under "Incluir" before returning default or false.
        /// </summary>
        internal virtual string PersistenciaIncluir(T entidade) { return "Método obrigatório não implementado."; }
        internal virtual string PersistenciaAlterar(T entidade) { return "Método obrigatório não implementado."; }
        internal virtual string PersistenciaExcluir(T entidade) { return "Método obrigatório não implementado."; }
        /// <summary>
        /// Turns the entity into its key and defers to the object overload, so a subclass that
        /// overrides only that overload changes both Existe methods; a null key is passed on
        /// unchanged.
        /// </summary>
        internal virtual bool PersistenciaExiste(T entidade) { return PersistenciaExiste((object)RetornaCodigoIDEntidade(entidade)); }
        /// <summary>
        /// Existence means that a read returns non-null. With the default PersistenciaLer the
        /// result is false, and the not-implemented error stays, because Existe cleared errors
        /// before calling this.
        /// </summary>
        internal virtual bool PersistenciaExiste(object idCodigo) { return PersistenciaLer(idCodigo) != null; }
        internal virtual System.Collections.Generic.List<CodigoNomeModelo> PersistenciaGetList()
        {
            Notificacoes.AdicionaErro("Método obrigatório não implementado.", nameof(PersistenciaGetList));
            return null;
        }

        public T Ler(object idCodigoEntidade)
        {
            Notificacoes.LimpaErros();
            string identificador = nameof(Ler);
            // PodeAcessar records the denial itself, so a null result with TemErros() true can
            // mean either a denial or a failure; ExibeErros shows which.
            if (!PodeAcessar())
                return default;
            else
            {
                try
                {
                    // Exceptions from the hook are caught below and filed under "Ler"; errors the
                    // hook records itself keep whatever identifier it uses.
                    return PersistenciaLer(idCodigoEntidade);
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return default;
                }
            }
        }

        /// <summary>
        /// Checks permission first, then Valida, then persists; a non-blank message from
        /// persistence counts as failure.
        /// </summary>
        public T Incluir(T entidade)
        {
            Notificacoes.LimpaErros();

            string identificador = nameof(Incluir);
            // Permission is checked before Valida, so a denied user gets only the permission error
            // and Valida never runs.
            if (!PodeIncluir())
                return default;
            else if (!Valida(entidade))
                return default;
            else
            {
                try
                {
                    string? mensagemErro = PersistenciaIncluir(entidade);
                    // Any null or blank message from the hook means success, so a hook that
                    // returns "" has persisted the entity.
                    if (!Util.StringVaziaNulaEmBranco(mensagemErro))
                    {
                        Notificacoes.AdicionaErro((string)mensagemErro, identificador);
                        return default;
                    }
                    // Returns the same instance that was passed in; values the persistence might
                    // have set elsewhere are not read back.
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
        /// Items that fail Valida are skipped and make the result false. Items
        /// already persisted stay when a later one throws.
        /// </summary>
        public bool Incluir(System.Collections.Generic.List<T> lista)
        {
            Notificacoes.LimpaErros();

            // The suffix keeps list failures apart from single inserts in TemErros(identificador),
            // though the empty-list message below is added without any identifier.
            string identificador = nameof(Incluir) + "-Lista";
            if (!PodeIncluir())
                return false;
            else
            {
                try
                {
                    // This check sits inside the try, so a null or empty list, like a thrown
                    // exception, ends with false and a recorded error.
                    if (lista == null || lista.Count == 0)
                    {
                        Notificacoes.AdicionaErro("Não foi possível incluir. Lista sem elementos ou nula.");
                        return false;
                    }
                    bool erro = false;
                    for (int i = 0; i < lista.Count; i++)
                    {
                        T entidade = lista[i];
                        // No LimpaErros runs between items, so Valida messages from every item
                        // build up. Example: with three items where only the second fails Valida,
                        // the first and third are persisted and the method returns false.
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
                    // True only when every item both passed Valida and got a blank message from
                    // PersistenciaIncluir.
                    return !erro;
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return false;
                }
            }
        }

        /// <summary>
        /// No Valida call before altering; errors are recorded under "Incluir".
        /// </summary>
        public T Alterar(T entidade)
        {
            Notificacoes.LimpaErros();

            // Because LimpaErros ran first, TemErros("Incluir") right after Alterar reflects only
            // this call's failures.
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

        public bool Excluir(T entidade)
        {
            Notificacoes.LimpaErros();
            if (!PodeExcluir())
                return false;
            else
            {
                // Errors are recorded under "Incluir".
                string identificador = nameof(Incluir);
                try
                {
                    // A non-blank message is recorded and the entity is treated as not deleted.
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

        public bool Existe(T entidade)
        {
            Notificacoes.LimpaErros();
            // The existence check is gated by SemPermissao, not PodeAcessar.
            if (SemPermissao()) return false; else
            {
                try
                {
                    return PersistenciaExiste(entidade);
                }
                catch (System.Exception ex)
                {
                    // Like the failures in Alterar and Excluir, exceptions are filed under
                    // "Incluir" rather than under "Existe".
                    Notificacoes.AdicionaErro(ex, nameof(Incluir));
                    return false;
                }
            }
        }

        public bool Existe(object idCodigo)
        {
            Notificacoes.LimpaErros();
            if (SemPermissao()) return false; else
            {
                try
                {
                    // False covers both "not found" and "failed or denied"; callers tell these
                    // apart with TemErros() right after the call.
                    return PersistenciaExiste(idCodigo);
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, nameof(Incluir));
                    return false;
                }
            }
        }

        public virtual System.Collections.Generic.List<CodigoNomeModelo> GetList()
        {
            Notificacoes.LimpaErros();
            string identificador = nameof(GetList);
            // Null here means denied, while a null from the default hook means not implemented;
            // both leave an error in Notificacoes.
            if (!PodeAcessar()) return null; else
            {
                try
                {
                    // The default hook records the not-implemented error and returns null;
                    // subclasses may instead override GetList itself, since it is virtual.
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
        /// Returns a default Permissao if the lookup throws, and every later permission check depends on
        /// Permissoes not being null.
        /// </summary>
        private Permissao CarregaPermissoes(string programa)
        {
            string identificador = nameof(CarregaPermissoes);
            // A blank program sets Permissoes directly and returns the same object, which the
            // constructor then assigns again.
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
                    // GetPermissao fills the object it is given, so permissaoAux carries the
                    // result out instead of a return value.
                    MenuItemDAL.GetPermissao(programa, permissaoAux);

                    return permissaoAux;
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    // On failure the service works with whatever a fresh Permissao allows, and the
                    // exception stays in Notificacoes for the caller to see.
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

            if (Util.StringVaziaNulaEmBranco(regra))
            {
                Notificacoes.AdicionaErro("O parametro regra deve ser informado.", identificador);
            }
            if (Util.StringVaziaNulaEmBranco(funcionalidade))
            {
                Notificacoes.AdicionaErro("O parametro funcionalidade deve ser informado.", identificador);
            }

            // TemErros covers every error recorded so far, not only the two checks above, so any
            // earlier error also leads to a default Permissao.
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
                    // A UsuarioLiberacao of "T" skips the lookup and keeps the default Permissao.
                    if (!Comum.UsuarioLiberacao.Equals("T"))
                        _ = PermissaoDAL.Ler(regra, funcionalidade, permissaoAux);

                    return permissaoAux;
                }
                catch (System.Exception ex)
                {
                    Notificacoes.AdicionaErro(ex, identificador);
                    return null;
                }
            }
        }

        internal string RetornaErroPermissaoAcesso() { return "Usuário sem permissão para acessar o serviço. " + ProgramaExecucao; }
        internal string RetornaErroPermissaoInclusao() { return "Usuário sem permissão para INCLUIR no serviço. " + ProgramaExecucao; }
        internal string RetornaErroPermissaoAlteracao() { return "Usuário sem permissão para ALTERAR no serviço. " + ProgramaExecucao; }
        internal string RetornaErroPermissaoExclusao() { return "Usuário sem permissão para EXCLUIR no serviço. " + ProgramaExecucao; }

        /// <summary>
        /// Returns true when access is denied, the reverse sense of the Pode* methods.
        /// </summary>
        public bool SemPermissao()
        {
            // Permissoes.SemPermissao decides the outcome; on denial the access message, with no
            // identifier, is added before returning true.
            if (Permissoes.SemPermissao())
            {
                Notificacoes.AdicionaErro(RetornaErroPermissaoAcesso());
                return true;
            }
            return false;
        }
        public bool PodeIncluir()
        {
            // Each Pode* check adds its operation's message without an identifier, so TemErros()
            // sees it but TemErros(identificador) does not.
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
        /// Clears the errors after reading them, so a second call returns only the service suffix.
        /// </summary>
        public string ExibeErros()
        {
            // ExibeErros is read as a property here, not called as a method.
            string erro = Notificacoes.ExibeErros;
            // Clearing here means the errors are shown once; call TemErros before ExibeErros if
            // the result is needed.
            LimpaErros();
            return erro + " - Servico " + ProgramaExecucao;
        }
        public string ExibeErrosPorCampo(string identificador)
        {
            // Unlike ExibeErros, this leaves the errors in place, so it can be called repeatedly
            // for different identifiers.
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
        /// Only builds text and records nothing. Example: idErro null with message "falhou" gives
        /// "Erro desconhedido em x. falhou".
        /// </summary>
        public string RetornaErroExcecao(System.Exception ex, string idErro)
        {
            // A null idErro is shown as "x".
            return "Erro desconhedido em " + (idErro ?? "x") + ". " + ex.Message;
        }

        #endregion
    }
}
