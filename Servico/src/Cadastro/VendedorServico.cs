/*
 * Service for vendor records over VendedorDAL, with the base's PodeAcessar gating the list and
 * lookup calls. LerPorEmail resolves a vendor from an exact email match and is the first step of
 * UsuarioServico.LoginEmailVendedor. ListarAPartirLogg returns vendors after a given position and
 * reports the new position through an out parameter. Failures are recorded in Notificacoes and
 * returned as null or false.
 */
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Modelo._Util.Enums;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using static Modelo._Util.Util;

namespace Servico.Cadastro
{
    public class VendedorServico : Base.ServicoCRUDBase<Vendedor>, IVendedorServico
    { 
        public VendedorServico(string tela = "FmVendedores")
            : base(tela, new Persistencia.Base.PersistenciaBase<Vendedor>(), true, false, false)
        {
        }
        #region Implementação DAL
        internal override Vendedor PersistenciaLer(object idCodigoEntidade)
        {
            // Same read pattern as the other services: blank text from Ler means success, and the
            // passed-in instance is returned. Exceptions are not caught here.
            Vendedor entidade = new Vendedor(idCodigoEntidade.ToString());
            var leitura = VendedorDAL.Ler(entidade);
            if (!StringVaziaNulaEmBranco(leitura))
            {
                Notificacoes.AdicionaErro(leitura ?? "", "PersistenciaLer");
                return null;
            }
            return entidade;
        }



        public override bool Valida(Vendedor entidade)
        {
            string nomeAcao = "Valida";
            try
            {
                // Only an exactly empty string passes; a null result throws on Equals and ends in
                // the catch.
                var validacao = VendedorDAL.Consistir(entidade);
                if (!validacao.Equals(""))
                {
                    Notificacoes.AdicionaErro(validacao);
                    return false;
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return false;
            }
        }
        internal override string RetornaCodigoIDEntidade(Vendedor entidade)
        {
            return entidade.Codigo;
        }
        internal override string RetornaNomeDescricaoEntidade(Vendedor entidade)
        {
            return entidade.Nome;
        }

        public List<Vendedor> Listar(ParametrosPesquisaVendedor parametros = null)
        {
            string nomeAcao = "Listar";

            try
            {
                if (!PodeAcessar()) return null;
                return VendedorDAL.Listar(parametros);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }

        public Vendedor LerPorEmail(string codigoEmail)
        {
            string nomeAcao = "LerPorEmail";

            try
            {
                // The blank check runs before PodeAcessar, so an empty email is reported even for
                // a caller without access.
                if (StringVaziaNulaEmBranco(codigoEmail))
                {
                    Notificacoes.AdicionaErro("Parametro CodigoEmail deve ser informado.", nomeAcao);
                    return null;
                }
                if (!PodeAcessar()) return null;
                List<Vendedor> retorno = VendedorDAL.Listar(ParametrosPesquisaVendedor.FiltrarPorEmail(codigoEmail, EnumSQLClausulaOperador.Equals));
                // A null list returns null without a notification, which LoginEmailVendedor then
                // reports as not located. An empty list makes retorno[0] throw and is recorded
                // through the catch, and with several matches the first wins.
                if(retorno is null) return null;
                return retorno[0];
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }

        public List<Vendedor> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaVendedor parametros = null)
        {
            string nomeAcao = "ListarAPartirLogg";
            // Starting the out value at the input means a denied access or an exception leaves the
            // caller's position unchanged.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar()) return null;
                // Delegates to ListarPdvAPartir, which sets the new position through the out
                // parameter on success.
                return VendedorDAL.ListarPdvAPartir(ultimoNumeroProcessado, out ultimoNumeroAtualizar);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }


        #endregion



    }
}
