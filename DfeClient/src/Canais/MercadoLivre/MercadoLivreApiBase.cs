/*
 * Talks to the Mercado Livre API with an OAuth Bearer token taken from the channel settings.
 * ConfiguraClientHttp must run first, since it puts that token in the client's default headers.
 * When a response comes back 401, a new token is requested through the refresh_token grant, then
 * through the authorization_code grant if the first fails. The new access and refresh tokens are
 * written to ConfiguracoesCanal and the client is reconfigured with them. It also creates two test
 * users through a fixed endpoint and stores them as buyer and seller in MercadoLivreConfiguracoes.
 */
using Modelo.Canais.MercadoLivre;
using System.Net.Http.Headers;
using DfeClient.Canal.Base;
using Modelo.APIExternas.MercadoLivre;

namespace DfeClient.Canais.MercadoLivre;

public class MercadoLivreApiBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao> 
    : BradatroHttpClienteBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao>
{
    
    public MercadoLivreApiBase(ParametrosConfiguracaoClient configuracao, string nomeServico) : base(configuracao, nomeServico)
    {
    }

    internal override void ConfiguraClientHttp(ParametrosConfiguracaoClient configuracao)
    {
        base.ConfiguraClientHttp(configuracao);

        // A null, empty or blank token records an error and returns before any Authorization
        // header is added.
        if(Modelo._Util.Util.StringVaziaNulaEmBranco(configuracao.TokenChave))
        {
            AdicionaErro("Token / Chave não pode ser nulo ou em branco.", nameof(ConfiguraClientHttp));
            return;
        }

        // Removes every occurrence of "Basic", or of "basic" only if "Basic" is absent, so a
        // single casing is stripped; for example "Basic xyz" becomes " xyz" with the space kept.
        // The stripped value is written back into the settings object.
        configuracao.TokenChave = configuracao.TokenChave.Contains("Basic") ? configuracao.TokenChave.Replace("Basic","") : configuracao.TokenChave.Contains("basic") ? configuracao.TokenChave.Replace("basic","") : configuracao.TokenChave;

        Client.DefaultRequestHeaders.Add("Authorization", $"Bearer " + configuracao.TokenChave);
    }

    internal async override Task<bool> ConsisteErroAutorizacaoApiEAutenticaApi(HttpResponseMessage retornoHttp)
    {
        // Any status other than 401 returns false at once, with no token request.
        if ((int)retornoHttp.StatusCode != 401)
            return false;

        // The refresh grant needs only the stored refresh token. The authorization_code grant
        // below is tried only when this yields null.
        MercadoLivreToken? token = await BuscaRefreshTokenAsync();
        token ??= await BuscaTokenAsync();

        if (token == null)
        {// Não está autenticado e não conseguiu buscar um token para autenticar
            return false;
        }
        else
        {//Conseguiu buscar o token, atualiza a chave e refresh token
            // Both tokens are saved so the next 401 can refresh with the newest refresh token.
            ConfiguracoesCanal.TokenChave = token.Access_token;
            ConfiguracoesCanal.RefreshToken = token.Refresh_token;

            // Reapplies the configuration so the Authorization header carries the new access
            // token. Returning true tells the caller that authentication succeeded.
            ConfiguraClientHttp(ConfiguracoesCanal);
            return true;
        }

    }


    /// <summary>
    /// Sends client id, secret, authorization code and redirect URI as query parameters in a
    /// bodiless POST and deserializes the reply. A null result is treated by the 401 handler as
    /// failure.
    /// </summary>
    public async Task<MercadoLivreToken?> BuscaTokenAsync()
    {
        //Essa url adiciona os dados do token para retorno no campo  token
        var url = $"{ConfiguracoesCanal.UrlApi}/oauth/token?grant_type=authorization_code" +
             $"&client_id={ConfiguracoesCanal.UsuarioKey}&client_secret={ConfiguracoesCanal.SenhaSecret}&code={ConfiguracoesCanal.CodigoAutorizacao}&redirect_uri={ConfiguracoesCanal.UrlRedirecionamentoCodigoAutorizacao}";

        var retornoHttp = await HttpClientInsereSemCorpoAsync(url);

        var token = await DeserealizaRespostaApiAsync<MercadoLivreToken>(retornoHttp);
        return token;
    }

    public async Task<MercadoLivreToken?> BuscaRefreshTokenAsync()
    {
        //Essa url adiciona os dados do refresh_token para retorno no campo refresh_  token
        var url = $"{ConfiguracoesCanal.UrlApi}/oauth/token?grant_type=refresh_token" +
             $"&client_id={ConfiguracoesCanal.UsuarioKey}&client_secret={ConfiguracoesCanal.SenhaSecret}&refresh_token={ConfiguracoesCanal.RefreshToken}";

        var retornoHttp = await HttpClientInsereSemCorpoAsync(url);

        var token = await DeserealizaRespostaApiAsync<MercadoLivreToken>(retornoHttp);
        return token;
    }

    /// <summary>
    /// Posts the same site_id body twice to the fixed test_user endpoint, not to UrlApi: the first
    /// user becomes the buyer, the second the seller.
    /// </summary>
    public async Task<bool> GeraUsuariosTesteMercadoLivreAsync()
    {
        var dadosAcesso = new { site_id = "MLB" };
        var url = "https://api.mercadolibre.com/users/test_user";
        bool sucesso = true;

        try
        {
            using var resposta_UsuarioTeste = await Client.PostAsync(url, ConverteObjetoParaStringContentJson(dadosAcesso));

            MercadoLivreUsuario usuarioTeste_Compra = new();
            if (resposta_UsuarioTeste.IsSuccessStatusCode)
            {
                var json = await resposta_UsuarioTeste.Content.ReadAsStringAsync();
                usuarioTeste_Compra = Deserializa<MercadoLivreUsuario>(json);
            }
            else
            {
                // On a non-success status the error body's Message is kept as the user's Nickname
                // and the result becomes false, but the second request is still made.
                var json = await resposta_UsuarioTeste.Content.ReadAsStringAsync();
                var erro = Deserializa<MercadoLivreRetornoErro>(json);
                usuarioTeste_Compra = new MercadoLivreUsuario();
                usuarioTeste_Compra.Nickname = erro.Message;
                sucesso = false;
            }
            MercadoLivreConfiguracoes.UsuarioTesteCompra = usuarioTeste_Compra;


            using var resposta_UsuarioTeste2 = await Client.PostAsync(url, ConverteObjetoParaStringContentJson(dadosAcesso));

            MercadoLivreUsuario usuarioTeste_Venda = new();
            if (resposta_UsuarioTeste2.IsSuccessStatusCode)
            {
                var json = await resposta_UsuarioTeste2.Content.ReadAsStringAsync();
                usuarioTeste_Venda = Deserializa<MercadoLivreUsuario>(json);
            }
            else
            {
                var json = await resposta_UsuarioTeste2.Content.ReadAsStringAsync();
                var erro = Deserializa<MercadoLivreRetornoErro>(json);
                usuarioTeste_Venda = new MercadoLivreUsuario();
                usuarioTeste_Venda.Nickname = erro.Message;
                sucesso = false;
            }
            MercadoLivreConfiguracoes.UsuarioTesteVenda = usuarioTeste_Venda;

            return sucesso;
        }
        catch (Exception)
        {
            // Any exception returns false; a buyer already stored before the exception stays in
            // the configuration.
            return false;
        }
    }
}
