/*
 * Serves customer records to the point-of-sale API, either as a full listing or as the changes
 * after a given log position. The constructor fixes the customer search filter once from the
 * logged-in user's role, and both listing methods reuse it with ICliForServico. Results pass
 * through the list converter, which keeps only active customers whose state registration reads as
 * exempt. Service errors and exceptions are copied into Notificacoes under the method name and
 * turn the result into null.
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
using Modelo._Util.Enums;
using Modelo._Util;
using Servico.API.V1.PDV;

namespace Servico.API.V1
{
    public class ClientePdvAPIV1Servico : ServicoBradatroAPIBase<ClientePdvAPI, CliFor>, IClientePdvAPIV1Servico
    {
        private readonly ICliForServico servico;
        private readonly ParametrosPesquisaClifor parametrosCliente;
        private readonly bool inativaSemPreco;

        public ClientePdvAPIV1Servico(ICliForServico servico,
                                        IHttpContextAccessor httpContextAccessor,
                                        IConfiguration configuration,
                                        ILoggServico loggServico)
            : base("FmClientes"
                  , httpContextAccessor
                  , configuration
                  , loggServico
                  , true
                  , false
                  , false)
        {
            this.servico = servico;

            // Administrators get an unfiltered customer search. Any other user is filtered by
            // their own code as salesperson, using the Equals operator.
            if (EnumRegraAcesso.ADMINISTRADOR.ToString() == UsuarioContexto.Funcao)
                parametrosCliente = new ParametrosPesquisaClifor();
            else
                parametrosCliente = ParametrosPesquisaClifor.FIltrarPorCodigoVendedor(UsuarioContexto.Codigo, EnumSQLClausulaOperador.Equals);
        }

        /// <summary>
        /// Full listing; the out value is zero on refusal or failure, and otherwise the log number
        /// read before the query.
        /// </summary>
        public List<ClientePdvAPI> Listar(out long ultimoNumeroAtualizar)
        {
            string acao = nameof(Listar);

            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar())
                    return null;

                // Reading the position first means the returned number is no later than the data
                // that follows it.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                var listaClientes = servico.Listar(parametrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteCliente(listaClientes);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        public List<ClientePdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string acao = nameof(ListarAPartirLogg);

            // On refused access the caller gets back the position it sent.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                // The same salesperson filter and ConverteCliente filter as the full listing. The
                // new position comes from the service.
                var listaClientes = servico.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, parametrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteCliente(listaClientes);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        /// <summary>
        /// Maps one customer; a null entity gives null.
        /// </summary>
        public ClientePdvAPI ConverteCliente(CliFor clienteConverter)
        {
            if (clienteConverter == null)
                return null;

            return ClientePdvAPI.Converter(clienteConverter);
        }

        /// <summary>
        /// Filters while converting: a row is kept only when Status is exactly "A" and
        /// InscricaoEstadual, upper-cased and trimmed, equals "ISENTO". For example " isento "
        /// becomes "ISENTO" and is kept, while a row with Status "I" or with a numbered
        /// registration is dropped. A null input list gives an empty list.
        /// </summary>
        public List<ClientePdvAPI> ConverteCliente(List<CliFor> listaClientesConverter)
        {
            if (listaClientesConverter == null)
                return new List<ClientePdvAPI>();

            var listaConvertida = new List<ClientePdvAPI>();
            for (int i = 0; i < listaClientesConverter.Count; i++)
            {
                if (listaClientesConverter[i].Status == "A" && listaClientesConverter[i].InscricaoEstadual.ToUpper().Trim() == "ISENTO")
                {
                    var cliente = ConverteCliente(listaClientesConverter[i]);
                    listaConvertida.Add(cliente);
                }
            }
            return listaConvertida;
        }
    }
}
