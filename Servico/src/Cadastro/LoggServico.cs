/*
 * Exposes the Logg change records through the CRUD service base and selects entries tied to given
 * screen names, relative to a last processed number. The grouped listing methods each fix a list
 * of screen names and hand it to ListarPorTela, which passes the names and the number to
 * LoggDAL.ListarPorTela to fill a list. Any filtering by that number happens in the DAL, since
 * this class passes it through unchanged. Failures are recorded in Notificacoes where caught, and
 * the result becomes null, false or 0.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia.Base;
using Persistencia.Cadastro;
using Servico.Base;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Servico.Cadastro
{
    public class LoggServico : ServicoCRUDBase<Logg>, ILoggServico
    {

        #region Construtores
        /// <summary>
        /// Unlike the services that pass a PersistenciaBase, this one hands the base class a
        /// LoggDAL instance.
        /// </summary>
        public LoggServico(string tela = "FmLog") :
            base(tela, new LoggDAL(), true) { }
        #endregion Construtores

        #region Métodos abstratos da classe base

        public override bool Valida(Logg entidade)
        {
            // The name is taken by reflection, so the catch reports the error under Valida.
            string metodo = MethodBase.GetCurrentMethod().Name;
            try
            {
                string msg = LoggDAL.Consistir(entidade);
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
        internal override string RetornaCodigoIDEntidade(Logg entidade)
        {
            // The numeric Numero serves as the identifier text, so 1234 becomes "1234". The
            // description comes from the entity's own ToString.
            return entidade.Numero.ToString();
        }

        internal override string RetornaNomeDescricaoEntidade(Logg entidade)
        {
            return entidade.ToString();
        }

        #endregion Métodos abstratos da classe base

        #region Correios

        public List<Logg> ListarProdutos(long ultimoNumeroProcessado)
        {
            string metodo = MethodBase.GetCurrentMethod().Name;


            // These are the screen and table names whose log entries count as product changes.
            // Matching them against stored entries is left to LoggDAL.ListarPorTela.
            List<string> listaTelas = new List<string>
            {
                "Produto",
                "FmProdutos",
                "ProdutoComposicao",
                "ProdutoCategoria",
                "ProdutoMarca",
                "GaleriaProduto"
            };


            try
            {
                List<Logg> lista = ListarPorTela(listaTelas, ultimoNumeroProcessado);
                // A list is returned only when the query succeeded and Notificacoes reports no
                // error. Otherwise the result is null.
                if (Notificacoes.TemErros())
                    return null;
                return lista;

            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<Logg> ListarCliFor(long ultimoNumeroProcessado)
        {
            string metodo = MethodBase.GetCurrentMethod().Name;


            // Names for the Clifor screens and tables.
            List<string> listaTelas = new List<string>
            {
                "FmClifor",
                "Clifor",
                "CliforTipo"
            };


            try
            {
                List<Logg> lista = ListarPorTela(listaTelas, ultimoNumeroProcessado);
                if (Notificacoes.TemErros())
                    return null;
                return lista;

            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<Logg> ListarTabelaPrecos(long ultimoNumeroProcessado)
        {

            string metodo = MethodBase.GetCurrentMethod().Name;

            List<string> listaTelas = new List<string>
            {
                "TabelaPreco"
            };

            try
            {
                List<Logg> lista = ListarPorTela(listaTelas, ultimoNumeroProcessado);
                if (Notificacoes.TemErros())
                    return null;

                return lista;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<Logg> ListarEstoque(long ultimoNumeroProcessado)
        {

            string metodo = MethodBase.GetCurrentMethod().Name;

            // Besides the two product names also used by ListarProdutos, this list holds lowercase
            // screen names. Whether case matters in the match is decided by LoggDAL.
            List<string> listaTelas = new List<string>
            {
                "Produto",
                "FmProdutos",
                "fmpedidossc",
                "fmpedidosef",
                "fmmvsc",
                "fmmvec",
                "fmimportadanfe",
                "fmmvcancelamento",
                "fmmvef",
                "fmmvsf",
                "fmmvsi",
                "fmmvei",
                "fmbalancoexpressogrades",
                "fmbalancoexpresso"
            };


            try
            {
                List<Logg> lista = ListarPorTela(listaTelas, ultimoNumeroProcessado);
                if (Notificacoes.TemErros())
                    return null;

                return lista;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        #endregion Correios

        public List<Logg> ListarPorTela(List<string> listaTelas, long ultimoNumeroProcessado)
        {
            string metodo = "ListarPorTela";
            try
            {
                List<Logg> list = new List<Logg>();
                // LoggDAL receives the list to fill and returns a message. A non-blank message
                // gives null, and this path records nothing in Notificacoes.
                string msg = LoggDAL.ListarPorTela(listaTelas, ultimoNumeroProcessado, list);
                if (!Util.StringVaziaNulaEmBranco(msg))
                {
                    return null;
                }
                return list;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }
        public long LerUltimoNumeroLogg()
        {
            string metodo = "LerUltimoNumeroLogg";
            try
            {
                return LoggDAL.LerUltimoNumeroLogg();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                // Zero is returned after a recorded exception, so a zero result can only be told
                // apart from a real value by checking Notificacoes.
                return 0;
            }
        }



    }
}
