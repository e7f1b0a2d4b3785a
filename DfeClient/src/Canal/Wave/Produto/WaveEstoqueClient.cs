/*
 * Reads and updates Wave stock positions. Reads ask the base for one product through the "estoque"
 * consultation endpoint and reject the codes 0 and -1 up front. Updates convert CanalProduto items
 * with WaveProdutoEstoqueLista.Converte and post them as a list to UrlApi plus
 * "estoqueposicao/lista". Success is reported whenever no exception is thrown.
 */
using DfeClient.Canal.Base;
using Modelo._Util;
using Modelo.Canais.Wave.Produto;
using Modelo.Comercial;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DfeClient.Canal.Wave.Produto;

public class WaveEstoqueClient : WaveApiBase<WaveProdutoEstoqueLista, WaveProdutoEstoqueLista, string, bool, bool>
{
    private readonly string endPointConsulta = "estoque";
    private readonly string endPointConsultaLista = "estoqueposicao/lista";
    /// <summary>
    /// Empty insert and removal paths; updates use the list insert call on the update path instead.
    /// </summary>
    private readonly string endPointCadastro = "";
    private readonly string endPointAlteracao = "estoqueposicao/lista";
    private readonly string endPointRemocao = "";

    public WaveEstoqueClient(ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "ProdutoEstoqueClient")
    {
        EndPointConsulta = endPointConsulta;
        EndPointConsultaLista = endPointConsultaLista;
        EndPointCadastro = endPointCadastro;
        EndPointAlteracao = endPointAlteracao;
        EndPointRemocao = endPointRemocao;
    }

    public async Task<WaveProdutoEstoqueLista?> LerAsync(int idProdutoApi)
    {
        var idErro = $"{nameof(LerAsync)} {idProdutoApi}";
        // Zero and -1 record an error and return null without a request.
        if (idProdutoApi == 0 || idProdutoApi == -1)
        {
            AdicionaErro("O codigo do produto não pode ser zero ou -1.", idErro);
            return null;
        }

        try
        {
            // The product id is the key passed to the base's consultation endpoint.
            var respostaConsulta = await ApiConsultaAsync(idProdutoApi.ToString());
            return respostaConsulta;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null;
        }

    }
    public async Task<bool> AtualizarAsync(CanalProduto produtoCanal)
    {
        var idErro = $"{nameof(AtualizarAsync)}";
        try
        {
            // A single product is wrapped in a one-item list so both overloads share the same
            // list-posting call.
            WaveProdutoEstoqueLista waveEstoqueProduto = WaveProdutoEstoqueLista.Converte(produtoCanal);
            // The URL is passed in full so the request goes to the update path, not the insert
            // path. The API result is not examined.
            var retornoApi = await ApiInsereListaAsync(new List<WaveProdutoEstoqueLista> { waveEstoqueProduto }, ConfiguracoesCanal.UrlApi + "/" + endPointAlteracao);

            return true;


        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }
    public async Task<bool> AtualizarAsync(List<CanalProduto> listaProdutoCanal)
    {
        var idErro = $"{nameof(AtualizarAsync)}";
        try
        {
            // Converts the whole list at once and sends it in one request.
            List<WaveProdutoEstoqueLista> waveEstoqueProduto = WaveProdutoEstoqueLista.Converte(listaProdutoCanal);
            var retornoApi = await ApiInsereListaAsync(waveEstoqueProduto, ConfiguracoesCanal.UrlApi + "/" + endPointAlteracao);

            // True means only that no exception was raised; the API's response does not affect it.
            return true;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }
}
