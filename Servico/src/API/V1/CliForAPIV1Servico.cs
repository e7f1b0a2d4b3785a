/*
 * Exposes client registration and lookup to version 1 of the API on top of the client cadastro
 * service, converting between API person, address and contact models and the internal client
 * record. The constructor loads per-company default codes and builds one shared search filter:
 * unrestricted for administrators, limited to the user's own seller code otherwise, and
 * active-only in both cases. Every listing reuses that filter. The CNPJ-based lookups work on a
 * copy of it, so the shared instance is never changed. Errors from the inner service are copied
 * into this class's notifications. Each public method reports failure by returning null, and an
 * empty list means no data.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo;
using Modelo._Util;
using Persistencia.Configuracao;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servico.API.V1
{
    /// <summary>
    /// Most methods follow one pattern: check permission, call the client service, copy its errors
    /// into Notificacoes, and return null on any error or exception. Callers must check
    /// Notificacoes to tell a failure from a null that only means "not found".
    /// </summary>
    public class CliForAPIV1Servico : Base.ServicoBradatroAPIBase<Modelo.API.V1.PessoaAPI, Modelo.Cadastro.CliFor>, ICliForAPIV1Servico, Base.IServicoAPIBase<Modelo.API.V1.PedidoAPI, Modelo.Cadastro.CliFor>
    {
        /// <summary>
        /// Inner cadastro service that does the reads and writes. Its own Notificacoes must be
        /// checked after each call, because its errors are not thrown.
        /// </summary>
        private readonly ICliForServico servicoCliFor;
        /// <summary>
        /// Shared search filter built once in the constructor. Methods that add conditions
        /// duplicate it first so the restriction to the user's seller and active clients is not
        /// changed for later calls.
        /// </summary>
        private readonly Modelo.Pesquisa.ParametrosPesquisaClifor parametrosPesquisa;

        /// <summary>
        /// Fallback codes used when CarregaDefaults returns early without access or hits an
        /// exception. When the company has no stored value, CarregaDefaults uses these same
        /// literals again.
        /// </summary>
        private string codigoCarteira = "0001";
        private string codigoCategoriaCredito = "001";
        private string codigoTabelaPreco = "PC1";
        private string codigoGrupoImposto = "IM11";
        /// <summary>
        /// Stays empty unless CarregaDefaults runs with access; the CentroCusto overload of
        /// Cadastra copies it into the new client's seller code and name.
        /// </summary>
        private string codigoVendedor = "";
        /// <summary>
        /// Territory code used only by the CentroCusto overload of Cadastra; when empty or
        /// rejected, the client gets no territory from that overload.
        /// </summary>
        private string codigoTerritorio = "";

        public CliForAPIV1Servico(Servico.Cadastro.ICliForServico cliForServico,
                IHttpContextAccessor httpContextAccessor,
                IConfiguration configuration,
                Servico.Cadastro.ILoggServico loggServico) : 
            base("FmClifor", httpContextAccessor, configuration, loggServico, true, false, false)
        {
            servicoCliFor = cliForServico;

            // Runs before parametrosPesquisa is assigned, so CarregaDefaults cannot rely on the
            // search filter.
            CarregaDefaults();
            // The role is compared as the enum member's name string. Any other role, or a missing
            // one, takes the restricted branch.
            if (UsuarioContexto.Funcao == Modelo.API.Bradatro.CalteTorAPI.Enums.EnumRegraAcesso.Administrador.ToString())
            {
                parametrosPesquisa = new Modelo.Pesquisa.ParametrosPesquisaClifor();
            }
            else
            {
                // Non-administrators only see clients whose seller code equals their own user
                // code. The Cadastra overload for PessoaAPI and CadastraPessoaAPI read the seller
                // code back from this filter.
                parametrosPesquisa = Modelo.Pesquisa.ParametrosPesquisaClifor.FIltrarPorCodigoVendedor(UsuarioContexto.Codigo, Modelo._Util.Enums.EnumSQLClausulaOperador.Equals);
            }

            // Applied on both branches, so every listing and lookup in this class sees only active
            // clients.
            parametrosPesquisa.FiltrarSomenteAtivos();
        }


        /// <summary>
        /// Reads the company's stored default codes, keyed by the context company's CNPJ, into the
        /// fields. Each code falls back to its literal when nothing is stored. Exceptions are
        /// turned into a notification, so the constructor never fails because of this step.
        /// </summary>
        public void CarregaDefaults()
        {
            string metodo = "CarregaDefaults";
            try
            {
                //pode acessar
                if (!PodeAcessar()) return;

                // The seller code comes from the logged-in user's code, not from a stored setting.
                codigoVendedor = UsuarioContexto.Codigo;

                codigoCarteira = MemoriaApiDAL.ObterConteudo("Clifor", "Carteira", EmpresaContexto.CNPJ) ?? "0001";
                codigoCategoriaCredito = MemoriaApiDAL.ObterConteudo("Clifor", "CategoriaCredito", EmpresaContexto.CNPJ) ?? "001";
                codigoTabelaPreco = MemoriaApiDAL.ObterConteudo("Clifor", "GrupoPreco", EmpresaContexto.CNPJ) ?? "PC1";
                codigoGrupoImposto = MemoriaApiDAL.ObterConteudo("Clifor", "GrupoImposto", EmpresaContexto.CNPJ) ?? "IM11";
                // The territory fallback is the same literal used for the tax group default.
                codigoTerritorio = MemoriaApiDAL.ObterConteudo("Clifor", "Territorio", EmpresaContexto.CNPJ) ?? "IM11";
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
            }
        }

        /// <summary>
        /// Registers a new client from an API person. Codes the caller left blank are filled from
        /// the defaults, and codes the caller sent are kept. Returns the included record with its
        /// final code, or null with a notification.
        /// </summary>
        public Modelo.Cadastro.CliFor Cadastra(Modelo.API.V1.PessoaAPI pessoa)
        {
            string metodo = "Cadastra";

            try
            {
                // Either include or alter permission is enough to proceed.
                if (!PodeIncluir() && !PodeAlterar()) return null;

                // This local shadows the codigoVendedor field. The seller comes from the first
                // value of the constructor's seller filter, not from CarregaDefaults, and a filter
                // with no values gives null.
                string? codigoVendedor = parametrosPesquisa.Vendedor.Valores.Count > 0 ? parametrosPesquisa.Vendedor.Valores[0] : null;

                if (pessoa == null || Util.StringVaziaNulaEmBranco(codigoVendedor))
                {
                    Notificacoes.AdicionaErro("Parametros PESSOA e CODIGOVENDEDOR devem ser informados.");
                    return null;
                }

                // A non-blank code returned for the CPF/CNPJ means the client already exists, so
                // the call stops instead of creating a duplicate.
                string codigoCliente = servicoCliFor.RetornaCodigoCliente(pessoa.CPFCNPJ);
                if (!Util.StringVaziaNulaEmBranco(codigoCliente))
                {
                    Notificacoes.AdicionaErro($"Cliente já cadastrado com a ID {codigoCliente}");
                    return null;
                }
                // The lookup above can also fail by leaving errors on the inner service instead of
                // returning a code, so those errors are checked separately.
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros);
                    return null;
                }

                // Both notification lists are cleared here so leftover errors cannot make the
                // later TemErros checks abort the insert. That includes errors from
                // CarregaDefaults during construction.
                Notificacoes.LimpaErros();
                servicoCliFor.Notificacoes.LimpaErros();

                // Explicit conversion from the API person model to the internal client record.
                Modelo.Cadastro.CliFor cliente = (Modelo.Cadastro.CliFor)pessoa;

                string codigoCentroCusto = codigoVendedor;
                string nomeCentroCusto = codigoVendedor;

                // Both the code and the name of the seller are set to the seller code, so the
                // record carries no separate seller name.
                cliente.Vendedor.Codigo = codigoVendedor;
                cliente.Vendedor.Nome = codigoVendedor;

                // Example: a blank Codigo gets a newly generated one, while a sent Codigo is kept
                // as given.
                cliente.Codigo = Util.StringVaziaNulaEmBranco(cliente.Codigo) ? servicoCliFor.GeraCodigoCliente() : cliente.Codigo;

                // The client is made its own centralizing client.
                cliente.CodCentralizadora = cliente.Codigo;

                // When the municipality code is missing, it is looked up from city and state. A
                // blank result or a lookup error stops the registration.
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(cliente.Secundario.CodigoMunicipio))
                {
                    Servico.Cadastro.MunicipioServico mServico = new Servico.Cadastro.MunicipioServico(NomeClasse);

                    string codigoMunicipio = mServico.ConsultarCodigo(cliente.Secundario.Cidade, cliente.Secundario.Estado);

                    if (Util.StringVaziaNulaEmBranco(codigoMunicipio) || mServico.Notificacoes.TemErros())
                    {
                        Notificacoes.AdicionaErro(mServico.Notificacoes.ExibeErros, metodo);
                        return null;
                    }

                    cliente.Secundario.CodigoMunicipio = codigoMunicipio;
                }

                // Each code below is replaced by the company default only when blank, so codes
                // sent in the request take priority.
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(cliente.CodCarteira))
                {
                    cliente.CodCarteira = this.codigoCarteira;
                }
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(cliente.CodCatCredito))
                {
                    cliente.CodCatCredito = this.codigoCategoriaCredito;
                }
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(cliente.CodGrupoPreco))
                {
                    cliente.CodGrupoPreco = this.codigoTabelaPreco;
                }
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(cliente.CodGrupoImposto))
                {
                    cliente.CodGrupoImposto = this.codigoGrupoImposto;
                }
                // The territory uses the seller code as both code and name. It is set only when
                // the service's territory check returns true; otherwise CodTerritorio stays blank
                // and registration continues unless that check left errors.
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(cliente.CodTerritorio))
                {
                    Modelo.Configuracao.CodigoNomeModelo codigoNomeModelo = new Modelo.Configuracao.CodigoNomeModelo(codigoCentroCusto, nomeCentroCusto);
                    if (servicoCliFor.ConsisteCadastraTerritorioCliente(codigoNomeModelo))
                    {
                        cliente.CodTerritorio = codigoCentroCusto;
                    }
                }

                // Catches errors left by the territory check before the insert is attempted.
                if (servicoCliFor.Notificacoes.TemErros()) return null;

                servicoCliFor.Incluir(cliente);

                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro($"Erro ao cadastrar cliente. {servicoCliFor.Notificacoes.ExibeErros}.", metodo, cliente);
                    return null;
                }
                // After Incluir, a blank Codigo is treated as a failed insert even when the
                // service reported no error.
                if (Util.StringVaziaNulaEmBranco(cliente.Codigo))
                {
                    Notificacoes.AdicionaErro("A inclusão do cliente não retornou o código.", metodo, cliente);
                    return null;
                }
                return cliente;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }


        /// <summary>
        /// Registers a new client from a cost-centre payload. Unlike the PessoaAPI overload, it
        /// overwrites the wallet, credit, price and tax codes with the defaults, and it takes the
        /// seller and territory from the fields loaded by CarregaDefaults.
        /// </summary>
        public Modelo.Cadastro.CliFor Cadastra(Modelo.API.V1.Cadastro.CentroCustoAPI centroCusto)
        {
            string metodo = "Cadastra";

            try
            {
                if (!PodeIncluir() && !PodeAlterar()) return null;

                if (centroCusto == null)
                {
                    Notificacoes.AdicionaErro("CentroCusto nulo.");
                    return null;
                }
                // Both messages are collected before returning, so a caller missing both fields
                // sees both errors at once.
                if (Util.StringVaziaNulaEmBranco(centroCusto.ClienteCNPJ)) Notificacoes.AdicionaErro("Cnpj do cliente não informado");
                if (Util.StringVaziaNulaEmBranco(centroCusto.ClienteNome)) Notificacoes.AdicionaErro("Nome do cliente não informado");
                if (TemErros()) return null;

                string codigoCliente = servicoCliFor.RetornaCodigoCliente(centroCusto.ClienteCNPJ);
                if (!Util.StringVaziaNulaEmBranco(codigoCliente))
                {
                    Notificacoes.AdicionaErro($"Cliente já cadastrado com a ID {codigoCliente}");
                    return null;
                }
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros);
                    return null;
                }

                Notificacoes.LimpaErros();
                servicoCliFor.Notificacoes.LimpaErros();

                // Static conversion supplied by the cost-centre model builds the base client
                // record.
                Modelo.Cadastro.CliFor cliente = Modelo.API.V1.Cadastro.CentroCustoAPI.ConverteParaCliFor(centroCusto);

                cliente.Vendedor.Codigo = this.codigoVendedor;
                cliente.Vendedor.Nome = this.codigoVendedor;

                // The code comes from the payload's ClienteCodigo, or a new one is generated when
                // that is blank. It is then copied to the secondary data and to the centralizing
                // code.
                cliente.Codigo = Util.StringVaziaNulaEmBranco(centroCusto.ClienteCodigo) ? servicoCliFor.GeraCodigoCliente() : centroCusto.ClienteCodigo;
                cliente.Secundario.Id = cliente.Codigo;
                cliente.CodCentralizadora = cliente.Codigo;

                // Here a failed municipality lookup only adds a notification, and the blank code
                // is still assigned. Whether registration stops then depends on later checks.
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(cliente.Secundario.CodigoMunicipio))
                {
                    Servico.Cadastro.MunicipioServico mServico = new Servico.Cadastro.MunicipioServico(NomeClasse);

                    string codigoMunicipio = mServico.ConsultarCodigo(cliente.Secundario.Cidade, cliente.Secundario.Estado);

                    if (Util.StringVaziaNulaEmBranco(codigoMunicipio) || mServico.Notificacoes.TemErros())
                    {
                        Notificacoes.AdicionaErro(mServico.Notificacoes.ExibeErros, metodo);
                    }

                    cliente.Secundario.CodigoMunicipio = codigoMunicipio;
                }

                // Assigned unconditionally, so whatever the converted record held for these codes
                // is replaced.
                cliente.CodCarteira = this.codigoCarteira;
                cliente.CodCatCredito = this.codigoCategoriaCredito;
                cliente.CodGrupoPreco = this.codigoTabelaPreco;
                cliente.CodGrupoImposto = this.codigoGrupoImposto;
                // The company territory default is used as both code and name, and it is set only
                // when the service's territory check accepts it.
                Modelo.Configuracao.CodigoNomeModelo codigoNomeEmpresa = new Modelo.Configuracao.CodigoNomeModelo(codigoTerritorio, codigoTerritorio);
                if (servicoCliFor.ConsisteCadastraTerritorioCliente(codigoNomeEmpresa))
                {
                    cliente.CodTerritorio = codigoTerritorio;
                }

                // Only the inner service's errors are checked before the insert.
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro($"Erro ao converter cliente. {servicoCliFor.Notificacoes.ExibeErros}", metodo);
                    return null;
                }

                servicoCliFor.Incluir(cliente);
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro($"Erro ao cadastrar cliente. {servicoCliFor.Notificacoes.ExibeErros}.", metodo, cliente);
                    return null;
                }
                if (Util.StringVaziaNulaEmBranco(cliente.Codigo))
                {
                    Notificacoes.AdicionaErro("A inclusão do cliente não retornou o código.", metodo, cliente);
                    return null;
                }

                return cliente;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Reads one client record by CNPJ straight from the cadastro service, without the shared
        /// filter. Exceptions become a notification and a null result.
        /// </summary>
        public Modelo.Cadastro.CliFor LerCliforPorCPNPJ(string cnpj)
        {
            string metodo = "LerCliforPorCPNPJ";
            try
            {
                return servicoCliFor.LerPorCNPJ(cnpj);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Reads one client record by code straight from the cadastro service, without the shared
        /// filter. Exceptions become a notification and a null result.
        /// </summary>
        public Modelo.Cadastro.CliFor LerClifor(string codigo)
        {
            string metodo = "LerClifor";
            try
            {
                return servicoCliFor.Ler(codigo);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Finds a client by CNPJ within the user's visible, active clients and returns it as an
        /// API person.
        /// </summary>
        public Modelo.API.V1.PessoaAPI LerPorCNPJ(string cnpj)
        {
            string metodo = "LerPorCNPJ";

            try
            {
                if (!PodeAcessar()) return null;

                if (Util.StringVaziaNulaEmBranco(cnpj))
                {
                    Notificacoes.AdicionaErro("Parametro CNPJ deve ser especificado.", metodo);
                    return null;
                }

                // Copying the shared filter keeps this CNPJ condition from leaking into later
                // listings on the same instance.
                Modelo.Pesquisa.ParametrosPesquisaClifor parametros = Modelo._Util.Util.DuplicaObjeto<Modelo.Pesquisa.ParametrosPesquisaClifor>(parametrosPesquisa);
                parametros.FiltrarPorCNPJCliente(cnpj, Modelo._Util.Enums.EnumSQLClausulaOperador.Equals);
                List<Modelo.Cadastro.CliFor> clientes = servicoCliFor.Listar(parametros);
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                // No match gives null without a notification, which callers can tell apart from a
                // failure by checking Notificacoes.
                if (clientes == null || clientes.Count == 0) return null;

                // Only the first match is returned when several records share the CNPJ.
                return (Modelo.API.V1.PessoaAPI)clientes[0];
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Lists clients as API persons, using the caller's filter when given and the shared filter
        /// otherwise. It also returns the current log mark for later incremental reads.
        /// </summary>
        public List<Modelo.API.V1.PessoaAPI> Listar(out long ultimoNumeroAtualizar, Modelo.Pesquisa.ParametrosPesquisaClifor parametrosPesquisa = null)
        {
            string metodo = "Listar";
            // Set to zero first so that early returns still assign the out parameter.
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                // The parameter shadows the field, so this. is needed to fall back to the shared
                // filter.
                if (parametrosPesquisa == null) parametrosPesquisa = this.parametrosPesquisa;
                
                // The log mark is read before the query. Callers can pass it later to
                // ListarAPartirLogg as ultimoNumeroProcessado.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                List<Modelo.Cadastro.CliFor> lista = servicoCliFor.Listar(parametrosPesquisa);
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                // A null list from the service becomes an empty result, keeping null for errors
                // and missing permission.
                if (lista == null) return new List<Modelo.API.V1.PessoaAPI>();
                List<Modelo.API.V1.PessoaAPI> resultado = lista.Select(x=> (Modelo.API.V1.PessoaAPI)x).ToList();

                return resultado;

            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Incremental listing: returns the clients the service finds from the given log number
        /// onward, filtered by the shared filter, and the new mark to store for the next call.
        /// </summary>
        public List<Modelo.API.V1.PessoaAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string metodo = "ListarAPartirLogg";
            // Starting from the caller's own mark means an early return leaves it unchanged, so no
            // records are skipped on the next call.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                List<Modelo.Cadastro.CliFor> lista = servicoCliFor.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, parametrosPesquisa);

                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                if (lista == null) return new List<Modelo.API.V1.PessoaAPI>();
                List<Modelo.API.V1.PessoaAPI> resultado = lista.Select(x => (Modelo.API.V1.PessoaAPI)x).ToList();

                return resultado;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Returns the summarised client list under the shared filter. An empty list means no data,
        /// and null means an error or no access.
        /// </summary>
        public List<Modelo.Cadastro.CliforResumido> ListarResumidos()
        {
            string metodo = "ListarResumidos";

            try
            {
                if (!PodeAcessar()) return null;

                List<Modelo.Cadastro.CliforResumido> lista = servicoCliFor.ListarResumidos(parametrosPesquisa);
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                return lista ?? new List<Modelo.Cadastro.CliforResumido>() ;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Lists the codes of active clients visible to the user, working on a copy of the shared
        /// filter.
        /// </summary>
        public List<string> ListarCodigosAtivos()
        {
            string metodo = "ListarCodigosAtivos";

            try
            {
                Modelo.Pesquisa.ParametrosPesquisaClifor parametros = Modelo._Util.Util.DuplicaObjeto<Modelo.Pesquisa.ParametrosPesquisaClifor>(parametrosPesquisa);
                // The active-only condition is already set in the constructor and is applied again
                // on the copy.
                parametros.FiltrarSomenteAtivos();
                List<string> lista = servicoCliFor.ListarCodigosClientes(parametros);
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                if (lista == null) return new List<string>();

                return lista;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Lists the routes used by the clients the shared filter selects, as code and name pairs.
        /// A null from the service becomes an empty list.
        /// </summary>
        public List<Modelo.Configuracao.CodigoNomeModelo> ListarRotasEmUso()
        {
            string metodo = "ListarRotasEmUso";

            try
            {
                List<Modelo.Configuracao.CodigoNomeModelo> lista = servicoCliFor.ListarRotasEmUso(parametrosPesquisa);
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                if (lista == null) return new List<Modelo.Configuracao.CodigoNomeModelo>();

                return lista;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Lists the addresses of the client with the given CNPJ, limited to the user's visible,
        /// active clients.
        /// </summary>
        public List<Modelo.API.V1.EnderecoAPI> ListarEnderecos(string cnpj)
        {
            string metodo = "ListarEnderecos";

            // This check runs outside the try, so a blank CNPJ is rejected before any copying or
            // querying.
            if (Util.StringVaziaNulaEmBranco(cnpj))
            {
                Notificacoes.AdicionaErro("Parametro CNPJ não pode ser nulo ou em branco.");
                return null;
            }

            try
            {
                Modelo.Pesquisa.ParametrosPesquisaClifor parametros = Modelo._Util.Util.DuplicaObjeto<Modelo.Pesquisa.ParametrosPesquisaClifor>(parametrosPesquisa);
                parametros.FiltrarPorCNPJCliente(cnpj, Modelo._Util.Enums.EnumSQLClausulaOperador.Equals);
                List<Modelo.Cadastro.CliforEndereco> lista = servicoCliFor.ListarEnderecos(parametros);
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                if (lista == null || lista.Count == 0) return new List<Modelo.API.V1.EnderecoAPI>();
                // Each address record is mapped by EnderecoAPI.Converte, not by a cast.
                List<Modelo.API.V1.EnderecoAPI> resultado = lista.Select(x => (Modelo.API.V1.EnderecoAPI.Converte(x))).ToList();

                return resultado;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Lists the contacts of the client with the given CNPJ, limited by the copied shared
        /// filter, and casts each record to the API contact model.
        /// </summary>
        public List<Modelo.API.V1.ContatoAPI> ListarContatos(string cnpj)
        {
            string metodo = "ListarContatos";

            if (Util.StringVaziaNulaEmBranco(cnpj))
            {
                Notificacoes.AdicionaErro("Parametro CNPJ não pode ser nulo ou em branco.");
                return null;
            }

            try
            {
                Modelo.Pesquisa.ParametrosPesquisaClifor parametros = Modelo._Util.Util.DuplicaObjeto<Modelo.Pesquisa.ParametrosPesquisaClifor>(parametrosPesquisa);
                parametros.FiltrarPorCNPJCliente(cnpj, Modelo._Util.Enums.EnumSQLClausulaOperador.Equals);
                List<Modelo.Cadastro.CliForContato> lista = servicoCliFor.ListarContatos(parametros);
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                if (lista == null || lista.Count == 0) return new List<Modelo.API.V1.ContatoAPI>();
                List<Modelo.API.V1.ContatoAPI> resultado = lista.Select(x => (Modelo.API.V1.ContatoAPI)x).ToList();

                return resultado;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }


        /// <summary>
        /// Lists the price groups used by the clients the shared filter selects. A null from the
        /// service becomes an empty list.
        /// </summary>
        public List<string> ListarGruposPrecosEmUso()
        {
            string metodo = "ListarGruposPrecosEmUso";

            try
            {
                List<string> lista = servicoCliFor.ListarGruposPrecosEmUso(parametrosPesquisa);
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                if (lista == null) return new List<string>();

                return lista;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }


        /// <summary>
        /// Registers a client from an API person and returns it converted back to the API model, or
        /// null on any error.
        /// </summary>
        public Modelo.API.V1.PessoaAPI CadastraPessoaAPI(Modelo.API.V1.PessoaAPI pessoa)
        {
            // The null-conditional keeps building this label from throwing when pessoa is null, so
            // the null check below can report it.
            string metodo = "CadastraPessoaAPI" + $"-CliCPFCNPJ:{pessoa?.CPFCNPJ}";
            try
            {
                if (!PodeIncluir() && !PodeAlterar()) return null;

                // The same seller and null checks run inside Cadastra. Repeating them here only
                // returns earlier.
                string? codigoVendedor = parametrosPesquisa.Vendedor.Valores.Count > 0 ? parametrosPesquisa.Vendedor.Valores[0] : null;

                if (pessoa == null || Util.StringVaziaNulaEmBranco(codigoVendedor))
                {
                    Notificacoes.AdicionaErro("Parametros PESSOA e CODIGOVENDEDOR devem ser informados.");
                    return null;
                }

                Modelo.Cadastro.CliFor clifor = Cadastra(pessoa);

                // Any error left in this class's notifications makes the call return null, even
                // when Cadastra produced a record.
                if (Notificacoes.TemErros())
                {
                    return null;
                }
                if (clifor == null) return null;

                return (Modelo.API.V1.PessoaAPI)clifor;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Resolves the client of an order: it finds the client by destination CPF/CNPJ or by the
        /// destination's code, registers it when missing, and returns the existing record
        /// otherwise. pedidoAPI must not be null, because the label below is built before the try.
        /// </summary>
        public Modelo.Cadastro.CliFor RetornaCadastraCliForPedidoAPI(Modelo.API.V1.PedidoAPI pedidoAPI)
        {
            string metodo = "RetornaCadastraCliForPedidoAPI" + $"-Pedido:{pedidoAPI.Id}-Data:{pedidoAPI.DataLiberacao}-CliCPFCNPJ:{pedidoAPI.DestinatarioCNPJCPF}-Valor:{pedidoAPI.Valor}";
            try
            {
                if (!PodeIncluir() && !PodeAlterar()) return null;

                // Both notification lists are cleared so errors from earlier calls do not make
                // this lookup fail.
                Notificacoes.LimpaErros();
                servicoCliFor.Notificacoes.LimpaErros();

                // This placeholder record is attached to error notifications as context, and it is
                // replaced on every path that returns a client.
                Modelo.Cadastro.CliFor retorno = new Modelo.Cadastro.CliFor();
                Modelo.Cadastro.CliFor cliforExistente = null;

                // The CPF/CNPJ takes precedence. The destination's code is used only when no
                // CPF/CNPJ was sent, and with neither the client is treated as not found.
                if (!Util.StringVaziaNulaEmBranco(pedidoAPI.DestinatarioCNPJCPF))
                {
                    cliforExistente = servicoCliFor.LerPorCNPJ(pedidoAPI.DestinatarioCNPJCPF);
                }

                else if (pedidoAPI.Destinatario != null && !Util.StringVaziaNulaEmBranco(pedidoAPI.Destinatario.Codigo))
                {
                    cliforExistente = servicoCliFor.Ler(pedidoAPI.Destinatario.Codigo);
                }

                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros ?? "", metodo, retorno);
                    return null;
                }

                // A missing client is registered only when the order carries destination data.
                // Example: an unknown CPF/CNPJ with Destinatario null ends with a "not registered"
                // error and null.
                if (cliforExistente == null)
                {
                    if (pedidoAPI.Destinatario != null)
                    {
                        retorno = Cadastra(pedidoAPI.Destinatario);
                    }
                    else
                    {
                        Notificacoes.AdicionaErro("Cliente " + pedidoAPI.DestinatarioCNPJCPF + " não cadastrado no sistema. Campo Destinatario enviado como nulo.", metodo, retorno);
                        return null;
                    }
                }

                else
                {
                    // With destination data present, the existing record goes through
                    // AtualizaCliForPedidoAPI, which needs alter permission. Without that data,
                    // the stored record is returned as read.
                    if (pedidoAPI.Destinatario != null) retorno = AtualizaCliForPedidoAPI(pedidoAPI, cliforExistente);
                    else retorno = cliforExistente;
                }

                return retorno;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Returns the registered client as given when the user may alter records, and null
        /// otherwise. An existing client sent with destination data therefore resolves to null for
        /// users without alter permission.
        /// </summary>
        public Modelo.Cadastro.CliFor AtualizaCliForPedidoAPI(Modelo.API.V1.PedidoAPI pedidoAPI, Modelo.Cadastro.CliFor cadastrado)
        {
            if (!PodeAlterar()) return null;

            return cadastrado;
        }



    }
}
