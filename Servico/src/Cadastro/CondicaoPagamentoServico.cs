/*
 * Exposes condições de pagamento (payment terms) through the generic CRUD base. All reads go
 * through CPGDAL. Every public method checks PodeAcessar first and returns null when it fails.
 * Caught exceptions are recorded in Notificacoes instead of being thrown, so a null result can
 * mean denied access, no data or an error. ListarAPartirLogg returns the records after a position
 * number and passes back the new position through its out argument. ListarPdv returns PDV-shaped
 * API objects from a given number.
 */
using System;
using System.Collections.Generic;
using Modelo.Pesquisa;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo._Util;
using Persistencia;
using Persistencia.Base;
using Persistencia.Configuracao;
using Persistencia.Comercial;
using Servico.Base;
using Persistencia.Cadastro;

namespace Servico.Cadastro
{
    public class CondicaoPagamentoServico : ServicoCRUDBase<CondicaoPagamento>, ICondicaoPagamentoServico
    {
        public CondicaoPagamentoServico(string tela = "FmCPG")
            : base(tela, new PersistenciaBase<CondicaoPagamento>(), true, false, false)
        {

        }

        #region Sobreescrita_Base

        /// <summary>
        /// CPGDAL.Ler fills modelo and returns error text, and any non-blank text turns into a
        /// notification and a null result. Exceptions from Ler are not caught here.
        /// </summary>
        internal override CondicaoPagamento PersistenciaLer(object idCodigoEntidade)
        {

            CondicaoPagamento modelo = new CondicaoPagamento();
            modelo.Codigo = idCodigoEntidade.ToString();

            string erro = CPGDAL.Ler(modelo);

            if (!Util.StringVaziaNulaEmBranco(erro))
            {
                Notificacoes.AdicionaErro(erro ?? "", "PersistenciaLer");
                return null;

            }
            else
                return modelo;
        }

        public override bool Valida(CondicaoPagamento entidade)
        {

            string funcao = "Valida";
            try
            {
                string invalidos = CPGDAL.Consistir(entidade);

                // Only an exact empty string passes, so whitespace text from Consistir is still
                // treated as an error. A null from Consistir would throw inside the try and be
                // recorded by the catch below.
                if (!invalidos.Equals(""))
                {
                    Notificacoes.AdicionaErro(invalidos);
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

        internal override string RetornaCodigoIDEntidade(CondicaoPagamento entidade)
        {
            return entidade.Codigo;
        }

        internal override string RetornaNomeDescricaoEntidade(CondicaoPagamento entidade)
        {
            return entidade.Nome;
        }
        public List<CondicaoPagamento> Listar(ParametrosPesquisaCondicaoPagamento parametros = null)
        {
            string funcao = "Listar";
            try
            {
                if (!PodeAcessar())
                    return null;



                // Returns the result of CPGDAL.Lista called with no arguments.
                List<CondicaoPagamento> retorno = CPGDAL.Lista();

                return retorno;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        public CondicaoPagamento LerPorCodigo(string codigo)
        {
            string funcao = "LerPorCodigo";

            try
            {
                if (Util.StringVaziaNulaEmBranco(codigo))
                {
                    Notificacoes.AdicionaErro("Parametro Codigo deve ser informado.", funcao);
                    return null;
                }

                if (!PodeAcessar())
                    return null;


                // CPGDAL.Lista takes a list of codes, so the single code is wrapped in a one-item
                // list. Only the first result is returned, and none gives null without a
                // notification.
                List<string> listaCondicoes = new List<string>();
                listaCondicoes.Add(codigo);

                List<CondicaoPagamento> condicoes = CPGDAL.Lista(listaCondicoes);

                if (condicoes is null || condicoes.Count == 0)
                    return null;

                CondicaoPagamento CondicaoPagamento = condicoes[0];
                return CondicaoPagamento;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        public List<CondicaoPagamento> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaCondicaoPagamento parametrosCondicaoPagamento)
        {
            string funcao = "Listar";
            // Set before the access check so the out argument is assigned on every path. When
            // access is refused, the caller's position comes back unchanged.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                // CPGDAL.ListaAPartir moves the position forward through the out argument.
                return CPGDAL.ListaAPartir(ultimoNumeroProcessado, out ultimoNumeroAtualizar);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        /// <summary>
        /// There is no out position here: the caller must keep track of the number it passes in. A
        /// refused access or an exception gives null.
        /// </summary>
        public List<Modelo.API.V1.CondPagPdvAPI> ListarPdv(long ultimoNumeroProcessado)
        {
            string funcao = "Listar";

            try
            {
                if (!PodeAcessar())
                    return null;

                return CPGDAL.ListaPdv(ultimoNumeroProcessado);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }
        #endregion Sobreescrita_Base
    }
}
