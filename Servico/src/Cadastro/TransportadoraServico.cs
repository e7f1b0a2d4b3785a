/*
 * Service operations for carrier records, built on ServicoCRUDBase2. Most reads and writes go to
 * TransportadoraDAL, while the CNPJ-only lookup and the code existence check go to CliforDAL.
 * Thrown exceptions are recorded in Notificacoes and turned into null, false or a message string,
 * so callers learn of failures by checking Notificacoes rather than by catching. The read and
 * validate steps also treat a non-empty DAL message as a failure. The internal overrides implement
 * members the base class declares for its generic CRUD flow.
 */
using Modelo._Util;
using System;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public class TransportadoraServico : Base.ServicoCRUDBase2<Modelo.Cadastro.Transportadora>, ITransportadoraServico
    {
        /// <summary>
        /// Passes the screen name and fixed flags to the base, with null in place of a persistence
        /// object; every data call in this class goes through DAL type members instead.
        /// </summary>
        public TransportadoraServico(string tela = "FmTransportadoras", Modelo.Configuracao.BancoStringConexao bancoConexao = null)
            : base(tela, null, true, false, false)
        {

        }



        #region Implementação DAL
        /// <summary>
        /// Returns the DAL's string result unchanged. On an exception it both records the error and
        /// returns ex.Message, so the caller gets the failure text through the same string channel.
        /// </summary>
        internal override string PersistenciaIncluir(Modelo.Cadastro.Transportadora entidade)
        {
            string nomeAcao = "PersistenciaIncluir";
            try
            {
                return Persistencia.Cadastro.TransportadoraDAL.Incluir(entidade);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return ex.Message;
            }
        }
        internal override Modelo.Cadastro.Transportadora PersistenciaLer(object idCodigoEntidade)
        {
            string nomeAcao = "PersistenciaLer";
            try
            {
                // Only Codigo is set before the read, and the same instance is returned
                // afterwards, so its other fields are whatever Ler assigned to it. A null id
                // throws at ToString and ends in the catch with null.
                Modelo.Cadastro.Transportadora entidade = new Modelo.Cadastro.Transportadora();
                entidade.Codigo = idCodigoEntidade.ToString();
                var leitura = Persistencia.Cadastro.TransportadoraDAL.Ler(entidade);
                // Ler signals failure by returning text; null, empty or blank means success.
                if (!Util.StringVaziaNulaEmBranco(leitura))
                {
                    Notificacoes.AdicionaErro(leitura);
                    return null;
                }
                return entidade;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }
        public override bool Valida(Modelo.Cadastro.Transportadora entidade)
        {
            string nomeAcao = "Valida";
            try
            {
                // Only an exactly empty string counts as valid, so a whitespace-only message
                // fails. A null result throws on Equals and is reported through the catch.
                var validacao = Persistencia.Cadastro.TransportadoraDAL.Consistir(entidade);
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
        internal override string RetornaCodigoIDEntidade(Modelo.Cadastro.Transportadora entidade)
        {
            return entidade.Codigo;
        }
        internal override string RetornaNomeDescricaoEntidade(Modelo.Cadastro.Transportadora entidade)
        {
            return entidade.Nome;
        }
        /// <summary>
        /// There is no try here, so exceptions from ToString or the DAL reach the caller.
        /// </summary>
        internal override bool PersistenciaExiste(object idCodigo)
        {
            return Persistencia.Cadastro.TransportadoraDAL.Existe(idCodigo.ToString());
        }
        public List<Modelo.Cadastro.Transportadora> Listar()
        {
            string nomeAcao = "Listar";
            try
            {
                // A failure yields null after the error is recorded, so callers must check for
                // null before iterating.
                List<Modelo.Cadastro.Transportadora> transportadoras = Persistencia.Cadastro.TransportadoraDAL.Listar();
                return transportadoras;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, nomeAcao);
                return null;
            }
        }
        public List<Modelo.Cadastro.TransportadorResumido> ListarResumido()
        {
            string nomeAcao = "ListarResumido";
            try
            {
                // Same pattern as Listar, but returns the summary type from ListarResumido.
                List<Modelo.Cadastro.TransportadorResumido> transportadoras = Persistencia.Cadastro.TransportadoraDAL.ListarResumido();
                return transportadoras;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, nomeAcao);
                return null;
            }
        }

        public bool Existe(string cnpjTransportadora, string placa)
        {
            string nomeAcao = "Existe";
            // Both values go through the blank check before any query runs. A rejected call
            // records an error and returns false, the same result as a carrier that does not
            // exist.
            if (Util.StringVaziaNulaEmBranco(cnpjTransportadora, placa))
            {
                AdicionaErro("Parametros cnpj/placa não podem ser em branco ou nulo.", nomeAcao);
                return false;
            }
            try
            {
                string codTransportadora = Persistencia.Cadastro.TransportadoraDAL.LerCodigoPorCNPJEPlaca(cnpjTransportadora, placa);
                // The carrier exists when the DAL returns any non-blank code for the CNPJ and
                // plate pair.
                return !Util.StringVaziaNulaEmBranco(codTransportadora);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return false;
            }
        }
        public string LerCodigoPorCNPJEPLaca(string cnpjTransportadora, string placa)
        {
            string nomeAcao = "LerCodigoPorCNPJEPLaca";
            if (Util.StringVaziaNulaEmBranco(cnpjTransportadora, placa))
            {
                AdicionaErro("Parametros cnpj/placa não podem ser em branco ou nulo.", nomeAcao);
                return null;
            }
            try
            {
                // Unlike LerCodigoTransportadoraPorCNPJ, a blank or null code from the DAL is
                // returned as is with no notification, so the caller must detect not-found itself.
                string codTransportadora = Persistencia.Cadastro.TransportadoraDAL.LerCodigoPorCNPJEPlaca(cnpjTransportadora, placa);
                return codTransportadora;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }
        public string LerCodigoTransportadoraPorCNPJ(string cnpjTransportadora)
        {
            string nomeAcao = "LerCodigoTransportadoraPorCNPJ";
            if (Util.StringVaziaNulaEmBranco(cnpjTransportadora))
            {
                AdicionaErro("Parametro cnpj não pode ser em branco ou nulo.", nomeAcao);
                return null;
            }
            try
            {
                // The lookup by CNPJ alone goes through CliforDAL, and an empty result is reported
                // as not located and converted to null.
                string codTransportadora = Persistencia.Cadastro.CliforDAL.LerCodigoPorCNPJ(cnpjTransportadora);
                if (Util.StringVaziaNulaEmBranco(codTransportadora))
                {
                    Notificacoes.AdicionaErro("Transportadora não localizada com cnpj " + cnpjTransportadora, nomeAcao);
                    return null;
                }
                return codTransportadora;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }
        public bool ExisteTransportadora(string codigoTransportadora)
        {
            string nomeAcao = "ExisteTransportadora";
            // Blank input returns false silently, without adding a notification.
            if(Util.StringVaziaNulaEmBranco(codigoTransportadora)) return false;

            try
            {
                // Existence is checked through CliforDAL rather than TransportadoraDAL.
                return Persistencia.Cadastro.CliforDAL.Existe(codigoTransportadora);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return false;
            }
        }
        #endregion



    }
}
