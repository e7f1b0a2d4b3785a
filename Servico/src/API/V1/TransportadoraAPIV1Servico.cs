/*
 * Moves carrier entries between the V1 API shape and the registry. Saving an entry first resolves
 * the carrier company it points to: it reuses a company found by code or by CPF/CNPJ, or else
 * registers the supplied company as a new person through the CliFor API service. Only after that
 * does it insert the entry with the resolved code. Listing reads from the carrier service and
 * converts each record to TransportadorAPI, or returns the service's summary rows as they are.
 * Failures go to the error list and are reported as false or null.
 */
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Servico.Base;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servico.API.V1
{
    /// <summary>
    /// Servico para fazer interface com API de Transportadoras no padrao V1
    /// </summary>
    public class TransportadoraAPIV1Servico : ServicoBradatroAPIBase<TransportadorAPI, Transportadora>, ITransportadoraAPIV1Servico
    {
        /// <summary>
        /// servico holds the carrier entries; servicoClifor registers the company as a person when
        /// no existing one matches.
        /// </summary>
        private readonly ITransportadoraServico servico;
        private readonly ICliForAPIV1Servico servicoClifor;

        /// <summary>
        /// Cria uma instancia.
        /// </summary>
        /// <param name="httpContextAccessor">HttpContextAccessor do .net core.</param>
        public TransportadoraAPIV1Servico(ITransportadoraServico servico, ICliForAPIV1Servico servicoClifor, Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor, Microsoft.Extensions.Configuration.IConfiguration configuration, ILoggServico loggServico) : base("FmTransportadoras", httpContextAccessor, configuration, loggServico,true,false,false)
        {
            this.servico = servico;
            this.servicoClifor = servicoClifor;
        }

        /// <summary>
        /// Grava uma lista de transportares. Novos codigos serao gerados e devolvidos no proprio objeto dos doados na chamada.
        /// </summary>
        /// <param name="listaGravar"></param>
        /// <returns></returns>
        public bool GravaListaTransportares(List<TransportadorAPI> listaGravar)
        {
            string metodo = "GravaListaTransportares";
            if (listaGravar == null)
            {
                AdicionaErro("Erro ao gravar lista de transportadores. Lista nula ou em branco", metodo);
                return false;
            }
            try
            {
                // Each item is saved on its own and a failure does not stop the loop; the per-item
                // results are ignored, so the outcome is read from the error list afterwards, and
                // one bad item makes the whole call false while the others stay saved.
                foreach (TransportadorAPI transportadorApi in listaGravar)
                {
                    GravaTransportador(transportadorApi);
                }

                return !TemErros();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return false;
            }
        }

        /// <summary>
        /// Grava um transportador
        /// </summary>
        /// <param name="transportadorApi"></param>
        /// <returns></returns>
        public bool GravaTransportador(TransportadorAPI transportadorApi)
        {
            string metodo = "GravaTransportador";
            if (transportadorApi == null)
            {
                AdicionaErro("TransportadorAPI não informado.");
                return false;
            }
            try
            {

                // An entry whose code already exists counts as success and is left unchanged.
                bool bExisteTransportador = servico.Existe(transportadorApi.Codigo);

                if (bExisteTransportador) return true;

                string codigoTransportadoraCadastrada = ConsisteGravaRetornaCodigoTransportadora(transportadorApi);

                if (Util.StringVaziaNulaEmBranco(codigoTransportadoraCadastrada)) return false;

                // The resolved code goes both to the entry and to its nested company before
                // conversion, so the inserted record points at that company.
                transportadorApi.TransportadoraCodigo = transportadorApi.Transportadora.Codigo = codigoTransportadoraCadastrada;
                Transportadora transportadora = TransportadorAPI.Converte(transportadorApi);
                // Whether Incluir worked is judged only by the service's error list.
                servico.Incluir(transportadora);
                if (servico.TemErros())
                {
                    AdicionaErro(servico.ExibeErros(), metodo);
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

        public string ConsisteGravaRetornaCodigoTransportadora(TransportadorAPI transportadorApi)
        {
            string metodo = "ConsisteGravaRetornaCodigoTransportadora";
            try
            {
                // Resolution order is an existing company code, then a company found by CPF/CNPJ,
                // then a new registration. For example, a blank code plus a CNPJ already on file
                // returns the found code and registers nothing. A null Transportadora or blank
                // fields become empty strings, so the lookups run with "" instead of throwing.
                string codigoTransportadora = (transportadorApi.Transportadora == null || Util.StringVaziaNulaEmBranco(transportadorApi.Transportadora.Codigo)) ? "" : transportadorApi.Transportadora.Codigo;
                string cpfcnpjTransportadora = (transportadorApi.Transportadora == null || Util.StringVaziaNulaEmBranco(transportadorApi.Transportadora.CPFCNPJ)) ? "" : transportadorApi.Transportadora.CPFCNPJ;

                bool bExisteTransportador = servico.ExisteTransportadora(codigoTransportadora);
                if (bExisteTransportador)
                {
                    return codigoTransportadora;
                }
                if (!Util.StringVaziaNulaEmBranco(cpfcnpjTransportadora))
                {
                    string codigoTransportadoraEncontrada = servico.LerCodigoTransportadoraPorCNPJ(cpfcnpjTransportadora);
                    if (!Util.StringVaziaNulaEmBranco(codigoTransportadoraEncontrada))
                        return codigoTransportadoraEncontrada;
                }
                // Reached only when neither lookup matched; without company data there is nothing
                // to register.
                if (transportadorApi.Transportadora == null)
                {
                    AdicionaErro("Não existe uma transportadora cadastrada e não foi informado os dados de uma nova transportadora para cadastrar.", metodo);
                    return null;
                }
                // Essencia "F" is set on the new person regardless of what the caller sent.
                transportadorApi.Transportadora.Essencia = "F"; //forÇa transportadora
                servicoClifor.CadastraPessoaAPI(transportadorApi.Transportadora);
                if (servicoClifor.Notificacoes.TemErros())
                {
                    AdicionaErro(servicoClifor.Notificacoes.ExibeErros);
                    return null;
                }
                // The code is read back from the same object after registration, so the result
                // depends on CadastraPessoaAPI filling it in.
                return transportadorApi.Transportadora.Codigo;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<TransportadorAPI> ListarTransportadores()
        {
            string metodo = "ListarTransportadores";
            try
            {
                List<Transportadora> lista = servico.Listar();
                if (servico.TemErros())
                {
                    AdicionaErro(servico.ExibeErros(), metodo);
                    return null;
                }
                // Each registry record is converted with TransportadorAPI.Converte; a service
                // error gives null rather than an empty list.
                List<TransportadorAPI> listaApi = lista.Select(x => TransportadorAPI.Converte(x)).ToList();
                return listaApi;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<TransportadorResumido> ListarTransportadoresResumido()
        {
            string metodo = "ListarTransportadores";
            try
            {
                // The summary rows come back as the service built them, with no conversion.
                List<TransportadorResumido> lista = servico.ListarResumido();
                if (servico.TemErros())
                {
                    AdicionaErro(servico.ExibeErros(), metodo);
                    return null;
                }
                return lista;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }
    }

}
