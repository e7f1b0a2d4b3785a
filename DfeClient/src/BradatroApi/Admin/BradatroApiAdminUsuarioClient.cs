/*
 * Wraps the admin user routes of a remote API on top of BradatroApiBase. The constructor gives the
 * base its read, list, create and update routes, and the base's generic Api*Async helpers make
 * those calls. The email lookup, refresh-token and login-reset methods call ConfiguraClientHttp,
 * build their own URL with RetornaUrlEndpoint and call HttpClientConsultaSemParametroAsync. Every
 * method except GravarAsync, which delegates to two that do, catches exceptions, records them with
 * AdicionaErro under a label naming the method, and returns null or false. Callers must check
 * return values and recorded errors rather than rely on try/catch.
 */
using DfeClient.Canal.Base;
using Modelo.API.Bradatro.CalteTorAPI;
using _Util = Modelo._Util;

namespace DfeClient.BradatroApi.Admin;

public class BradatroApiAdminUsuarioClient : BradatroApiBase<UsuarioCalteTorAPI, UsuarioCalteTorAPI, UsuarioCalteTorAPI, UsuarioCalteTorAPI, bool>
{
    private readonly string endPointConsulta = "api/admin/usuario/ler";
    /// <summary>
    /// exibirInativos=true puts inactive users in the returned list as well, so ExisteAsync also
    /// finds an email that belongs to an inactive user.
    /// </summary>
    private readonly string endPointConsultaLista = "api/admin/usuario/listar?exibirInativos=true";
    private readonly string endPointCadastro = "api/admin/usuario/cadastrar";
    private readonly string endPointAlteracao = "api/admin/usuario/alterar";
    private readonly string endPointRemocao = "";
    private readonly string endpointConsultaPorEmail = "api/admin/usuario/lerPorEmail";
    private readonly string endpointRemoveRefreshToken = "api/admin/usuario/removeRefreshToken";
    private readonly string endpointRemoveTodosRefreshToken = "api/admin/usuario/removeTodosRefreshTokensLogin";
    private readonly string endpointRedefineLogin = "api/admin/usuario/redefineLogin";

    public BradatroApiAdminUsuarioClient(ParametrosConfiguracaoClient configuracao) : base(configuracao, "UsuarioClient")
    {
        // The five base routes are set here, before any method can run. The email, refresh-token
        // and login routes stay in private fields and are resolved on each call.
        this.EndPointConsulta = endPointConsulta;
        EndPointConsultaLista = endPointConsultaLista;
        EndPointCadastro = endPointCadastro;
        EndPointAlteracao = endPointAlteracao;
        EndPointRemocao = endPointRemocao;
    }

