/*
 * Wraps the Wave category endpoints: the constructor passes list, insert and update paths to the
 * base, and single lookup and removal paths are empty. Insert and update judge success only by
 * TemErros, not by the API's reply, and every method turns an exception into a recorded error.
 */
using DfeClient.Canal.Base;
using Modelo._Util;
using Modelo.Canais.Wave.Produto;
using Modelo.Comercial;
using System;
using System.Collections.Generic;

namespace DfeClient.Canal.Wave.Produto;

public class WaveCategoriaClient : WaveApiBase<WaveProdutoCategoria, WaveProdutoCategoria, string, string, bool>
{
    /// <summary>
    /// Empty paths for single lookup and removal, which no method here uses.
    /// </summary>
    private readonly string endPointConsulta = "";
    private readonly string endPointConsultaLista = "categoria/todas";
    private readonly string endPointCadastro = "categoria/nova";
    private readonly string endPointAlteracao = "categoria/atualiza";
    private readonly string endPointRemocao = "";

    public WaveCategoriaClient(ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "ProdutoCategoriaClient")
    {
        EndPointConsulta = endPointConsulta;
        EndPointConsultaLista = endPointConsultaLista;
        EndPointCadastro = endPointCadastro;
        EndPointAlteracao = endPointAlteracao;
        EndPointRemocao = endPointRemocao;
    }

    public async Task<bool> InserirAsync(WaveProdutoCategoria produtoCategoriaApi)
    {
        var idErro = $"{nameof(InserirAsync)}";
        try
        {
            string retornoapi = await ApiInsereAsync(produtoCategoriaApi);
            // The string returned by the insert is not inspected; success depends only on
            // TemErros.
            return !TemErros();
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }
    public async Task<bool> AtualizarAsync(WaveProdutoCategoria produtoCategoriaApi)
    {
        var idErro = $"{nameof(AtualizarAsync)}";
        try
        {
            // A category code of zero or less records an error and sends no request; for example
            // CdCategoria 0 fails here.
            if(produtoCategoriaApi.CdCategoria <= 0)
            {
                AdicionaErro("O código da categoria deve ser definida antes do cadastro - difwave#1.", idErro);
                return false;
            }

            string retornoapi = await ApiAtualizaAsync(produtoCategoriaApi);
            return !TemErros();
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }

    /// <summary>
    /// Returns null only when an exception occurs; otherwise it returns what ApiConsultaListaAsync
    /// produced.
    /// </summary>
    public async Task<List<WaveProdutoCategoria>?> ListarAsync()
    {
        var idErro = $"{nameof(ListarAsync)}";
        try
        {
            List<WaveProdutoCategoria> listaCategorias = await ApiConsultaListaAsync();

            return listaCategorias;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null;
        }
    }
}
