/*
 * Manages Wave brands keyed by CdCadastro. GravarAsync first asks whether the code already exists,
 * then updates or inserts. An insert writes the id returned by the API back into the object. A
 * lookup returns a WaveRespostaProdutoMarcaLista: LerAsync takes its first Cadastro entry and
 * ExisteAsync checks that Cadastro is non-empty. The codes 0 and -1 are rejected by both lookups
 * and treated as "new" by GravarAsync.
 */
using DfeClient.Canal.Base;
using Modelo.Canais.Wave.Produto;
using Modelo.Comercial;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace DfeClient.Canal.Wave.Produto;

public class WaveMarcaClient : WaveApiBase<WaveProdutoMarca, WaveRespostaProdutoMarcaLista, string, bool, bool>
{
    private readonly string endPointConsulta = "cadastros";
    private readonly string endPointConsultaLista = "cadastros/conteudo=F";
    private readonly string endPointCadastro = "cadastros";
    private readonly string endPointAlteracao = "cadastros/atualiza";
    private readonly string endPointRemocao = "";

    public WaveMarcaClient(ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "ProdutoMarcaClient")
    {
        EndPointConsulta = endPointConsulta;
        EndPointConsultaLista = endPointConsultaLista;
        EndPointCadastro = endPointCadastro;
        EndPointAlteracao = endPointAlteracao;
        EndPointRemocao = endPointRemocao;
    }

    /// <summary>
    /// Decides between update and insert based on a lookup by CdCadastro. A code of 0 or -1 skips
    /// the lookup and goes straight to the insert.
    /// </summary>
    public async Task<bool> GravarAsync(WaveProdutoMarca produtoMarcaApi)
    {
        //verifica se tem marca
        bool existe = produtoMarcaApi.CdCadastro != 0 && produtoMarcaApi.CdCadastro != -1
            && await ExisteAsync(produtoMarcaApi.CdCadastro);
        // Starts false and is set in exactly one of the two branches.
        bool sucesso = false;
        if (existe)
        {//Atualizar
            // An update reports the bool the API returned.
            sucesso = await AtualizarAsync(produtoMarcaApi);
        }
        else
        {//Inserir
            // The insert's own bool is not used. Success in this branch rests on TemErros, so an
            // API that returns "0" sets CdCadastro to 0 yet still counts as success when no error
            // was recorded.
            await InserirAsync(produtoMarcaApi);
            if (produtoMarcaApi == null || TemErros())
                sucesso = false;
            else sucesso = true;
        }

        return sucesso;
    }

    public async Task<bool> InserirAsync(WaveProdutoMarca produtoMarcaApi)
    {
        var idErro = $"{nameof(InserirAsync)}";
        try
        {
            string idprodutoMarcaApi = await ApiInsereAsync(produtoMarcaApi);
            // Converts the returned id string to an integer and stores it on the caller's object.
            produtoMarcaApi.CdCadastro = Modelo._Util.Util.ConverteParaInteiro(idprodutoMarcaApi);

            // Only a positive id counts as an inserted brand.
            return produtoMarcaApi.CdCadastro > 0;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }
    public async Task<bool> AtualizarAsync(WaveProdutoMarca produtoMarcaApi)
    {
        var idErro = $"{nameof(AtualizarAsync)}";
        try
        {
            // Sends the brand to the "cadastros/atualiza" path through the base update call.
            var sucesso = await ApiAtualizaAsync(produtoMarcaApi);
            return sucesso;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }
    public async Task<WaveProdutoMarca?> LerAsync(int idMarca)
    {
        var idErro = $"{nameof(LerAsync)} {idMarca}";
        // Zero and -1 record an error and return null without a request.
        if (idMarca == 0 || idMarca == -1)
        {
            AdicionaErro("O codigo do produto não pode ser zero ou -1.", idErro);
            return null;
        }

        try
        {
            var respostaConsulta = await ApiConsultaAsync(idMarca.ToString());
            // The response wraps matches in Cadastro; an empty list means no brand with that code,
            // so null is returned.
            return respostaConsulta.Cadastro.Count > 0 ? respostaConsulta.Cadastro[0] : null;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null;
        }
    }
    public async Task<bool> ExisteAsync(int idMarca)
    {
        var idErro = $"{nameof(ExisteAsync)} {idMarca}";
        // Records an error for 0 or -1 as well. GravarAsync never reaches this check, because it
        // tests those values before calling.
        if (idMarca == 0 || idMarca == -1)
        {
            AdicionaErro("O codigo do produto não pode ser zero ou -1.", idErro);
            return false;
        }

        try
        {
            var respostaConsulta = await ApiConsultaAsync(idMarca.ToString());
            // The brand exists when the lookup returned at least one entry.
            return respostaConsulta.Cadastro.Count > 0;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }
}
