/*
 * Serves species records to the point-of-sale API in two modes: a full listing paired with the
 * current log position, and an incremental listing of what changed after a position the caller
 * already holds. Both modes check access through the base class first, ask the injected species
 * service for records, copy any error that service reports into this instance's notifications, and
 * then map each record through ConverteEspecie. Failures do not throw to the caller; they come
 * back as null with the error recorded, so a null result means the notifications should be
 * checked.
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
    public class EspeciePdvAPIV1Servico : ServicoBradatroAPIBase<EspeciePdvAPI, Especie>, IEspeciePdvAPIV1Servico
    {
        private readonly IEspecieServico servico;
        private readonly ParametrosPesquisaEspecie parametrosEspecie;

        public EspeciePdvAPIV1Servico(IEspecieServico servico,
                                    IHttpContextAccessor httpContextAccessor,
                                    IConfiguration configuration,
                                    ILoggServico loggServico)
            : base("FmEspecies"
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
        /// Full listing. The log position is read first, so changes made during the read fall after
        /// it and are resent.
        /// </summary>
        public List<EspeciePdvAPI> Listar(out long ultimoNumeroAtualizar)
        {
            string acao = nameof(Listar);

            // Zero is the position reported when access is denied or a failure happens before the
            // log is read.
            ultimoNumeroAtualizar = 0;

            try
            {
                // A denied access returns null before the log or the service is touched, so the
                // position stays 0.
                if (!PodeAcessar())
                    return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                var listaEspecies = servico.Listar(parametrosEspecie);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteEspecie(listaEspecies);
            }
            catch (Exception ex)
            {
                // Any exception, from the log read, the service or the conversion, is recorded
                // under this action and reported as null; if the failure came after the log read,
                // the position already holds that log value rather than 0.
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        /// <summary>
        /// Incremental listing. The new position comes from the underlying service. On denial or
        /// error the caller's own position is returned.
        /// </summary>
        public List<EspeciePdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string acao = nameof(ListarAPartirLogg);

            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                // The out argument is the caller's own variable, so the service writes the new
                // position straight into it and replaces the value set above.
                var listaEspecies = servico.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, parametrosEspecie);

                // Service errors are copied under this action's name, and null signals the
                // failure.
                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteEspecie(listaEspecies);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        public EspeciePdvAPI ConverteEspecie(Especie especieConverter)
        {
            // A null record maps to null without calling EspeciePdvAPI.Converter, which is how the
            // list overload keeps null entries in place.
            if (especieConverter == null)
                return null;

            return EspeciePdvAPI.Converter(especieConverter);
        }

        /// <summary>
        /// A null input gives an empty list. Null entries stay as null items, so the counts match.
        /// </summary>
        public List<EspeciePdvAPI> ConverteEspecie(List<Especie> listaEspeciesConverter)
        {
            if (listaEspeciesConverter == null)
                return new List<EspeciePdvAPI>();

            var listaConvertida = new List<EspeciePdvAPI>();
            // Input order is kept, so item i of the result always comes from item i of the input.
            for (int i = 0; i < listaEspeciesConverter.Count; i++)
            {
                var especie = ConverteEspecie(listaEspeciesConverter[i]);
                listaConvertida.Add(especie);
            }
            return listaConvertida;
        }
    }
}
