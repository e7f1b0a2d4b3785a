/*
 * Runs the API clients against a small HTTP server on loopback and checks what they must do. The
 * cases are renewing a rejected token and retrying, falling back to login when the refresh is
 * refused, turning an error body into client errors, treating a "false" reply from the boleto
 * service as failure, and reading every page of an order search. Each test gives EndpointLocal a
 * handler that picks status and body from the path, headers and request body. It then asserts on
 * the client's result, on the configuration object the client updates, and on the requests logged
 * in Recebidas.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using DfeClient.BoletoClient;
using DfeClient.BradatroApi.Admin;
using DfeClient.Canal.Base;
using DfeClient.Canais.MercadoLivre.Pedido;
using Xunit;

namespace Tests.ClientesApi;

/// <summary>
/// Client rules the API jobs rest on, against an endpoint of the test's own on 127.0.0.1.
/// </summary>
public class BradatroApiClientTests
{
    /// <summary>
    /// Answers each request with the handler's status and body, and keeps what it received.
    /// </summary>
    private sealed class EndpointLocal : IDisposable
    {
        private readonly HttpListener listener = new();
        /// <summary>
        /// One entry per request, formatted as "METHOD path Authorization". Entries are added under
        /// a lock because the accept loop runs on a pool thread, and tests compare the list in
        /// arrival order.
        /// </summary>
        public readonly List<string> Recebidas = new();
        public string Url { get; }

        public EndpointLocal(Func<HttpListenerRequest, string, (int status, string corpo)> responde)
        {
            // Binding to port 0 makes the OS hand out a free port. The port is read and then
            // released so HttpListener can claim it for the prefix.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int porta = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            Url = $"http://127.0.0.1:{porta}";
            // HttpListener prefixes must end with a slash, so the path-less Url gets one added
            // here.
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            // The accept loop runs in the background so the constructor can return. It serves one
            // request at a time, in order.
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    // GetContextAsync throws once Dispose closes the listener; returning here ends
                    // the loop quietly.
                    try { ctx = await listener.GetContextAsync(); } catch { return; }
                    // The whole body is read before the handler runs so handlers can match on its
                    // content, such as the refresh token inside the JSON.
                    string corpoRecebido = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    lock (Recebidas)
                        Recebidas.Add($"{ctx.Request.HttpMethod} {ctx.Request.Url.AbsolutePath} {ctx.Request.Headers["Authorization"]}");
                    var (status, corpo) = responde(ctx.Request, corpoRecebido);
                    byte[] bytes = Encoding.UTF8.GetBytes(corpo);
                    ctx.Response.StatusCode = status;
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Closing the response sends it; without this the client would keep waiting
                    // for the reply.
                    ctx.Response.Close();
                }
            });
        }

        public void Dispose() => listener.Close();
    }

    /// <summary>
    /// Seeds an old access token, "velho", and refresh token "r1", which the first two tests'
    /// endpoints match on.
    /// </summary>
    private static ParametrosConfiguracaoClient Configuracao(string url) => new()
    {
        CodigoCanal = "1",
        NomeCanal = "Bradatro",
        UrlApi = url,
        TokenChave = "velho",
        RefreshToken = "r1"
    };

    [Fact]
    public async Task Token_vencido_e_renovado_e_a_leitura_repetida_com_o_novo()
    {
        // Only the refresh carrying "r1" and the read with "Bearer novo" succeed; anything else
        // gets 401, so the first read with the old token is refused.
        using var api = new EndpointLocal((req, corpo) => req.Url.AbsolutePath switch
        {
            "/api/login/refreshToken" when corpo.Contains("\"r1\"") => (200, "{\"token\":\"novo\",\"refreshToken\":\"r2\"}"),
            "/api/admin/empresa/lerConfiguracoes/123" when req.Headers["Authorization"] == "Bearer novo" => (200, "{\"empresaCNPJ\":\"123\"}"),
            _ => (401, "")
        });
        var configuracao = Configuracao(api.Url);
        var cliente = new BradatroApiAdminEmpresaConfiguracaoClient(configuracao);

        var configs = await cliente.LerAsync("123");

        Assert.Equal("123", configs?.EmpresaCNPJ);
        Assert.False(cliente.TemErros());
        Assert.Equal(("novo", "r2"), (configuracao.TokenChave, configuracao.RefreshToken));
        // Expected order: the read with the old token gets 401, then the refresh POST (still sent
        // with the old header), then the same read repeated with the new token.
        Assert.Equal(new[]
        {
            "GET /api/admin/empresa/lerConfiguracoes/123 Bearer velho",
            "POST /api/login/refreshToken Bearer velho",
            "GET /api/admin/empresa/lerConfiguracoes/123 Bearer novo"
        }, api.Recebidas);
    }

    [Fact]
    public async Task Refresh_recusado_faz_o_login_com_as_credenciais_e_a_leitura_repetida()
    {
        // No refresh route exists here, so the refresh gets 401. Only a login whose body carries
        // the user key answers with new tokens, and the read succeeds only after that.
        using var api = new EndpointLocal((req, corpo) => req.Url.AbsolutePath switch
        {
            "/api/login" when corpo.Contains("\"usuario@empresa\"") => (200, "{\"token\":\"novo\",\"refreshToken\":\"r2\"}"),
            "/api/admin/empresa/lerConfiguracoes/123" when req.Headers["Authorization"] == "Bearer novo" => (200, "{\"empresaCNPJ\":\"123\"}"),
            _ => (401, "")
        });
        var configuracao = Configuracao(api.Url);
        configuracao.UsuarioKey = "usuario@empresa";
        configuracao.SenhaSecret = "senha";
        var cliente = new BradatroApiAdminEmpresaConfiguracaoClient(configuracao);

        var configs = await cliente.LerAsync("123");

        Assert.Equal("123", configs?.EmpresaCNPJ);
        // The client's error text is passed as the failure message so a failing run shows why.
        Assert.False(cliente.TemErros(), cliente.ExibeErros());
        Assert.Equal(("novo", "r2"), (configuracao.TokenChave, configuracao.RefreshToken));
    }

    [Fact]
    public async Task Corpo_de_erro_vira_erro_do_cliente_e_a_gravacao_falha()
    {
        // Every request gets 400 with a problem-style body. The test expects the status and the
        // title joined with errors to end up in the client's error text.
        using var api = new EndpointLocal((req, corpo) =>
            (400, "{\"title\":\"CNPJ inválido\",\"status\":400,\"errors\":\"EmpresaCNPJ\"}"));
        var cliente = new BradatroApiAdminEmpresaConfiguracaoClient(Configuracao(api.Url));

        bool gravou = await cliente.AtualizarAsync(new Modelo.API.Bradatro.CalteTorAPI.ConfigsEmpresaCalteTorAPI { EmpresaCNPJ = "1" });

        Assert.False(gravou);
        Assert.True(cliente.TemErros());
        Assert.Contains("Erro 400", cliente.ExibeErros());
        Assert.Contains("CNPJ inválido EmpresaCNPJ", cliente.ExibeErros());
    }

    [Fact]
    public async Task Configuracao_do_banco_que_o_servico_de_boletos_nao_gravou_e_falha()
    {
        // The service answers 200 with the body false; the test expects Result.Falha even though
        // the HTTP status is a success.
        using var api = new EndpointLocal((req, corpo) => req.Url.AbsolutePath == "/api/boleto/GravaConfiguracao" ? (200, "false") : (404, ""));

        var retorno = await new BoletoClient(api.Url + "/").GravaConfiguracaoBancoAsync(new Modelo.Financeiro.ACBRBoletoCedente { BancoCodigo = "341" });

        Assert.Equal(Result.Falha, retorno.Resultado);
    }

    [Fact]
    public async Task Pedidos_do_Mercado_Livre_lidos_em_todas_as_paginas_da_busca()
    {
        // one order a page, two in all: the answer's paging gives the total, the request the offset
        using var api = new EndpointLocal((req, corpo) => req.Url.AbsolutePath == "/orders/search"
            ? (200, $"{{\"results\":[{{\"id\":{1 + int.Parse(req.QueryString["offset"] ?? "0")},\"payments\":[],\"shipping\":{{\"id\":9}}}}]," +
                $"\"paging\":{{\"total\":2,\"offset\":{req.QueryString["offset"] ?? "0"},\"limit\":1}}}}")
            : (404, ""));
        var cliente = new MercadoLivrePedidoClient(new ParametrosConfiguracaoClient { CodigoCanal = "2", NomeCanal = "Mercado Livre", UrlApi = api.Url, TokenChave = "tok", CodigoLoja = "77" });

        await cliente.Listar();

        // each order of the list is then read by its id
        Assert.Contains("GET /orders/1 Bearer tok", api.Recebidas);
        Assert.Contains("GET /orders/2 Bearer tok", api.Recebidas);
    }
}
