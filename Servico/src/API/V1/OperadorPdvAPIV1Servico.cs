/*
 * Serves user records as point-of-sale operators, either as a full listing paired with the current
 * log position or as the changes logged after a position the caller already holds. Each listing
 * checks access through the base class, queries the injected user service, turns any error that
 * service recorded into a notification on this instance and a null result, and only then converts
 * the users. Because the list conversion filters on the converted model, the returned list can be
 * shorter than the one the service gave.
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

namespace Servico.API.V1
{
    public class OperadorPdvAPIV1Servico : ServicoBradatroAPIBase<OperadorPdvAPI, Usuario>, IOperadorPdvAPIV1Servico
    {
        private readonly IUsuarioServico servico;
        private readonly ParametrosPesquisaUsuario parametrosOperador;
        private readonly bool inativaSemPreco;

        public OperadorPdvAPIV1Servico(IUsuarioServico servico,
                                    IHttpContextAccessor httpContextAccessor,
                                    IConfiguration configuration,
                                    ILoggServico loggServico)
            : base("FmOperadors"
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
        /// Full listing. The log position is read before the users, so changes made during the read
        /// come back in the next incremental call.
        /// </summary>
        public List<OperadorPdvAPI> Listar(out long ultimoNumeroAtualizar)
        {
            string acao = nameof(Listar);

            // Stays at zero when access is denied or an exception is thrown before the log
            // position is read.
            ultimoNumeroAtualizar = 0;

            try
            {
                // A denied access returns null before the log or the user service is touched.
                if (!PodeAcessar())
                    return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                var listaOperadors = servico.Listar(parametrosOperador);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteOperador(listaOperadors);
            }
            catch (Exception ex)
            {
                // Exceptions from the log read, the query or the conversion all end here as an
                // error under this action and a null list; if the log was already read, the out
                // value is that position, not 0.
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        /// <summary>
        /// Incremental listing. The position comes from the underlying service and stays at
        /// ultimoNumeroProcessado on denial or error.
        /// </summary>
        public List<OperadorPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string acao = nameof(ListarAPartirLogg);

            // Covers the paths that return before the service answers; a service call that
            // completes writes its own position over this value.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                // The out argument is the caller's variable itself, so the service's new position
                // lands in it directly.
                var listaOperadors = servico.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, parametrosOperador);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteOperador(listaOperadors);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        public OperadorPdvAPI ConverteOperador(Usuario operadorConverter)
        {
            // Null in gives null out without calling OperadorPdvAPI.Converter.
            if (operadorConverter == null)
                return null;

            return OperadorPdvAPI.Converter(operadorConverter);
        }

        /// <summary>
        /// A null input gives an empty list.
        /// </summary>
        public List<OperadorPdvAPI> ConverteOperador(List<Usuario> listaOperadorsConverter)
        {
            if (listaOperadorsConverter == null)
                return new List<OperadorPdvAPI>();

            var listaConvertida = new List<OperadorPdvAPI>();
            // Kept operators stay in input order; for example, three users whose converted Tipo
            // values are "A", "I" and "A" yield two items, the first and the third.
            for (int i = 0; i < listaOperadorsConverter.Count; i++)
            {
                var operador = ConverteOperador(listaOperadorsConverter[i]);
                // Operators whose converted Tipo is "I" are left out. The check reads the
                // converted model, so every entry must be non-null.
                if (operador.Tipo != "I")
                    listaConvertida.Add(operador);
            }
            return listaConvertida;
        }
    }
}
