/*
 * Serves products to the point-of-sale API as a full listing or as the changes after a log
 * position. The constructor reads the user and company context once. It builds the product search
 * filter for the current branch, sets the ExportaParaNFCE flag on it, and takes from the company
 * settings whether products without a price are inactivated and which price table is the default.
 * Both listing methods query IProdutoServico with that filter and convert every product using the
 * inativaSemPreco setting; errors go to Notificacoes and yield null.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.Bradatro.CalteTorAPI.Enums;
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Servico.Base;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Persistencia;
using Modelo._Util.Enums;
using Modelo._Util;

namespace Servico.API.V1
{
    public class ProdutoPdvAPIV1Servico : ServicoBradatroAPIBase<ProdutoPdvAPI, ProdutoPdv>, IProdutoPdvAPIV1Servico
    {
        private readonly IProdutoServico servico;
        private readonly ParametrosPesquisaProduto parametrosProduto;
        private readonly ParametrosPesquisaClifor parametrosCliente;
        private readonly bool inativaSemPreco;
        private readonly EnumTabelaPrecoProdutoAPIV1 tabelaPrecosPadrao;

        public ProdutoPdvAPIV1Servico(IProdutoServico servico,
                                        IHttpContextAccessor httpContextAccessor,
                                        IConfiguration configuration,
                                        ILoggServico loggServico)
            : base("FmProdutos"
                  , httpContextAccessor
                  , configuration
                  , loggServico
                  , true
                  , false
                  , false)
        {
            this.servico = servico;

            // Administrators get an unfiltered customer search. Other users are filtered by their
            // own code as salesperson, with GreaterThanOrEqual.
            if (EnumRegraAcesso.ADMINISTRADOR.ToString() == UsuarioContexto.Funcao)
                parametrosCliente = new ParametrosPesquisaClifor();
            else
                parametrosCliente = ParametrosPesquisaClifor.FIltrarPorCodigoVendedor(UsuarioContexto.Codigo, EnumSQLClausulaOperador.GreaterThanOrEqual);

            // The filter is created from the branch code before its flag is set, so both listing
            // methods share one filter carrying both values.
            parametrosProduto = ParametrosPesquisaProduto.FiltrarPorFilial(EmpresaContexto.FilialCodigo);
            // The setting must be exactly "S" for the flag to be true; the comparison is
            // case-sensitive, so "s" or "N" both give false. The same rule applies to
            // InativaProdutoSemPreco below.
            parametrosProduto.ExportaParaNFCE = ConfiguracoesEmpresaContexto.ExportaParaNFCE == "S";

            inativaSemPreco = ConfiguracoesEmpresaContexto.InativaProdutoSemPreco == "S";
            // The default price table text is parsed into EnumTabelaPrecoProdutoAPIV1 once per
            // instance.
            tabelaPrecosPadrao = Util.ConverteStringParaEnum<EnumTabelaPrecoProdutoAPIV1>(ConfiguracoesEmpresaContexto.TabelaPrecoPadrao);
        }

        public List<ProdutoPdvAPI> Listar(out long ultimoNumeroAtualizar)
        {
            string acao = nameof(Listar);

            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar())
                    return null;

                // Position read before ListarPdv runs; the out value stays zero on refusal or
                // failure.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                var listaProdutos = servico.ListarPdv(parametrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteProduto(listaProdutos);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        public List<ProdutoPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string acao = nameof(ListarAPartirLogg);

            // On refused access the caller's position is returned unchanged.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                // The incremental service call ListarPdvAPartirLogg applies the same branch filter
                // and supplies the new position through its out parameter.
                var listaProdutos = servico.ListarPdvAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, parametrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, acao);
                    return null;
                }

                return ConverteProduto(listaProdutos);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, acao);
                return null;
            }
        }

        /// <summary>
        /// Passing inativaSemPreco lets the converter apply the company's rule on unpriced
        /// products; null in, null out.
        /// </summary>
        public ProdutoPdvAPI ConverteProduto(ProdutoPdv produtoConverter)
        {
            if (produtoConverter == null)
                return null;

            return ProdutoPdvAPI.Converter(produtoConverter, inativaSemPreco);
        }

        /// <summary>
        /// Converts every product with none filtered out; a null list gives an empty list.
        /// </summary>
        public List<ProdutoPdvAPI> ConverteProduto(List<ProdutoPdv> listaProdutosConverter)
        {
            if (listaProdutosConverter == null)
                return new List<ProdutoPdvAPI>();

            var listaConvertida = new List<ProdutoPdvAPI>();
            for (int i = 0; i < listaProdutosConverter.Count; i++)
            {
                var produto = ConverteProduto(listaProdutosConverter[i]);
                listaConvertida.Add(produto);
            }
            return listaConvertida;
        }
    }
}
