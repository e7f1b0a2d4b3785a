/*
 * Serves credit rules, credit categories, payment conditions and per-seller rule lists to API
 * callers, either as a full load or as the changes after a log number the caller has already
 * processed. Each method checks PodeAcessar, delegates to IRegraCreditoServico, copies that
 * service's errors into this class's notifications under its own method name, and converts domain
 * objects to API models by explicit casts. Full loads take the log mark from ServicoLogg.
 * Incremental loads take it from the service's out parameter, so the caller can pass it back as
 * ultimoNumeroProcessado on the next call. Exceptions are caught and turned into a null result
 * plus an error notification.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.Bradatro;
using Modelo.API.Bradatro.CalteTorAPI.Enums;
using Modelo.API.V1.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Modelo._Util.Enums;
using Servico.Base;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servico.API.V1
{
    public class RegraCreditoAPIV1Servico : ServicoBradatroAPIBase<RegraCreditoAPIAntigo, RegraCredito>, IRegraCreditoAPIV1Servico
    {
        private readonly IRegraCreditoServico servico;
        /// <summary>
        /// Built once per instance from the user context. ListarRegrasECPG and ListarRegras use its
        /// first seller value to scope their queries.
        /// </summary>
        private readonly ParametrosPesquisaClifor parametrosClifor;

        public RegraCreditoAPIV1Servico(IRegraCreditoServico servico, IHttpContextAccessor httpContextAccessor, IConfiguration configuration, ILoggServico loggServico) : 
            base("FmRegrasCredito", httpContextAccessor, configuration, loggServico, true, false)
        {
            this.servico = servico;
            if (((int)EnumRegraAcesso.Todos).ToString() == UsuarioContexto.Funcao)
                this.parametrosClifor = new ParametrosPesquisaClifor();
            else
                this.parametrosClifor = ParametrosPesquisaClifor.FIltrarPorCodigoVendedor(UsuarioContexto.Codigo, EnumSQLClausulaOperador.Equals);
        }

        /// <summary>
        /// Full load of credit rules, kept only when they apply to the "SAI" fact and to the
        /// current branch. ultimoNumeroAtualizar returns the log mark read before the rules were
        /// loaded.
        /// </summary>
        public List<RegraCreditoAPI> ListarRegrasCredito(out long ultimoNumeroAtualizar)
        {
            string m = "ListarRegrasCredito";
            // Assigned before the try block, so every exit leaves a defined zero unless a mark is
            // read: the access refusal, the error return and the catch.
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;
                // The mark is read before the data. If log numbers grow, a change logged while the
                // rules are loading lies past the returned mark and is picked up by the next
                // incremental call.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();
                var regras = servico.ListarRegrasCredito(null);
                var resultado = new List<RegraCreditoAPI>();

                // When the service reports errors, this method returns an empty list with the
                // errors recorded. An exception returns null instead.
                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return new List<RegraCreditoAPI>();
                }

                var idFilial = EmpresaContexto.FilialCodigo;

                for (int i = 0; i < regras.Count; i++)
                {
                    var regra = regras[i];

                    // && binds tighter than ||, so a rule is skipped when its fact list is not "*"
                    // and lacks "SAI", or when its branch list is not "*" and lacks the branch
                    // code. Both are substring tests. For example, FatoLista "ENT" with
                    // FilialLista "*" is skipped. FatoLista "SAI" with FilialLista "02" and branch
                    // "01" is also skipped. A null list throws, and the catch turns that into a
                    // null result.
                    if (regra.FatoLista != "*" && !regra.FatoLista.Contains("SAI") || regra.FilialLista != "*" && !regra.FilialLista.Contains(idFilial))
                        continue;
                    else
                        resultado.Add((RegraCreditoAPI)regra);
                }

                return resultado ?? new List<RegraCreditoAPI>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }
        /// <summary>
        /// Incremental version of ListarRegrasCredito. The service fills ultimoNumeroAtualizar
        /// through its out parameter, and the same fact and branch filter is applied to the changed
        /// rules.
        /// </summary>
        public List<RegraCreditoAPI> ListarRegrasCreditoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string m = "ListarRegrasCreditoAPartir";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;
                var regras = servico.ListarRegrasCreditoAPartir(ultimoNumeroProcessado, out ultimoNumeroAtualizar);
                var resultado = new List<RegraCreditoAPI>();

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return new List<RegraCreditoAPI>();
                }

                var idFilial = EmpresaContexto.FilialCodigo;

                for (int i = 0; i < regras.Count; i++)
                {
                    var regra = regras[i];

                    // Changed rules that fail the fact or branch test are left out of the delta,
                    // exactly as in the full load.
                    if (regra.FatoLista != "*" && !regra.FatoLista.Contains("SAI") || regra.FilialLista != "*" && !regra.FilialLista.Contains(idFilial))
                        continue;
                    else
                        resultado.Add((RegraCreditoAPI)regra);
                }

                return resultado ?? new List<RegraCreditoAPI>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }

        /// <summary>
        /// Full load of credit categories. Unlike the rules, every category is converted with no
        /// branch or fact filter.
        /// </summary>
        public List<CategoriaCreditoAPI> ListarCategoriasCredito(out long ultimoNumeroAtualizar)
        {
            string m = "ListarCategoriasCredito";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();
                // A null argument is passed to the service here, as in the other full loads in
                // this class.
                var categoriasCredito = servico.ListarCategoriasCredito(null);
                var resultado = new List<CategoriaCreditoAPI>();

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return new List<CategoriaCreditoAPI>();
                }

                for (int i = 0; i < categoriasCredito.Count; i++) //converte em lista API
                {
                    var catCredito = categoriasCredito[i];

                    resultado.Add((CategoriaCreditoAPI)catCredito);
                }

                return resultado ?? new List<CategoriaCreditoAPI>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }
        /// <summary>
        /// Incremental categories. The service supplies both the changed items and the new mark.
        /// </summary>
        public List<CategoriaCreditoAPI> ListarCategoriasCreditoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string m = "ListarCategoriasCreditoAPartir";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;
                var categoriasCredito = servico.ListarCategoriasCreditoAPartir(ultimoNumeroProcessado, out ultimoNumeroAtualizar);
                var resultado = new List<CategoriaCreditoAPI>();

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return new List<CategoriaCreditoAPI>();
                }

                for (int i = 0; i < categoriasCredito.Count; i++) //converte em lista API
                {
                    var catCredito = categoriasCredito[i];

                    resultado.Add((CategoriaCreditoAPI)catCredito);
                }

                return resultado ?? new List<CategoriaCreditoAPI>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }

        /// <summary>
        /// Full load of payment conditions, all converted with no filter. The mark comes from
        /// ServicoLogg before the query.
        /// </summary>
        public List<CondicaoPagamentoAPI> ListarCondicoesPagamento(out long ultimoNumeroAtualizar)
        {
            string m = "ListarCondicoesPagamento";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();
                var condicoesPagamento = servico.ListarCondicoesPagamentos(null);
                var resultado = new List<CondicaoPagamentoAPI>();

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return new List<CondicaoPagamentoAPI>();
                }

                for (int i = 0; i < condicoesPagamento.Count; i++) //converte em lista API
                {
                    var condPag = condicoesPagamento[i];

                    resultado.Add((CondicaoPagamentoAPI)condPag);
                }

                return resultado ?? new List<CondicaoPagamentoAPI>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }

        /// <summary>
        /// Incremental payment conditions. The new mark comes from the service's out parameter.
        /// </summary>
        public List<CondicaoPagamentoAPI> ListarCondicoesPagamentosAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string m = "ListarCondicoesPagamentosAPartir";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;
                var condicoesPagamento = servico.ListarCondicoesPagamentosAPartir(ultimoNumeroProcessado, out ultimoNumeroAtualizar);
                var resultado = new List<CondicaoPagamentoAPI>();

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return new List<CondicaoPagamentoAPI>();
                }

                for (int i = 0; i < condicoesPagamento.Count; i++) //converte em lista API
                {
                    var condPag = condicoesPagamento[i];

                    resultado.Add((CondicaoPagamentoAPI)condPag);
                }

                return resultado ?? new List<CondicaoPagamentoAPI>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }

        /// <summary>
        /// Returns rule and payment-condition data already shaped as RegraCreditoAPIAntigo by the
        /// service, scoped to the seller in parametrosClifor. When the filter holds no seller
        /// value, an empty string is passed. Here service errors yield null, not an empty list.
        /// </summary>
        public List<RegraCreditoAPIAntigo> ListarRegrasECPG(out long ultimoNumeroAtualizar)
        {
            string m = "ListarRegrasECPG";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;

                //busca numero ultimo logg presente no banco
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                //busca regras filtrando pelo vendedor
                var cod_vendedor = parametrosClifor.Vendedor.Valores.Count > 0 ? parametrosClifor.Vendedor.Valores[0] : ""; //se nao carregar pelo cliente, filtra somente pelo vendedor do contexto do usuario

                // The seller code comes from the constructor's filter. It is either the user's own
                // code or an empty string for users with full access.
                var resultado = servico.ListarRegrasECPGPorVendedor(cod_vendedor);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return null;
                }

                return resultado ?? new List<RegraCreditoAPIAntigo>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }
        /// <summary>
        /// Incremental check for ListarRegrasECPG. It asks ServicoLogg for log entries of the
        /// "RegraCredito" and "CPG" screens after ultimoNumeroProcessado. When there are none, it
        /// returns an empty list and leaves the mark at zero. When there are any, it reloads the
        /// whole seller-scoped set through ListarRegrasECPG, which also supplies the new mark.
        /// </summary>
        public List<RegraCreditoAPIAntigo> ListarRegrasECPGAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string m = "ListarRegrasECPGAPartir";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;

                //verifica se ouve alterações nas regras de cred e cpg | (CPGMan/RefreshRegrasCredPag) no prw
                var ultimosLoggs = ServicoLogg.ListarPorTela(new List<string> { "RegraCredito", "CPG" }, ultimoNumeroProcessado);

                // Errors here come from ServicoLogg, not from the credit rule service. They give
                // an empty list and a zero mark.
                if (ServicoLogg.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(ServicoLogg.Notificacoes.ExibeErros, m);
                    return new List<RegraCreditoAPIAntigo>();
                }

                // For example, if nothing was logged for either screen since
                // ultimoNumeroProcessado, the caller gets an empty list and ultimoNumeroAtualizar
                // stays 0.
                if (ultimosLoggs == null || ultimosLoggs.Count == 0) //se nao houveram mudanças não converte e aborta processo 
                    return new List<RegraCreditoAPIAntigo>();

                //caso tenha mudanças converte e envia o app
                return ListarRegrasECPG(out ultimoNumeroAtualizar);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }

        /// <summary>
        /// Code/name pairs for the rules available to the seller in parametrosClifor, with the log
        /// mark read first. Service errors give null.
        /// </summary>
        public List<CodigoNomeModelo> ListarRegras(out long ultimoNumeroAtualizar)
        {
            string m = "ListarRegras";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;

                //busca numero ultimo logg presente no banco
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                var codVendedor = parametrosClifor.Vendedor.Valores.Count > 0 ? parametrosClifor.Vendedor.Valores[0] : "";

                var resultado = servico.ListarRegrasPorVendedor(codVendedor);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return null;
                }

                return resultado ?? new List<CodigoNomeModelo>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }
    }
}
