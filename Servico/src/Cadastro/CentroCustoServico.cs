/*
 * Wraps CCustoDAL for centre-of-cost (CCusto) records so the generic ServicoCRUDBase can include,
 * read, change, check and list them. Include, read, list and validate catch exceptions, record
 * them in Notificacoes and return a fallback value. Alterar and both Existe overloads let
 * exceptions reach the caller. The public Listar returns the base GetList result as code/name
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo.Pesquisa;
using Modelo.Comercial;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia;
using Persistencia.Base;
using Persistencia.Configuracao;
using Persistencia.Comercial;
using Servico.Base;
using Persistencia.Cadastro;
using Modelo.Cadastro;

namespace Servico.Cadastro
{
    public class CentroCustoServico : ServicoCRUDBase<CCusto>, ICentroCustoServico
    {

        /// <summary>
        /// Built on a new PersistenciaBase&lt;CCusto&gt;, with a screen name that defaults to
        /// "CentroCusto".
        /// </summary>
        public CentroCustoServico(string tela = "CentroCusto")
            : base(tela, new PersistenciaBase<CCusto>(), true, false, false)
        {

        }

        #region Sobreescrita_Base


        /// <summary>
        /// Returns the string from CCustoDAL.Incluir. On an exception the message is recorded and
        /// also returned as that string.
        /// </summary>
        internal override string PersistenciaIncluir(CCusto entidade)
        {

            string funcao = "PersistenciaIncluir";

            try
            {
                return CCustoDAL.Incluir(entidade);

            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return e.Message;
            }

        }
        internal override CCusto PersistenciaLer(object idCodigoEntidade)
        {

            string funcao = "PersistenciaLer";

            try
            {
                CCusto modelo = new CCusto();
                modelo.Codigo = idCodigoEntidade.ToString();

                // Ler reports failure through its returned text. Null, empty or whitespace text
                // means success, and then the filled-in modelo is returned.
                string erroRetorno = CCustoDAL.Ler(modelo);

                if (!Util.StringVaziaNulaEmBranco(erroRetorno))
                {
                    Notificacoes.AdicionaErro(erroRetorno, funcao);
                    return null;

                }
                return modelo;

            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        internal override List<CodigoNomeModelo> PersistenciaGetList()
        {

            string funcao = "PersistenciaGetList";

            try
            {
                IList<CCusto> lista = CCustoDAL.GetTable();

                // Each CCusto is cast to CodigoNomeModelo, and an empty table gives an empty list.
                // If GetTable returns null, Select throws, and the catch below records the error
                // and returns null.
                List<CodigoNomeModelo> retorno = lista.Select(x => (CodigoNomeModelo)x).ToList();

                return retorno;

            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }

        }

        /// <summary>
        /// There is no try here, so an exception from the DAL reaches the caller.
        /// </summary>
        internal override string PersistenciaAlterar(CCusto entidade)
        {
            return CCustoDAL.Alterar(entidade);
        }
        internal override bool PersistenciaExiste(CCusto entidade)
        {
            return CCustoDAL.Existe(entidade.Codigo);
        }

        /// <summary>
        /// The identifier is turned into a string with Util.ConverteParaString. The entity overload
        /// above uses the entity's Codigo directly.
        /// </summary>
        internal override bool PersistenciaExiste(object CodigoIDEntidade)
        {
            return CCustoDAL.Existe(Util.ConverteParaString(CodigoIDEntidade));
        }

        internal override string RetornaCodigoIDEntidade(CCusto entidade)
        {
            return entidade.Codigo;
        }

        internal override string RetornaNomeDescricaoEntidade(CCusto entidade)
        {
            return entidade.Nome;
        }

        public override bool Valida(CCusto entidade)
        {

            string funcao = "Valida";
            try
            {
                string invalidos = CCustoDAL.Consistir(entidade);

                // Unlike the plain empty check in the other services, blank or whitespace text
                // from Consistir counts as valid here.
                if (!Util.StringVaziaNulaEmBranco(invalidos))
                {
                    Notificacoes.AdicionaErro(invalidos, funcao);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return false;
            }
        }

        #endregion Sobreescrita_Base

        #region Metodos Publicos

        public List<CodigoNomeModelo> Listar()
        {
            return GetList();
        }



        #endregion Metodos Publicos
    }
}
