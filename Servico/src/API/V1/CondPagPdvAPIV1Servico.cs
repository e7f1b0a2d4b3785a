/*
 * Serves payment conditions to the point-of-sale API as a full listing or as an incremental
 * listing from a log position. Both methods ask ICondicaoPagamentoServico.ListarPdv for results
 * already typed as CondPagPdvAPI and return them as they come, so neither ConverteCondPag overload
 * is called on that path. Each method reads the new position from the log service itself. Service
 * errors or exceptions are recorded in Notificacoes and give a null result.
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
    public class CondPagPdvAPIV1Servico : ServicoBradatroAPIBase<CondPagPdvAPI, CondicaoPagamento>, ICondPagPdvAPIV1Servico
    {
        private readonly ICondicaoPagamentoServico servico;
        private readonly ParametrosPesquisaCondicaoPagamento parametrosCondPag;

        public CondPagPdvAPIV1Servico(ICondicaoPagamentoServico servico,
                                        IHttpContextAccessor httpContextAccessor,
                                        IConfiguration configuration,
                                        ILoggServico loggServico)
            : base("FmCondPags"
                  , httpContextAccessor
                  , configuration
                  , loggServico
                  , true
                  , false
                  , false)
        {
            this.servico = servico;
        }

        public List<CondPagPdvAPI> Listar(out long ultimoNumeroAtualizar)
        {
            string acao = nameof(Listar);

            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar())
                    return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                // Zero goes into the same argument that ListarAPartirLogg fills with
                // ultimoNumeroProcessado, so both listings share this one service call.
                var listaCondPags = servico.ListarPdv(0);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return listaCondPags;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        public List<CondPagPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string acao = nameof(ListarAPartirLogg);

            // Kept as the out value when access is refused, so the caller's position comes back
            // unchanged.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                // Here the new position comes from the log service, read before the query, and not
                // from ListarPdv.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                var listaCondPags = servico.ListarPdv(ultimoNumeroProcessado);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return listaCondPags;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        /// <summary>
        /// Single-item mapping through CondPagPdvAPI.Converter; null in, null out.
        /// </summary>
        public CondPagPdvAPI ConverteCondPag(CondicaoPagamento condPagConverter)
        {
            if (condPagConverter == null)
                return null;

            return CondPagPdvAPI.Converter(condPagConverter);
        }

        /// <summary>
        /// A null list gives an empty list; null entries stay as null elements.
        /// </summary>
        public List<CondPagPdvAPI> ConverteCondPag(List<CondicaoPagamento> listaCondPagsConverter)
        {
            if (listaCondPagsConverter == null)
                return new List<CondPagPdvAPI>();

            var listaConvertida = new List<CondPagPdvAPI>();
            for (int i = 0; i < listaCondPagsConverter.Count; i++)
            {
                var condPag = ConverteCondPag(listaCondPagsConverter[i]);
                listaConvertida.Add(condPag);
            }
            return listaConvertida;
        }
    }
}
