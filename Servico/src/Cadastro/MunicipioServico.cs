/*
 * Provides the Municipio reading and validation steps used by ServicoCRUDBase, and a lookup that
 * returns a municipality's code from its name and UF. Work is delegated to the static
 * MunicipioDAL, whose methods report problems as a message string. A non-empty message is recorded
 * in Notificacoes and turns the result into null or false. Exceptions inside the try blocks are
 * caught and recorded the same way.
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
    public class MunicipioServico : ServicoCRUDBase<Municipio>
    {
        #region Construtores
        /// <summary>
        /// The default screen name is FmClifor, and a MunicipioDAL instance is handed to the base
        /// class.
        /// </summary>
        public MunicipioServico(string tela = "FmClifor") : base(tela, new MunicipioDAL(), true) { }
        #endregion Construtores

        #region Métodos abstratos da classe base

        internal override string PersistenciaAlterar(Municipio entidade)
        {
            throw new NotImplementedException("METODO NAO IMPLEMENTADO - " + MethodBase.GetCurrentMethod().Name + ".");
        }
        internal override string PersistenciaExcluir(Municipio entidade)
        {
            throw new NotImplementedException("METODO NAO IMPLEMENTADO - " + MethodBase.GetCurrentMethod().Name + ".");
        }
        internal override bool PersistenciaExiste(Municipio entidade)
        {
            throw new NotImplementedException("METODO NAO IMPLEMENTADO - " + MethodBase.GetCurrentMethod().Name + ".");
        }
        internal override string PersistenciaIncluir(Municipio entidade)
        {
            throw new NotImplementedException("METODO NAO IMPLEMENTADO - " + MethodBase.GetCurrentMethod().Name + ".");
        }
        internal override List<CodigoNomeModelo> PersistenciaGetList()
        {
            throw new NotImplementedException("METODO NAO IMPLEMENTADO - " + MethodBase.GetCurrentMethod().Name + ".");
        }
        internal override Municipio PersistenciaLer(object idCodigoEntidade)
        {
            string metodo = "PersistenciaLer";
            try
            {
                // A null key gives a Municipio with a null code instead of throwing on ToString,
                // and MunicipioDAL.Ler decides what to make of it.
                Municipio municipio = new Municipio(idCodigoEntidade == null ? null : idCodigoEntidade.ToString());
                string msg = MunicipioDAL.Ler(municipio);
                // Only an exactly empty message counts as success. A null message throws on Equals
                // and is recorded by the catch.
                if (!msg.Equals(""))
                {
                    Notificacoes.AdicionaErro(msg, metodo);
                    return null;
                }
                return municipio;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public override bool Valida(Municipio entidade)
        {
            string metodo = "Valida";
            try
            {
                string msg = MunicipioDAL.Consistir(entidade);
                if (!msg.Equals(""))
                {
                    Notificacoes.AdicionaErro(msg, metodo);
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
        internal override string RetornaCodigoIDEntidade(Municipio entidade)
        {
            // Null code and name come back as empty strings, so these overrides never return null.
            return entidade.Codigo == null ? "" : entidade.Codigo;
        }
        internal override string RetornaNomeDescricaoEntidade(Municipio entidade)
        {
            return entidade.Nome == null ? "" : entidade.Nome;
        }

        #endregion Métodos abstratos da classe base

        public string ConsultarCodigo(string nomeMunicipio, string uf)
        {
            string metodo = "ConsultarCodigo";

            // The access check and the parameter check sit outside the try and return null before
            // any DAL call. A denied user gets null even with valid parameters.
            if (!PodeAcessar()) return null;

            // Both name and UF are required. A name paired with a blank UF fails here, and the
            // message quotes both values as received.
            if (Util.StringVaziaNulaEmBranco(nomeMunicipio) || Util.StringVaziaNulaEmBranco(uf))
            {
                Notificacoes.AdicionaErro($"Os parâmetros {nameof(nomeMunicipio)} e/ou  {nameof(uf)} não podem sem em branco ou nulo. '{nomeMunicipio}' / '{uf}'.", metodo);
                return null;
            }
            try
            {
                // The lookup entity is built from the name and UF, and its Codigo is read after
                // the call. The result is therefore whatever code MunicipioDAL.ConsultarCodigo
                // left on the entity when its message was blank.
                Municipio municipio = new Municipio(nomeMunicipio, uf);
                string msg = MunicipioDAL.ConsultarCodigo(municipio);
                if (!Util.StringVaziaNulaEmBranco(msg))
                {
                    Notificacoes.AdicionaErro(msg, metodo);
                    return null;
                }
                return municipio.Codigo;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                // On an exception, null is returned, as on the other failure paths.
                return null;
            }
        }
    }
}
