/*
 * Serves salespeople to the point-of-sale API as a full listing or as the changes after a log
 * position. Both methods check access, query IVendedorServico, and pass the entities through the
 * list converter, which keeps only active salespeople. Service errors and exceptions are copied
 * into Notificacoes under the method name and give a null result. The out parameter carries the
 * log position the caller sends on its next incremental request.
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
    public class VendedorPdvAPIV1Servico : ServicoBradatroAPIBase<VendedorPdvAPI, Vendedor>, IVendedorPdvAPIV1Servico
    {
        private readonly IVendedorServico servico;
        private readonly ParametrosPesquisaVendedor parametrosVendedor;

        public VendedorPdvAPIV1Servico(IVendedorServico servico,
                                    IHttpContextAccessor httpContextAccessor,
                                    IConfiguration configuration,
                                    ILoggServico loggServico)
            : base("FmVendedors"
                  , httpContextAccessor
                  , configuration
                  , loggServico
                  , true
                  , false
                  , false)
        {
            this.servico = servico;
        }

        public List<VendedorPdvAPI> Listar(out long ultimoNumeroAtualizar)
        {
            string acao = nameof(Listar);

            // Zero is set before the try so the out value is defined on refusal or failure.
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar())
                    return null;

                // Read before the query, so the returned position is the log number current at the
                // start of this listing.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                var listaVendedors = servico.Listar(parametrosVendedor);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteVendedor(listaVendedors);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        public List<VendedorPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string acao = nameof(ListarAPartirLogg);

            // On refused access the caller's position comes back unchanged.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                // A new ParametrosPesquisaVendedor is built on each call and handed to the
                // service, which also supplies the new position.
                var parametros = new ParametrosPesquisaVendedor();
                var listaVendedors = servico.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, parametros);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteVendedor(listaVendedors);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        /// <summary>
        /// Null in, null out; otherwise VendedorPdvAPI.Converter maps the fields.
        /// </summary>
        public VendedorPdvAPI ConverteVendedor(Vendedor vendedorConverter)
        {
            if (vendedorConverter == null)
                return null;

            return VendedorPdvAPI.Converter(vendedorConverter);
        }

        /// <summary>
        /// Only entries whose Status is exactly "A" are converted. For example, three salespeople
        /// with Status "A", "I" and "A" produce two VendedorPdvAPI items. A null list gives an
        /// empty list.
        /// </summary>
        public List<VendedorPdvAPI> ConverteVendedor(List<Vendedor> listaVendedorsConverter)
        {
            if (listaVendedorsConverter == null)
                return new List<VendedorPdvAPI>();

            var listaConvertida = new List<VendedorPdvAPI>();
            for (int i = 0; i < listaVendedorsConverter.Count; i++)
            {
                if (listaVendedorsConverter[i].Status == "A")
                {
                    var vendedor = ConverteVendedor(listaVendedorsConverter[i]);
                    listaConvertida.Add(vendedor);
                }
            }
            return listaConvertida;
        }
    }
}
