/*
 * Serves bank records to the point-of-sale API in two modes: a full listing that also reports the
 * current log position, and an incremental listing of what changed after a position the caller
 * already processed. Both modes check access through the base class, query IBancoServico, copy any
 * service errors into this object's Notificacoes under the method name, and map each Banco entity
 * to BancoPdvAPI. The position returned by one call is what the caller passes back to
 * ListarAPartirLogg on the next sync.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.Bradatro.CalteTorAPI.Enums;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Servico.Base;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using Modelo.API.V1;
using Servico.API.V1.PDV;

namespace Servico.API.V1
{
    public class BancoPdvAPIV1Servico : ServicoBradatroAPIBase<BancoPdvAPI, Banco>, IBancoPdvAPIV1Servico
    {
        private readonly IBancoServico servico;
        private readonly ParametrosPesquisaBanco parametrosBanco;
        private readonly bool inativaSemPreco;

        public BancoPdvAPIV1Servico(IBancoServico servico,
                                    IHttpContextAccessor httpContextAccessor,
                                    IConfiguration configuration,
                                    ILoggServico loggServico)
            : base("FmBancos"
                  , httpContextAccessor
                  , configuration
                  , loggServico
                  , true
                  , false
                  , false)
        {
            this.servico = servico;
        }

        /// <summary>
        /// Full listing. Null signals refused access, a service error or an exception; otherwise
        /// the list holds one BancoPdvAPI per bank returned, in service order.
        /// </summary>
        public List<BancoPdvAPI> Listar(out long ultimoNumeroAtualizar)
        {
            string acao = nameof(Listar);

            // Set before the try so the out value is defined, as zero, on every early return.
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar())
                    return null;

                // The position is read before the banks are fetched, so the value handed back is
                // the log number current at the start of this listing.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                var listaBancos = servico.Listar(parametrosBanco);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteBanco(listaBancos);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        public List<BancoPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string acao = nameof(ListarAPartirLogg);

            // Starting from the caller's own position means a refused call hands that position
            // back unchanged.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                // The service both limits the result to changes after ultimoNumeroProcessado and
                // supplies the new position through the out parameter.
                var listaBancos = servico.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, parametrosBanco);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteBanco(listaBancos);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        /// <summary>
        /// Null in, null out; otherwise BancoPdvAPI.Converter does the field mapping.
        /// </summary>
        public BancoPdvAPI ConverteBanco(Banco bancoConverter)
        {
            if (bancoConverter == null)
                return null;

            return BancoPdvAPI.Converter(bancoConverter);
        }

        /// <summary>
        /// A null list from the service yields an empty list, so null from the listing methods only
        /// ever means failure. Null entries inside the list become null elements rather than being
        /// dropped.
        /// </summary>
        public List<BancoPdvAPI> ConverteBanco(List<Banco> listaBancosConverter)
        {
            if (listaBancosConverter == null)
                return new List<BancoPdvAPI>();

            var listaConvertida = new List<BancoPdvAPI>();
            for (int i = 0; i < listaBancosConverter.Count; i++)
            {
                var banco = ConverteBanco(listaBancosConverter[i]);
                listaConvertida.Add(banco);
            }
            return listaConvertida;
        }
    }
}
