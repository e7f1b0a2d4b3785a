/*
 * Reads and updates one user's settings through the admin API using BradatroApiBase. Only the read
 * route and the update route are filled in; the list, create and remove routes are empty strings.
 * Both methods catch exceptions, record them with AdicionaErro and return null or false. With this
 * generic setup, the base update helper returns a bool instead of an object.
 */
using DfeClient.Canal.Base;
using Modelo.API.Bradatro.CalteTorAPI;
using _Util = Modelo._Util;

namespace DfeClient.BradatroApi.Admin;

public class BradatroApiAdminUsuarioConfigClient : BradatroApiBase<ConfigsUsuarioCalteTorAPI, ConfigsUsuarioCalteTorAPI, ConfigsUsuarioCalteTorAPI, bool, bool>
{
    private readonly string endPointConsulta = "api/admin/usuario/lerConfiguracoes";
    private readonly string endPointConsultaLista = "";
    private readonly string endPointCadastro = "";
    private readonly string endPointAlteracao = "api/admin/usuario/alterarConfiguracoes";
    private readonly string endPointRemocao = "";

    public BradatroApiAdminUsuarioConfigClient(ParametrosConfiguracaoClient configuracao) : base(configuracao, "UsuarioConfiguracaoClient")
    {
        this.EndPointConsulta = endPointConsulta;
        EndPointConsultaLista = endPointConsultaLista;
        EndPointCadastro = endPointCadastro;
        EndPointAlteracao = endPointAlteracao;
        EndPointRemocao = endPointRemocao;
    }

    public async Task<bool> AtualizarAsync(ConfigsUsuarioCalteTorAPI configuracaoUsuario)
    {
        var idErro = "AtualizarAsync";
        try
        {
            // The bool from ApiAtualizaAsync is passed straight through; an exception becomes
            // false.
            return await ApiAtualizaAsync(configuracaoUsuario);
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return false;
        }
    }
    public async Task<ConfigsUsuarioCalteTorAPI?> LerAsync(string emailUsuario)
    {
        var idErro = $"LerAsync {emailUsuario}";
        if (_Util.Util.StringVaziaNulaEmBranco(emailUsuario))
        {
            AdicionaErro("O codigo do usuário não pode ser nulo ou vazio.", idErro);
            return null;
        }
        try
        {
            // The email itself is the key passed to ApiConsultaAsync. A blank email is rejected
            // earlier, with no request sent.
            return await ApiConsultaAsync(emailUsuario);
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null;
        }
    }
}
