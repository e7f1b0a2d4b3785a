/*
 * Extends the CRUD contract for CliFor with lookups by CNPJ or CPF/CNPJ, client code generation,
 * and existence checks on a client's anotações, contacts and addresses. It also adds many listings
 * that share one optional ParametrosPesquisaClifor filter. The listings come in full, summarised,
 * code-only, contact, address and in-use forms, and several have variants that start after a given
 * number and return one through an out long.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface ICliForServico : IServicoCRUDBase<CliFor>
    {
        bool ConsisteCadastraTerritorioCliente(CodigoNomeModelo territorioConsultar);
        /// <summary>
        /// Anotações are identified by an int, while contacts and addresses use string codes.
        /// </summary>
        bool ExisteAnotacao(string codigoCliente, int idAnotacao);
        bool ExisteContato(string codigoCliente, string codigoContato);
        bool ExisteEndereco(string codigoCliente, string codigoEndereco);
        string GeraCodigoCliente();
        CliFor LerPorCNPJ(string cnpj);
        List<CliFor> Listar(ParametrosPesquisaClifor filtros = null);
        List<CliFor> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaClifor filtros = null);
        List<CliforResumido> ListarResumidos(ParametrosPesquisaClifor filtros = null);
        List<string> ListarCodigosClientesAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaClifor filtros = null);
        List<string> ListarCodigosClientes(ParametrosPesquisaClifor filtros = null);
        List<string> ListarGruposPrecosEmUso(ParametrosPesquisaClifor filtros = null);
        /// <summary>
        /// Unlike the other number-based listings here, this one has no out parameter, so it gives
        /// the caller no next number.
        /// </summary>
        List<ClientePdvAPI> ListarPdvAPartirLogg(long ultimoNumeroProcessado);
        List<CodigoNomeModelo> ListarRotasEmUso(ParametrosPesquisaClifor filtros = null);
        List<CliforEndereco> ListarEnderecos(ParametrosPesquisaClifor filtros = null);
        List<CliForContato> ListarContatos(ParametrosPesquisaClifor filtros = null);
        List<CliforContatoImpressao> ListarContatosImpressao(ParametrosPesquisaClifor filtros = null);
        string RetornaCodigoCliente(string cpfCnpj);
        List<RegraNegocio> CarregaDefaultsCadastro();
    }
}
