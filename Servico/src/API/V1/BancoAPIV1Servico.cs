/*
 * Reads a bank record for the API by handing the request to an injected bank service. Before that,
 * the constructor points the service at the connection configuration the base class built from the
 * request's claims. Errors and exceptions are recorded on this service's Notificacoes and reported
 * to the caller as a null result.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo.Cadastro;
using Servico.Base;
using Servico.Cadastro;
using System;

namespace Servico.API.V1
{
    public class BancoAPIV1Servico : Base.ServicoBradatroAPIBase<Banco, Banco>, IBancoAPIV1Servico
    {
        private readonly IBancoServico servico;

        public BancoAPIV1Servico(IBancoServico bancoServico, IHttpContextAccessor httpContextAccessor, Microsoft.Extensions.Configuration.IConfiguration configuration, Cadastro.ILoggServico loggServico)
            : base("FmPedidos", httpContextAccessor, configuration, loggServico, true, false, false)
        {
            this.servico = bancoServico;
            // Must run after the base constructor; BancoConexaoConfiguracao is still null here if
            // no connection string could be built from the claims.
            this.servico.DefineBancoConexaoConfiguracao(this.BancoConexaoConfiguracao);
        }

        /// <summary>
        /// ler banco.
        /// </summary>
        /// <param name="id">número do banco</param>
        public Banco Ler(string id)
        {
            //parametros internos
            string identificador = "Ler";

            try
            {
                //carrega model
                Banco modelo = servico.Ler(id);

                //erros servico
                if (modelo == null || ((IServicoCRUDBase<Banco>)servico).TemErros())
                {
                    // The inner service's error text is copied into this message, so callers need
                    // only read this service's Notificacoes.
                    Notificacoes.AdicionaErro("Erro ao consultar banco. " + servico.Notificacoes.ExibeErros + ".", identificador);
                    return null;
                }

                return modelo;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, identificador);
                return null;
            }
        }
    }
}
