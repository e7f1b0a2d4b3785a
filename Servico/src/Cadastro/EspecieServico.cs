/*
 * Connects the Especie entity to the generic CRUD service: ServicoCRUDBase calls the overrides
 * here to validate, identify and read a record, while Listar and LerPorCodigo give screens
 * filtered access. Data goes through the static EspecieDAL, whose Consistir and Ler methods report
 * problems as a message string that counts as success when empty. Caught errors become entries in
 * Notificacoes and a false or null result instead of propagating to the caller.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Modelo._Util;
using Persistencia.Base;
using Persistencia.Cadastro;
using Servico.Base;
using System;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public class EspecieServico : ServicoCRUDBase<Especie>,
        IEspecieServico
    {
        #region Construtores

        /// <summary>
        /// Abstração da regrarnegocios para operações em tela CRUD
        /// </summary>
        /// <param name="tela">Nome da tela onde serão exibidos mensagens de eventos em arquivo de logg via Util.Gravalogg</param>
        public EspecieServico(string tela = "FmEspecies")
            : base(tela, new PersistenciaBase<Especie>(), true, false, false)
        {
        }
        #endregion Construtores

        #region Métodos abstratos da classe base

        /// <summary>
        /// Returns true only when EspecieDAL.Consistir returns exactly an empty string, and any
        /// other message is recorded and gives false. A null message would make Equals throw, which
        /// the catch records, so the result is also false.
        /// </summary>
        public override bool Valida(Especie entidade)
        {
            string metodo = "Valida";
            try
            {
                // Consiste Campos Obrigatórios
                string msg = EspecieDAL.Consistir(entidade);
                if (!msg.Equals(""))
                {
                    Notificacoes.AdicionaErro(msg);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return false;
            }
        }

        internal override string RetornaCodigoIDEntidade(Especie entidade)
        {
            return entidade.Codigo;
        }

        internal override string RetornaNomeDescricaoEntidade(Especie entidade)
        {
            return entidade.Nome;
        }

        /// <summary>
        /// Builds an Especie that holds only the code and lets EspecieDAL.Ler fill it. If the
        /// returned message is not blank, the message is recorded and null replaces the entity.
        /// </summary>
        internal override Especie PersistenciaLer(object idCodigoEntidade)
        {
            var especie = new Especie { Codigo = idCodigoEntidade.ToString() };
            string msg = EspecieDAL.Ler(especie);
            if (!Util.StringVaziaNulaEmBranco(msg))
            {
                Notificacoes.AdicionaErro(msg, "PersistenciaLer");
                return null;
            }
            return especie;
        }


        #endregion Métodos abstratos da classe base

        /// <summary>
        /// A null parametros is passed to EspecieDAL.Listar unchanged. Null is returned both when
        /// PodeAcessar denies access and when an exception is caught.
        /// </summary>
        public List<Especie> Listar(ParametrosPesquisaEspecie? parametros = null)
        {
            string metodo = "Listar";
            try
            {
                if (!PodeAcessar()) return null;

                List<Especie> lista;
                lista = EspecieDAL.Listar(parametros);
                return lista;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public Especie LerPorCodigo(string codigo)
        {
            string metodo = "LerPorCodigo";
            try
            {
                // A blank code is rejected before the access check, so it is reported even for a
                // user who would be denied access.
                if (codigo.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro("Parametro Codigo deve ser informado.", metodo);
                    return null;
                }

                if (!PodeAcessar()) return null;

                var client = EspecieDAL.Listar(ParametrosPesquisaEspecie.FiltrarPorCodigo(codigo));

                if (client == null)
                    return null;

                // Only the first match is returned. An empty list makes the indexer throw, and the
                // catch turns that into a recorded error and a null result.
                return client[0];
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<Especie> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaEspecie parametrosEspecie)
        {
            throw new NotImplementedException();
        }
    }
}
