/*
 * Reads, validates and lists Banco records and feeds them through the generic CRUD base. Every
 * public query first checks PodeAcessar and returns null when it fails. Errors and exceptions are
 * never rethrown: they are recorded in Notificacoes and the method returns null or false, so
 * callers must check both. BancoDAL does the reading, and the connection string comes from the
 * StringConexao that the base builds from the constructor's optional BancoStringConexao.
 */
using System;
using System.Collections.Generic;
using Modelo;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Modelo._Util;
using Persistencia;
using Persistencia.Base;
using Persistencia.Configuracao;
using Servico.Base;
using Modelo.Configuracao;
using Persistencia.Cadastro;

namespace Servico.Cadastro
{
    public class BancoServico : ServicoCRUDBase2<Banco>, IBancoServico
    {
        /// <summary>
        /// The screen name defaults to "FmBancos", and a null BancoStringConexao is passed on to
        /// the base as given.
        /// </summary>
        public BancoServico(string tela = "FmBancos", BancoStringConexao bancoStringConexao=null)
            : base(tela, bancoStringConexao,true,false,false)
        {

        }

        #region Sobreescrita_Base

        /// <summary>
        /// Only a false result from BancoDAL.Ler counts as a failure. In that case an error naming
        /// the code is recorded and null is returned. Otherwise the same Banco passed to Ler is
        /// returned, holding whatever Ler loaded into it. Exceptions are not caught here.
        /// </summary>
        internal override Banco PersistenciaLer(object idCodigoEntidade)
        {

            Banco modelo = new Banco();
            modelo.Codigo = idCodigoEntidade.ToString();

            string erro = "";

            if (!BancoDAL.Ler(modelo, StringConexao))
                erro = "Não Existe banco para o codigo informado" + modelo.Codigo;

            if (!Util.StringVaziaNulaEmBranco(erro))
            {
                Notificacoes.AdicionaErro(erro ?? "", "PersistenciaLer");
                return null;

            }
            else
                return modelo;
            }
        

        public override bool Valida(Banco entidade)
        {

            string funcao = "Valida";
            try
            {
                string invalidos = BancoDAL.Consistir(entidade);

                // Only an exact empty string means valid, so text made only of spaces from
                // Consistir is still reported as an error.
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

        internal override string RetornaCodigoIDEntidade(Banco entidade)
        {
            return entidade.Codigo;
        }

        internal override string RetornaNomeDescricaoEntidade(Banco entidade)
        {
            return entidade.Nome;
        }
        /// <summary>
        /// The parameters go straight to BancoDAL.Listar, and a null parameter object is passed
        /// through unchanged.
        /// </summary>
        public List<Banco> Listar(ParametrosPesquisaBanco parametros = null)
        {
            string funcao = "Listar";
            try
            {
                if (!PodeAcessar())
                    return null;



                List<Banco> retorno = BancoDAL.Listar(parametros, StringConexao);

                return retorno;

            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        /// <summary>
        /// Null is returned in three cases: a blank code, denied access and no match. Only a blank
        /// code or an exception also records a notification.
        /// </summary>
        public Banco LerPorCodigo(string codigo)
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

                // The filter uses the Equals operator, so only an exact code match is returned. If
                // several rows come back, only the first is used.
                List<Banco> bancos = BancoDAL.Listar(ParametrosPesquisaBanco.FiltrarPorCodigo(codigo, Modelo._Util.Enums.EnumSQLClausulaOperador.Equals), StringConexao);

                if (bancos is null || bancos.Count == 0)
                    return null;

                Banco banco = bancos[0];
                return banco;

            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        public List<Banco> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaBanco parametrosVendedor)
        {
            // Assigned before anything can fail, because an out parameter must be set on every
            // path. If PodeAcessar refuses, the caller gets its own position back unchanged: 40 in
            // gives 40 out.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            string funcao = "ListarAPartirLogg";
            try
            {
                if (!PodeAcessar())
                    return null;

                // The DAL moves the position forward through the out argument.
                return BancoDAL.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, (ParametrosPesquisaUsuario)null, StringConexao);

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
