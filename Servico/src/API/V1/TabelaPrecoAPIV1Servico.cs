/*
 * Serves price-table data to API callers: product codes, table codes and price-rule codes matched
 * to the user's seller scope, plus full and incremental lists of table-product entries and price
 * tables. The seller filter is built once in the constructor from the user context and passed to
 * the service calls; ListarTabelasPrecoAPI is the only call made without it. Methods check
 * PodeAcessar and delegate to ITabelaPrecoServico. Most of them turn service errors or exceptions
 * into a null result with a notification. The list methods return the current log mark, read from
 * ServicoLogg here rather than taken from the service.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.Bradatro;
using Modelo.API.Bradatro.CalteTorAPI.Enums;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Modelo._Util.Enums;
using Servico.Base;
using Servico.Cadastro;
using System;
using System.Collections.Generic;

namespace Servico.API.V1
{
    public class TabelaPrecoAPIV1Servico : ServicoBradatroAPIBase<TabelaPreco, string>, ITabelaPrecoAPIV1Servico
    {
        private ITabelaPrecoServico servico;
        private readonly ParametrosPesquisaClifor parametrosPesquisa;

        public TabelaPrecoAPIV1Servico(ITabelaPrecoServico servico, IHttpContextAccessor httpContextAccessor, IConfiguration configuration, ILoggServico loggServico) : 
            base("FmRegrasPrecos", httpContextAccessor, configuration, loggServico, true, false)
        {
            this.servico = servico;

            if (((int)EnumRegraAcesso.Todos).ToString() == UsuarioContexto.Funcao)
                this.parametrosPesquisa = new ParametrosPesquisaClifor();
            else
                this.parametrosPesquisa = ParametrosPesquisaClifor.FIltrarPorCodigoVendedor(UsuarioContexto.Codigo, EnumSQLClausulaOperador.Equals);
        }

        public List<string> ListarCodigosProdutosPorDadosCliente()
        {
            string m = "ListarCodigosProdutosPorDadosCliente";

            try
            {
                if (!PodeAcessar()) return null;

                // Besides the seller filter, a null second argument is passed. A null list from
                // the service becomes an empty one.
                var codigos = servico.ListarCodigosProdutos(parametrosPesquisa, null);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return null;
                }

                return codigos ?? new List<string>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }
        public List<string> ListarCodigosTabelasPorDadosCliente()
        {
            string m = "ListarCodigosTabelasPorDadosCliente";

            try
            {
                if (!PodeAcessar()) return null;

                // Returns table codes for the seller scope. Service errors give null rather than
                // an empty list.
                var codigos = servico.ListarCodigosTabelas(parametrosPesquisa);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return null;
                }

                return codigos ?? new List<string>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }
        public List<string> ListarRegrasPrecosPorDadosCliente()
        {
            string m = "ListarRegrasPrecosPorDadosCliente";

            try
            {
                if (!PodeAcessar()) return null;

                // Returns price-rule codes as strings under the same seller scope and error
                // handling.
                var codigos = servico.ListarRegrasPrecos(parametrosPesquisa);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return null;
                }

                return codigos ?? new List<string>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }

        public List<TabelaPrecoProduto> ListarTabelasPorDadosCliente( out long ultimoNumeroAtualizar)
        {
            string m = "ListarTabelasPorDadosCliente";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;

                // The mark is read before the tables are loaded, so a change logged during the
                // load lies past it if log numbers grow.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();
                // Full list of table-product entries within the seller scope.
                var tabelas = servico.ListarTabelasPrecoProduto( parametrosPesquisa);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return null;
                }

                return tabelas ?? new List<TabelaPrecoProduto>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }
        public List<TabelaPrecoProduto> ListarTabelasAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string m = "ListarTabelasAPartir";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;

                // Unlike the incremental methods for credit rules, the new mark here comes from
                // ServicoLogg before the delta query, not from the service.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();
                // Only entries after ultimoNumeroProcessado are requested, still limited by the
                // seller filter.
                var tabelas = servico.ListarTabelasPrecoProdutoAPartir(ultimoNumeroProcessado, parametrosPesquisa);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, m);
                    return null;
                }

                return tabelas ?? new List<TabelaPrecoProduto>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }

        public List<TabelaPrecoAPI> ListarTabelasPrecoAPI(out long ultimoNumeroAtualizar)
        {
            string m = "ListarTabelasPrecoAPI";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;

                //busca numero ultimo logg presente na tabela de LOGGs
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                // No seller filter is passed, and the service's list is returned as is. The
                // service's notifications are not checked, and a null list is not replaced.
                var tabelas = servico.ListarTabelasPrecoAPI();
                return tabelas;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }

        public List<TabelaPrecoAPI> ListarTabelasPrecoAPIAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string m = "ListarTabelasPrecoAPIAPartir";
            ultimoNumeroAtualizar = 0L;

            try
            {
                if (!PodeAcessar()) return null;

                //busca numero ultimo logg presente na tabela de LOGGs
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                // Incremental price tables from ultimoNumeroProcessado within the seller scope. As
                // in the full version, the result is returned without checking the service's
                // notifications.
                var tabelas = servico.ListarTabelasPrecoAPIAPartir(ultimoNumeroProcessado, parametrosPesquisa);
                return tabelas;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }
    }
}
