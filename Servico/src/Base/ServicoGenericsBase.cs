/*
 * Generic CRUD service base: each public operation first clears the notification list, then checks
 * the permission object loaded at construction, then calls an internal virtual Persistencia* hook
 * that forwards to the injected PersistenciaBase<T>. Exceptions from the storage calls are caught
 * and recorded in Notificacoes, and failure is signalled by a null, false or unchanged-entity
 * result, so callers must inspect Notificacoes after each call. Incluir and Alterar run Valida and
 * then Existe before persisting, while Excluir runs only Existe. Subclasses must override Valida
 * for inserts and updates to pass, and may override the hooks or RetornaCodigoIDEntidade to change
 * how storage is reached or how the key is found.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Base;
using Persistencia.Configuracao;
using Servico.Ferramenta.Notificacao;
using System;
using System.Collections.Generic;

namespace Servico.Base
{
    /// <summary>
    /// servico base generics CRUD
    /// </summary>
    /// <typeparam name="T">entidade</typeparam>
    public abstract class ServicoGenericsBase<T> where T : class
    {
        #region Propriedades

        /// <summary>
        /// carrega as permissoes
        /// </summary>
        public Permissao Permissoes { get; private set; }

        /// <summary>
        /// programa que está acessando o serviço
        /// </summary>
        public string ProgramaExecucao { get; private set; }

        /// <summary>
        /// persistecia CRUD
        /// </summary>
        internal PersistenciaBase<T> Persistencia { get; private set; }

        /// <summary>
        /// nome da entidade na camada superior
        /// </summary>
        internal string NomeClasse { get; private set; }

        /// <summary>
        /// tratamento de erros
        /// </summary>
        public NotificacaoServico Notificacoes { get; set; }
        #endregion

        #region Construtor
        /// <summary>
        /// iniciar
        /// </summary>
        public ServicoGenericsBase(string programa, PersistenciaBase<T> persistenciaBase, bool ignoraPermissoes = false)
        {
            // Created before permissions are loaded because CarregaPermissoes records its errors
            // here; all three flags are passed as true.
            Notificacoes = new NotificacaoServico(programa, true, true, true);
            // ProgramaExecucao is assigned only inside CarregaPermissoes' lookup, so it stays null
            // when ignoraPermissoes is true or programa is blank.
            Permissoes = ignoraPermissoes ? new Permissao(true) : CarregaPermissoes(programa);
            Persistencia = persistenciaBase;
            // NomeClasse has a private setter and is assigned only here, so the messages from
            // Incluir, Alterar and Excluir always begin with this literal text.
            NomeClasse = "NomeClasse";
        }
        #endregion

        #region Validações

        /// <summary>
        /// validações
        /// </summary>
        /// <param name="entidade">entidade</param>
        /// <returns>true ou false</returns>
        public virtual bool Valida(T entidade)
        {
            // The default refuses every entity, so Incluir and Alterar always fail with this error
            // unless a subclass overrides Valida; Excluir does not call it.
            Notificacoes.AdicionaErro("Método obrigatório não implementado.", "Valida");
            return false;
        }
        #endregion

        #region Ações Básicas

        /// <summary>
        /// retorna id/codigo da entidade
        /// </summary>
        /// <param name="entidade">entidade</param>
        /// <returns>id/código</returns>
        internal virtual string RetornaCodigoIDEntidade(T entidade)
        {
            // Reads the entity's Id and Codigo values through Util.RetornaValorObjetoAnonimo; when
            // both are filled, Id wins.
            string id = Util.RetornaValorObjetoAnonimo(entidade, "Id");
            string codigo = Util.RetornaValorObjetoAnonimo(entidade, "Codigo");

            if (Util.StringVaziaNulaEmBranco(id) && Util.StringVaziaNulaEmBranco(codigo))
            {
                Notificacoes.AdicionaErro("Identificador ou código não informado.", "RetornaCodigoIDEntidade");
                return null;
            }

            // Example: Id blank and Codigo "341" gives "341"; Id "7" and Codigo "341" gives "7";
            // both blank records an error and gives null.
            return Util.StringVaziaNulaEmBranco(id) ? codigo : id;
        }

        /// <summary>
        /// leitura individual
        /// </summary>
        /// <param name="idCodigoEntidade">id ou código</param>
        internal virtual T PersistenciaLer(object idCodigoEntidade)
        {
            // Overridable hook; the public Ler wraps it with error clearing, the access check and
            // exception capture, so overrides need not handle those.
            return Persistencia.Ler(idCodigoEntidade);
        }

        /// <summary>
        /// leitura individual
        /// </summary>
        /// <param name="idCodigoEntidade">id ou código</param>
        public T Ler(object idCodigoEntidade)
        {
            // Clearing first makes Notificacoes describe only this call; a denied access returns
            // null, the default of a class type, with the permission error recorded.
            Notificacoes.LimpaErros();

            if (!PodeAcessar())
                return default(T);

            //parametros internos
            string identificador = "Ler";

            try
            {
                return PersistenciaLer(idCodigoEntidade);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
                return default(T);
            }
        }

        /// <summary>
        /// inclusão
        /// </summary>
        internal virtual string PersistenciaIncluir(T entidade)
        {
            // The persistence layer reports failure by returning a message; null, empty or blank
            // text is treated as success.
            return Persistencia.Incluir(entidade);
        }

        /// <summary>
        /// inclusão
        /// </summary>
        public T Incluir(T entidade)
        {
            Notificacoes.LimpaErros();

            if (!PodeIncluir())
                return default(T);

            //parametros internos
            string identificador = "Incluir";

            // Order matters: Existe clears Notificacoes itself, so anything Valida recorded while
            // still returning true is gone before the insert.
            try
            {
                //valida
                if (!Valida(entidade))
                    return default(T);

                //código já informado
                if (Existe(entidade))
                {
                    // A duplicate returns the entity rather than null, so a caller can tell this
                    // from success only by checking Notificacoes for errors.
                    Notificacoes.AdicionaErro($"{NomeClasse} já cadastrada(o) com id/cod. {RetornaCodigoIDEntidade(entidade)}.", identificador);
                    return entidade;
                }

                //persiste
                string msgErro = PersistenciaIncluir(entidade);

                // A false from Existe can also come from a denied check or a lookup that threw;
                // the insert is then still attempted, and that earlier error stays recorded even
                // if this insert succeeds.
                if (!Util.StringVaziaNulaEmBranco(msgErro))
                {
                    Notificacoes.AdicionaErro($"" + msgErro, identificador);
                    return default(T);
                }

                return entidade;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
                return default(T);
            }
        }

        /// <summary>
        /// alteração
        /// </summary>
        internal virtual string PersistenciaAlterar(T entidade)
        {
            // Same message contract as PersistenciaIncluir: non-blank text means the update
            // failed.
            return Persistencia.Alterar(entidade);
        }

        /// <summary>
        /// alteração
        /// </summary>
        public T Alterar(T entidade)
        {
            // Mirror of Incluir with the existence test inverted: the entity must already exist
            // before the update is sent.
            Notificacoes.LimpaErros();

            if (!PodeAlterar())
                return default(T);

            //parametros internos
            string identificador = "Incluir";

            try
            {
                //valida
                if (!Valida(entidade))
                    return default(T);

                //código já informado
                if (!Existe(entidade))
                {
                    // As with the duplicate case in Incluir, a missing record returns the entity
                    // unchanged with an error recorded, not null.
                    Notificacoes.AdicionaErro($"{NomeClasse} não localizado(a) com id/cod. {RetornaCodigoIDEntidade(entidade)}.", identificador);
                    return entidade;
                }

                //persiste
                string msgErro = PersistenciaAlterar(entidade);

                if (!Util.StringVaziaNulaEmBranco(msgErro))
                {
                    Notificacoes.AdicionaErro($"" + msgErro, identificador);
                    return default(T);
                }

                return entidade;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
                return default(T);
            }
        }

        /// <summary>
        /// exclusão
        /// </summary>
        internal virtual string PersistenciaExcluir(T entidade)
        {
            return Persistencia.Excluir(entidade);
        }

        /// <summary>
        /// exclusão
        /// </summary>
        public bool Excluir(T entidade)
        {
            // Unlike Incluir and Alterar, deletion skips Valida, so the entity only needs a
            // resolvable Id or Codigo that exists in storage; the result is a plain bool.
            Notificacoes.LimpaErros();

            if (!PodeExcluir())
                return false;

            //parametros internos
            string identificador = "Incluir";

            try
            {
                //código já informado
                if (!Existe(entidade))
                {
                    Notificacoes.AdicionaErro($"{NomeClasse} não localizado(a) com id/cod. {RetornaCodigoIDEntidade(entidade)}.", identificador);
                    return false;
                }

                //persiste
                string msgErro = PersistenciaExcluir(entidade);

                if (!Util.StringVaziaNulaEmBranco(msgErro))
                {
                    Notificacoes.AdicionaErro($"" + msgErro, identificador);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
                return false;
            }
        }

        /// <summary>
        /// exists
        /// </summary>
        internal virtual bool PersistenciaExiste(T entidade)
        {
            // The key comes from RetornaCodigoIDEntidade, so overriding that method changes the
            // lookup; when the entity has neither Id nor Codigo the key passed is null and that
            // method's error stays recorded.
            return Persistencia.VerSeExiste(RetornaCodigoIDEntidade(entidade));
        }

        /// <summary>
        /// exists
        /// </summary>
        public bool Existe(T entidade)
        {
            // Clears Notificacoes on every call, including when Incluir, Alterar or Excluir call
            // it partway through their own work.
            Notificacoes.LimpaErros();

            // Uses SemPermissao rather than PodeAcessar, so a denial here comes back as false, the
            // same result as "does not exist".
            if (SemPermissao())
                return false;

            try
            {
                //persiste
                return PersistenciaExiste(entidade);
            }
            catch (Exception ex)
            {
                // A lookup exception is also returned as false; only Notificacoes tells it apart
                // from a real absence.
                Notificacoes.AdicionaErro(ex, "Incluir");
                return false;
            }
        }

        /// <summary>
        /// getlist
        /// </summary>
        internal virtual List<CodigoNomeModelo> PersistenciaGetList()
        {
            return Persistencia.GetList();
        }

        /// <summary>
        /// get list
        /// </summary>
        public List<CodigoNomeModelo> GetList()
        {
            // Returns null, not an empty list, on denial or failure, so callers must check for
            // null.
            Notificacoes.LimpaErros();

            if (!PodeAcessar())
                return null;

            //parametros internos
            string identificador = "GetList";

            try
            {
                return PersistenciaGetList();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
                return null;
            }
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

            // A blank program name gives a default Permissao without any lookup; the property is
            // set here as well as returned, and the constructor assigns the same object again.
            if (Util.StringVaziaNulaEmBranco(programa))
            {
                Notificacoes.AdicionaErro("O parametro programa deve ser informado.", identificador);
                Permissoes = new Permissao();
                return Permissoes;
            }

            try
            {
                // Set before the lookup, so the program name is kept even if GetPermissao throws.
                ProgramaExecucao = programa;
                Permissao permissao = new Permissao();
                // The object returned is the one handed to MenuItemDAL.GetPermissao, so whatever
                // that call sets on it is what every permission check reads; on an exception a
                // fresh default Permissao is returned instead.
                MenuItemDAL.GetPermissao(programa, permissao);
                return permissao;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
                return new Permissao();
            }
        }

        /// <summary>
        /// acesso ao serviço
        /// </summary>
        /// <returns>true ou false</returns>
        public bool SemPermissao()
        {
            // Inverted sense: true means denied. Each check below records its message as an error
            // with no identifier and returns the verdict, leaving the early return to the caller.
            if (Permissoes.SemPermissao())
            {
                Notificacoes.AdicionaErro("Usuário sem permissão para acessar o serviço.");
                return true;
            }

            return false;
        }

        /// <summary>
        /// realiza validações para permissao de inclusão
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeIncluir()
        {
            if (!Permissoes.PodeIncluir())
            {
                Notificacoes.AdicionaErro("Usuário sem permissão para INCLUIR no serviço.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// realiza validações para permissao de alteração
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeAlterar()
        {
            if (!Permissoes.PodeAlterar())
            {
                Notificacoes.AdicionaErro("Usuário sem permissão para ALTERAR no serviço.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// realiza validações para permissao de exclusão
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeExcluir()
        {
            if (!Permissoes.PodeExcluir())
            {
                Notificacoes.AdicionaErro("Usuário sem permissão para EXCLUIR no serviço.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// acesso ao serviço
        /// </summary>
        /// <returns>true ou false</returns>
        public bool PodeAcessar()
        {
            // Ler and GetList use this check, while Existe uses SemPermissao instead.
            if (!Permissoes.PodeAcessar())
            {
                Notificacoes.AdicionaErro("Usuário sem permissão para ACESSAR o serviço");
                return false;
            }

            return true;
        }
        #endregion
    }
}
