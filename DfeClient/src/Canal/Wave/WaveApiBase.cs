/*
 * Base for Wave clients. It adds a Basic authorization header from the channel token and reports
 * the API as reachable without a request. A 401 is only logged with a token prefix, with no
 * re-authentication. Updates are sent through the insert HTTP call to UrlAlteracao() and read as
 * update responses.
 */
using DfeClient.Canal.Base;

namespace DfeClient.Canal.Wave;

public class WaveApiBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao> 
    : BradatroHttpClienteBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao>
{
    public WaveApiBase(ParametrosConfiguracaoClient configuracao, string nomeServico) : base(configuracao, nomeServico)
    { 
    }

    internal override void ConfiguraClientHttp(ParametrosConfiguracaoClient configuracao)
    {
        base.ConfiguraClientHttp(configuracao);

        // A null, empty or blank token records an error and returns before the header is added.
        if(Modelo._Util.Util.StringVaziaNulaEmBranco(configuracao.TokenChave))
        {
            AdicionaErro("Token / Chave não pode ser nulo ou em branco.", nameof(ConfiguraClientHttp));
            return;
        }

        // Strips "Basic" (or "basic" only when "Basic" is absent) from the stored token, so the
        // header below adds the scheme only once.
        configuracao.TokenChave = configuracao.TokenChave.Contains("Basic") ? configuracao.TokenChave.Replace("Basic","") : configuracao.TokenChave.Contains("basic") ? configuracao.TokenChave.Replace("basic","") : configuracao.TokenChave;

        Client.DefaultRequestHeaders.Add("Authorization", $"Basic {configuracao.TokenChave}");
    }

    internal override async Task<bool> VerificaComunicacaoApi()
    {
        // Returns true without contacting the API.
        return true;
    }

    internal async override Task<bool> ConsisteErroAutorizacaoApiEAutenticaApi(HttpResponseMessage retornoHttp)
    {
        if ((int)retornoHttp.StatusCode == 401)
        {
            // Truncar keeps the first 10 characters, so only a token prefix appears in the error.
            AdicionaErro($"Não é possível autenticar com o token iniciado com {Modelo._Util.Util.Truncar(ConfiguracoesCanal.TokenChave, 0, 10)}", "");
            return false;
        }

        // Returns false in every case, so no retry follows an authorization failure.
        return false;
    }

    internal override async Task<TApiRetornoAlteracao> ApiAtualizaAsync(TApi item, string urlCompleta = null!)
    {
        // Reapplies the client configuration before the request.
        ConfiguraClientHttp();

        // Sends the item with the insert HTTP call to the URL from UrlAlteracao().
        var retornoHttp = await HttpClientInsereAsync(item, UrlAlteracao());

        var entidadeConverter = await DeserealizaRespostaAtualizacaoApiAsync(retornoHttp);
        return ConverteRespostaAlteracaoApi(entidadeConverter);
    }

}