    /// <summary>
    /// Updates when Id is above zero and inserts otherwise, so Id 0 or a negative Id creates a new
    /// user. The update branch returns what AtualizarAsync reports. The insert branch does not look
    /// at the returned object and takes its result from TemErros(null) after the call.
    /// </summary>
    public async Task<bool> GravarAsync(UsuarioCalteTorAPI usuario)
    {
        var existe = usuario.Id > 0;
        var sucesso = false;
        if (existe)
        {
            sucesso = await AtualizarAsync(usuario);
        }
        else
        {
            await InserirAsync(usuario);
            if ((usuario == null) || (TemErros(null)))
                sucesso = false;
            else
                sucesso = true;
        }
        return sucesso;
    }
    /// <summary>
    /// Returns the object that ApiInsereAsync gives back. On an exception it records the error
    /// under "InserirAsync" and returns null.
    /// </summary>
    public async Task<UsuarioCalteTorAPI?> InserirAsync(UsuarioCalteTorAPI usuario)
    {
        var idErro = "InserirAsync";
        try
        {
            return await ApiInsereAsync(usuario);
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null;
        }
    }
    public async Task<bool> AtualizarAsync(UsuarioCalteTorAPI usuario)
    {
        var idErro = "AtualizarAsync";
        try
        {
            // The parameter is replaced with the API's reply. Only a non-null reply counts as
            // success.
            usuario = await ApiAtualizaAsync(usuario);
            if (usuario == null)
                return false;
            else
                return true;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }
    public async Task<List<UsuarioCalteTorAPI>?> ListarAsync()
    {
        var idErro = "ListarAsync";
        try
        {
            return await ApiConsultaListaAsync();
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null;
        }
    }
    public async Task<UsuarioCalteTorAPI?> LerAsync(int idUsuario)
    {
        var idErro = $"LerAsync {idUsuario}";
        // Only zero is rejected before the request. Any other value, negative included, goes out
        // as text; for example, 42 becomes the key "42" for ApiConsultaAsync.
        if (idUsuario == 0)
        {
            AdicionaErro("O codigo do usuário não pode ser zero.", idErro);
            return null;
        }
        try
        {
            return await ApiConsultaAsync(idUsuario.ToString());
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null;
        }
    }
    public async Task<UsuarioCalteTorAPI?> LerPorEmailAsync(string emailUsuario)
    {
        var idErro = $"LerPorEmailAsync {emailUsuario}";
        if (_Util.Util.StringVaziaNulaEmBranco(emailUsuario))
        {
            AdicionaErro("O email do usuário não pode ser nulo ou em branco.", idErro);
            return null;
        }
        try
        {
            ConfiguraClientHttp();
            // The email is added to the route's URL as one more path segment, not as a query
            // parameter.
            var urlEndpoint = RetornaUrlEndpoint(endpointConsultaPorEmail) + $"/{emailUsuario}";
            var retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);
            // The reply is deserialized straight into one UsuarioCalteTorAPI, despite the local's
            // name.
            var listaConverter = await DeserealizaRespostaApiAsync<UsuarioCalteTorAPI>(retornoHttp);
            return listaConverter;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null;
        }
    }
    public async Task<bool> ExisteAsync(string emailUsuario)
    {
        var idErro = $"ExisteAsync {emailUsuario}";

        if (_Util.Util.StringVaziaNulaEmBranco(emailUsuario))
        {
            AdicionaErro("O email do usuário não pode ser nulo ou em branco.", idErro);
            return false;
        }
        try
        {
            // Downloads the whole user list and compares EMail with ordinal, case-sensitive
            // equality; any match returns true. When the list call fails, ListarAsync has already
            // recorded the error, so here failure reads as false, the same as no match.
            var listaUsuarios = await ListarAsync();
            if (listaUsuarios == null)
                return false;
            else
                return (listaUsuarios.FindLastIndex(x => x.EMail == emailUsuario) > -1);
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }

    }

    public async Task<bool> RemoveRefreshToken(string emailUsuario)
    {
        var idErro = $"RemoveRefreshToken {emailUsuario}";
        if (_Util.Util.StringVaziaNulaEmBranco(emailUsuario))
        {
            AdicionaErro("O email do usuário não pode ser nulo ou em branco.", idErro);
            return false;
        }
        try
        {
            ConfiguraClientHttp();
            var urlEndpoint = RetornaUrlEndpoint(endpointRemoveRefreshToken) + $"/{emailUsuario}";
            var retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);
            // The reply is deserialized as a string but its value is never used. The method
            // returns true whenever neither the request nor this step threw.
            var listaConverter = await DeserealizaRespostaApiAsync<string>(retornoHttp);
            return true;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }

    public async Task<bool> RemoveTodosRefreshToken()
    {
        var idErro = "RemoveTodosRefreshToken";
        
        try
        {
            ConfiguraClientHttp();
            // The ?? "" stops a null URL from reaching the request. This route takes no email
            // segment.
            var urlEndpoint = RetornaUrlEndpoint(endpointRemoveTodosRefreshToken) ?? "";
            var retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);
            var listaConverter = await DeserealizaRespostaApiAsync<string>(retornoHttp);
            return true;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }

    /// <summary>
    /// Unlike the other email methods, this one does not check the email for blank before putting
    /// it into the URL.
    /// </summary>
    public async Task<bool> RedefineLogin(string emailUsuario)
    {
        var idErro = $"RemoveTodosRefreshToken {emailUsuario}";

        try
        {
            ConfiguraClientHttp();
            var urlEndpoint = RetornaUrlEndpoint(endpointRedefineLogin) + $"/{emailUsuario}";
            var retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);
            var listaConverter = await DeserealizaRespostaApiAsync<object>(retornoHttp);
            return true;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }
}
