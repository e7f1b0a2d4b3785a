/*
 * Serves the logged-in user's seller record, company branch record and company configuration to
 * API callers, each paired with a change-log position. Each read checks PodeAcessar, reads the
 * latest log number through ServicoLogg, then calls the injected vendedor, filial or CalteTorAPI
 * service and copies that service's errors into this one's Notificacoes. Failures end in a
 * notification and a null result instead of an exception. LerEmpresaAPartir first asks the log for
 * "Filial" entries and only then reuses LerEmpresa.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo.API.V1;
using Modelo.Cadastro;
using Servico.API.CalteTorAPI;
using Servico.Base;
using Servico.Cadastro;
using System;
using System.Collections.Generic;

namespace Servico.API.V1
{
    public class ConfiguracoesAPIV1Servico : ServicoBradatroAPIBase<object, object>, IConfiguracoesAPIV1Servico
    {
        private IFilialServico servicoFilial;
        private IDBTagAPIServico calteTorAPIservico;
        private IVendedorServico servicoVendedor;


        /// <summary>
        /// The three domain services are kept in fields. The context accessor, configuration and
        /// log service go to ServicoBradatroAPIBase, from which the methods below use
        /// UsuarioContexto, ServicoLogg, Notificacoes and PodeAcessar.
        /// </summary>
        public ConfiguracoesAPIV1Servico(IDBTagAPIServico servicodbTagAPI, IFilialServico filialServico, IVendedorServico vendedorServico, IHttpContextAccessor httpContextAccessor,
    IConfiguration configuration, ILoggServico loggServico) : base("ConfiguracaoUsuarioCalteTor", httpContextAccessor, configuration, loggServico, true, false, false)
        {
            servicoFilial = filialServico;
            servicoVendedor = vendedorServico;
            calteTorAPIservico = servicodbTagAPI;
        }

        public PessoaAPI LerVendedor(out long ultimoNumeroAtualizar)
        {
            string metodo = "LerVendedor";
            // Set before any check so that every early return, including a denied access or an
            // exception, leaves the out value at 0.
            ultimoNumeroAtualizar = 0;
            try
            {
                if (!PodeAcessar())
                    return null;

                // The log number is taken before the seller query. A change logged between the two
                // steps is then included in the data but lies after the returned number, so it is
                // reported again later rather than lost.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                // The seller is found by the logged-in user's Codigo, not by any argument.
                Vendedor consultaVendedor = servicoVendedor.Ler(UsuarioContexto.Codigo);

                // Errors are checked before the null test, so a failed lookup ends as a notified
                // error rather than a silent null.
                if (servicoVendedor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoVendedor.Notificacoes.ExibeErros);
                    return null;
                }

                if (consultaVendedor is null)
                    return null;

                return (PessoaAPI)consultaVendedor;

            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }


        public PessoaAPI LerEmpresa(out long ultimoNumeroAtualizar)
        {
            string metodo = "LerEmpresa";
            ultimoNumeroAtualizar = 0;
            // The CNPJ check runs outside the try and before PodeAcessar. A blank CNPJ returns
            // null with a message, and the out value stays 0.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(UsuarioContexto.EmpresaCNPJ))
            {
                Notificacoes.AdicionaErro("Parametro CNPJ não pode ser nulo ou em branco.");
                return null;
            }

            try
            {
                if (!PodeAcessar())
                    return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                Filial filialEmpresa = servicoFilial.LerPorCNPJ(UsuarioContexto.EmpresaCNPJ);

                if (servicoFilial.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoFilial.Notificacoes.ExibeErros);
                    return null;
                }

                if (filialEmpresa is null)
                    return null;

                return (PessoaAPI)filialEmpresa;

            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }

        }

        /// <summary>
        /// Answers an empty PessoaAPI, not null, when no "Filial" change-log entry exists after
        /// ultimoNumeroProcessado, so the caller can tell "no change" from a failure.
        /// ultimoNumeroAtualizar keeps ultimoNumeroProcessado in that case.
        /// </summary>
        public PessoaAPI LerEmpresaAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string metodo = "LerEmpresaAPartir";
            // The out value starts as the caller's position. For example, with 120 passed in and
            // no later "Filial" entry, the empty result comes back with 120. When changes exist,
            // LerEmpresa replaces it with the current last log number, or with 0 if it fails.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(UsuarioContexto.EmpresaCNPJ))
            {
                Notificacoes.AdicionaErro("Parametro CNPJ não pode ser nulo ou em branco.");
                return null;
            }

            try
            {
                if (!PodeAcessar())
                    return null;

                //vai verificar se tem alguma alteração a partir do último número processado
                var filiaisModificadas = ServicoLogg.ListarPorTela(new List<string> { "Filial" }, ultimoNumeroProcessado);

                // A log failure also returns an empty PessoaAPI, with the error left in
                // Notificacoes, so callers must check Notificacoes as well as the result.
                if (ServicoLogg.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(ServicoLogg.Notificacoes.ExibeErros, metodo);
                    return new PessoaAPI();
                }

                if (filiaisModificadas is null || filiaisModificadas.Count == 0)
                    return new PessoaAPI();

                // LerEmpresa repeats the CNPJ and access checks and reads the company again in
                // full.
                return LerEmpresa(out ultimoNumeroAtualizar);

            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }

        }


        public ConfigsEmpresaUsuarioCalteTorAPI LerConfiguracoes(out long ultimoNumeroAtualizar)
        {
            string metodo = "LerConfiguracoes";
            ultimoNumeroAtualizar = 0;
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(UsuarioContexto.EmpresaCNPJ))
            {
                Notificacoes.AdicionaErro("Parametro CNPJ não pode ser nulo ou em branco.");
                return null;
            }

            try
            {
                if (!PodeAcessar())
                    return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                // The configuration is looked up by the company CNPJ, not by the user.
                var configuracoesEmpresa = calteTorAPIservico.LerConfiguracoesEmpresaUsuario(UsuarioContexto.EmpresaCNPJ);

                if (calteTorAPIservico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(calteTorAPIservico.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                // A missing configuration returns null without adding a notification, unlike the
                // service-error path above.
                if (configuracoesEmpresa is null)
                    return null;

                return configuracoesEmpresa;

            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }

        }

 
    }
}
