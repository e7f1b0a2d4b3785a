/*
 * Serves customer/supplier records by putting ServicoCRUDBase overrides and a set of public
 * queries on top of static CliforDAL calls. Most public methods follow one pattern: check a
 * permission (PodeAcessar, PodeIncluir or PodeAlterar), check the inputs, call the DAL, and turn
 * any exception into a notification with a null or false result. The instance's Notificacoes
 * collects errors across calls, and some methods read TemErros before going on, so errors left by
 * an earlier call on the same instance can change a later result. The log-based listings set their
 * out position to the input first, and the territory method copies a child service's errors into
 * this service's notifications.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Modelo._Util;
using Persistencia;
using Persistencia.Base;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using Servico.Base;

namespace Servico.Cadastro
{
    /// <summary>
    /// Customer/supplier service built on CliforDAL. Most public reads check PodeAcessar first and
    /// return null or false on denial.
    /// </summary>
    public class CliForServico : ServicoCRUDBase<CliFor>, ICliForServico
    {
        /// <summary>
        /// The base gets a CliforDAL instance, but the overrides below call CliforDAL through
        /// static members. The three flags are the same as in the other cadastro services.
        /// </summary>
        public CliForServico(string tela = "FmClifor")
            : base(tela, new CliforDAL(), true, false, false)
        {

        }



        /// <summary>
        /// An empty string from Consistir means the record is valid. Any other text is added as one
        /// error without a function label, while the catch path does add "Valida". A null result
        /// would throw at Equals and be reported through the catch.
        /// </summary>
        public override bool Valida(CliFor entidade)
        {
            string funcao = "Valida";
            try
            {
                string invalidos = CliforDAL.Consistir(entidade);

                if (!invalidos.Equals(""))
                {
                    Notificacoes.AdicionaErro(invalidos);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return false;
            }
        }
        internal override string RetornaCodigoIDEntidade(CliFor entidade)
        {
            return entidade.Codigo;
        }

        internal override string RetornaNomeDescricaoEntidade(CliFor entidade)
        {
            return entidade.Nome;
        }

        #region Persistencia

        /// <summary>
        /// Reads through the filtered listing, not a single-record read. Unlike the overrides above
        /// it, this one has a try block, so failures come back as null plus a notification instead
        /// of an exception.
        /// </summary>
        internal override CliFor PersistenciaLer(object idCodigoEntidade)
        {
            string funcao = "PersistenciaLer";

            try
            {
                // A null id becomes "" and surrounding spaces are trimmed, so " 12 " is looked up
                // as "12".
                string codigoCliente = idCodigoEntidade?.ToString().Trim() ?? "";

                if (Util.StringVaziaNulaEmBranco(codigoCliente))
                {
                    Notificacoes.AdicionaErro("O código não pode ser nulo, em branco ou com espaço vazio.");
                    return null;
                }

                ParametrosPesquisaClifor filtro = new ParametrosPesquisaClifor();
                // FiltrarPorCodigoCliente is called for its effect on filtro and its return value
                // is not used. The Equals operator asks for an exact code match.
                filtro.FiltrarPorCodigoCliente(codigoCliente, Modelo._Util.Enums.EnumSQLClausulaOperador.Equals);

                List<CliFor> listaRetorno = CliforDAL.Listar(filtro);

                // An unknown code gives null with no error, unlike a blank code.
                if (listaRetorno is null || listaRetorno.Count == 0)
                {
                    return null;
                }

                // If more than one row matches, only the first one the DAL returned is used.
                CliFor modelo = listaRetorno[0];
                return modelo;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }


        /// <summary>
        /// Include, alter and delete pass straight through. The DAL's text goes back to the base
        /// unchanged, and because there is no try block here, any exception goes up to the caller.
        /// </summary>
        internal override string PersistenciaIncluir(CliFor entidade)
        {
            return CliforDAL.Incluir(entidade);
        }
        internal override string PersistenciaAlterar(CliFor entidade)
        {
            return CliforDAL.Alterar(entidade);
        }

        internal override string PersistenciaExcluir(CliFor entidade)
        {
            return CliforDAL.Excluir(entidade);
        }

        /// <summary>
        /// A blank code is reported as an error and treated as "does not exist".
        /// </summary>
        internal override bool PersistenciaExiste(CliFor entidade)
        {
            string codCliente = entidade.Codigo;

            if (Util.StringVaziaNulaEmBranco(codCliente))
            {
                Notificacoes.AdicionaErro("Código do cliente não pode ser nulo, em branco ou com espaço em branco.");
                return false;
            }
            return CliforDAL.Existe(codCliente);
        }

        /// <summary>
        /// Throws, so any path that goes through the base GetList fails for this service.
        /// </summary>
        internal override List<CodigoNomeModelo> PersistenciaGetList()
        {
            throw new NotImplementedException("Método GetList não implementado na persistencia.");
        }

        #endregion Persistencia

        #region Tabela Clifor



        /// <summary>
        /// The CNPJ is put into the function name so that notifications show which document failed.
        /// The access check runs before input validation.
        /// </summary>
        public bool ExistePorCNPJ(string cnpj)
        {

            string funcao = "ExistePorCNPJ-" + cnpj;
            try
            {
                if (!PodeAcessar())
                    return false;

                if (Util.StringVaziaNulaEmBranco(cnpj))
                {
                    Notificacoes.AdicionaErro("Parametro cpfCnpj não pode ser nulo, em branco ou vazio.", funcao);
                    return false;
                }


                // Existence is judged by whether a code comes back for the CNPJ.
                string codigoCliente = CliforDAL.LerCodigoPorCNPJ(cnpj);
                // A code made only of spaces counts as not found, the same as null or empty.
                return !Util.StringVaziaNulaEmBranco(codigoCliente);

            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return false;
            }
        }

        /// <summary>
        /// Same order as ExistePorCNPJ: access first, then the blank check. The CNPJ is matched
        /// exactly and, if several rows match, the first is returned.
        /// </summary>
        public CliFor LerPorCNPJ(string cnpj)
        {
            string funcao = "LerPorCNPJ-" + cnpj;
            try
            {
                if (!PodeAcessar())
                    return null;

                if (Util.StringVaziaNulaEmBranco(cnpj))
                {
                    Notificacoes.AdicionaErro("Parametro cpfCnpj não pode ser nulo, em branco ou vazio.", funcao);
                    return null;
                }

                ParametrosPesquisaClifor parametro = new ParametrosPesquisaClifor();

                parametro.FiltrarPorCNPJCliente(cnpj, Modelo._Util.Enums.EnumSQLClausulaOperador.Equals);

                List<CliFor> clientes = CliforDAL.Listar(parametro);

                // No null check here: if the DAL returned null, this would throw, be caught, and
                // be reported as an error.
                if (clientes.Count > 0)
                    return clientes[0];
                else return null;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }
        /// <summary>
        /// A null filter goes to the DAL unchanged. Null comes back both on denial and on an
        /// exception, so callers must read the notifications to tell them apart.
        /// </summary>
        public List<CliFor> Listar(ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "Listar";
            try
            {

                if (!PodeAcessar())
                    return null;

                List<CliFor> clientes = CliforDAL.Listar(filtros);

                return clientes;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }

        }

        /// <summary>
        /// The position is pre-set to the input, so denial or failure returns null and the caller's
        /// sync position stays where it was.
        /// </summary>
        public List<CliFor> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "ListarAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                return CliforDAL.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }

        }

        /// <summary>
        /// Same position rules as ListarAPartirLogg, but only codes are returned.
        /// </summary>
        public List<string> ListarCodigosClientesAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "ListarCodigosClientesAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar())
                    return null;

                return CliforDAL.ListarCodigosClientesAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }

        }

        /// <summary>
        /// Returns codes only. The filter goes to the DAL unchanged, with the same null-on-denial
        /// and null-on-exception rules as Listar.
        /// </summary>
        public List<string> ListarCodigosClientes(ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "ListarCodigosClientes";

            try
            {
                if (!PodeAcessar())
                    return null;

                return CliforDAL.ListarCodigosClientes(filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }

        }



        /// <summary>
        /// Returns CliforResumido rows from the DAL for the same kind of filter Listar takes.
        /// </summary>
        public List<CliforResumido> ListarResumidos(ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "ListarResumidos";

            try
            {
                if (!PodeAcessar())
                    return null;

                return CliforDAL.ListarResumidos(filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }

        }

        /// <summary>
        /// The function label is shared with ListarAPartirLogg, so the notifications do not tell
        /// the two apart.
        /// </summary>
        public List<Modelo.API.V1.ClientePdvAPI> ListarPdvAPartirLogg(long ultimoNumeroProcessado)
        {
            string funcao = "ListarAPartirLogg";
            try
            {
                if (!PodeAcessar())
                    return null;

                // The DAL takes only the starting position and has no out argument, so the caller
                // must keep track of how far the PDV listing has got.
                return CliforDAL.ListarPdvAPartir(ultimoNumeroProcessado);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        /// <summary>
        /// The filter goes to the DAL as given. A null result means either denied access or a
        /// caught exception.
        /// </summary>
        public List<string> ListarGruposPrecosEmUso(ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "ListarGruposPrecosEmUso";
            try
            {
                if (!PodeAcessar())
                    return null;

                return CliforDAL.ListarGruposPrecosEmUso(filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        /// <summary>
        /// Returns code/name pairs from the DAL. The access and error handling are the same as for
        /// ListarGruposPrecosEmUso.
        /// </summary>
        public List<CodigoNomeModelo> ListarRotasEmUso(ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "ListarRotasEmUso";
            try
            {
                if (!PodeAcessar())
                    return null;

                return CliforDAL.ListarRotasEmUso(filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        /// <summary>
        /// Addresses come from the DAL's LerSecundarios, and ExisteEndereco checks them through
        /// ExisteSecundario, so the DAL holds addresses as its secondary records.
        /// </summary>
        public List<CliforEndereco> ListarEnderecos(ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "ListarEnderecos";
            try
            {
                if (!PodeAcessar())
                    return null;

                return CliforDAL.LerSecundarios(filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        /// <summary>
        /// Contacts come from LerContatos. The print variant below uses a separate DAL call and its
        /// own model, CliforContatoImpressao.
        /// </summary>
        public List<CliForContato> ListarContatos(ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "ListarContatos";
            try
            {
                if (!PodeAcessar())
                    return null;

                return CliforDAL.LerContatos(filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        public List<CliforContatoImpressao> ListarContatosImpressao(ParametrosPesquisaClifor filtros = null)
        {
            string funcao = "ListarContatosImpressao";
            try
            {
                if (!PodeAcessar())
                    return null;

                return CliforDAL.ListarContatosImpressao(filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        /// <summary>
        /// The price table is resolved by the price-rule DAL rather than from the customer record.
        /// </summary>
        public string RetornaCodigoTabelaPreco(ParametrosRegrasPreco parametrosRegra)
        {
            string funcao = "RetornaCodigoTabelaPreco";
            try
            {
                if (!PodeAcessar())
                    return null;

                // parametrosRegra is passed through unchecked, so a null value is left to the DAL.
                return RegraPrecoDAL.LerTabelaPrecoPorCliente(parametrosRegra);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        /// <summary>
        /// Ensures a territory exists, creating it if it does not. Allowed when the user may either
        /// alter or include.
        /// </summary>
        public bool ConsisteCadastraTerritorioCliente(CodigoNomeModelo territorioConsultar)
        {
            // The label includes the territory's ToString text. A null territory leaves the suffix
            // empty and then throws when Codigo is read below, and that exception is reported
            // through the catch.
            string funcao = $"{nameof(ConsisteCadastraTerritorioCliente)}-{territorioConsultar}";
            try
            {
                // With neither permission the method returns false, and this class adds no
                // notification of its own.
                if (!PodeAlterar() && !PodeIncluir())
                    return false;


                // A child service is used so that its own access and validation rules apply. Its
                // errors are copied into this service's notifications.
                TerritorioServico serv = new TerritorioServico(ProgramaExecucao);
                // The child service gets this service's ProgramaExecucao. The Territorio is built
                // from the input's code and name only.
                Territorio territorio = new Territorio(territorioConsultar.Codigo, territorioConsultar.Nome);

                bool existe = serv.Existe(territorio);

                // Existence is checked for errors before it is trusted, because a failed check
                // returns a value with no meaning.
                if (serv.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(serv.Notificacoes.ExibeErros, funcao);
                    return false;
                }

                if (!existe)
                {
                    // Success of the include is read from the child's notifications, not from a
                    // return value.
                    serv.Incluir(territorio);

                    if (serv.Notificacoes.TemErros())
                    {
                        Notificacoes.AdicionaErro(serv.Notificacoes.ExibeErros, funcao);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return false;
            }

        }

        /// <summary>
        /// Needs access before it validates the input. The DAL's code is returned unchanged, and
        /// ExistePorCNPJ treats a blank value from the same call as "not found".
        /// </summary>
        public string RetornaCodigoCliente(string cpfCnpj)
        {
            string funcao = "RetornaCodigoClienteCpfCnpj-" + cpfCnpj;
            try
            {
                if (!PodeAcessar())
                    return null;

                if (Util.StringVaziaNulaEmBranco(cpfCnpj))
                {
                    Notificacoes.AdicionaErro("Parametro cpfCnpj não pode ser nulo, em branco ou vazio.", funcao);
                    return null;
                }

                return CliforDAL.LerCodigoPorCNPJ(cpfCnpj);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }

        /// <summary>
        /// Gets the next code from the DAL and passes it through Util.Aproximar. Needs include
        /// permission, not just access.
        /// </summary>
        public string GeraCodigoCliente()
        {
            string funcao = "GeraCodigoCliente";

            try
            {
                if (!PodeIncluir())
                    return null;

                // Only the first element of the returned array is used.
                string[] codigoRetornados = CliforDAL.GetProximo("");

                // Guards against a null array and a blank first element. An empty array would
                // throw and be caught as an error.
                if (codigoRetornados is null || Util.StringVaziaNulaEmBranco(codigoRetornados[0] ?? ""))
                {
                    Notificacoes.AdicionaErro("A consulta retornou um valor nulo.", funcao);
                    return null;
                }

                string codigoRetornado = codigoRetornados[0];

                return Util.Aproximar(codigoRetornado);

            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }
        }



        /// <summary>
        /// The label carries both codes, so for client "12" and address "3" it reads
        /// "ExisteEndereco-Cliente:12-CodEnd:3".
        /// </summary>
        public bool ExisteEndereco(string codigoCliente, string codigoEndereco)
        {
            string funcao = $"{nameof(ExisteEndereco)}-Cliente:{codigoCliente}-CodEnd:{codigoEndereco}";
            try
            {
                if (!PodeAcessar())
                    return false;

                // Both parameters are checked before returning, so every blank input is reported
                // at once.
                if (Util.StringVaziaNulaEmBranco(codigoCliente))
                {
                    Notificacoes.AdicionaErro("Parametro codigoCliente não pode ser nulo, em branco ou vazio.", funcao);
                }

                if (Util.StringVaziaNulaEmBranco(codigoEndereco))
                {
                    Notificacoes.AdicionaErro("Parametro codigoEndereco não pode ser nulo, em branco ou vazio.", funcao);
                }

                // TemErros also sees errors left by earlier calls on this same instance, which
                // would make this return false.
                if (Notificacoes.TemErros())
                    return false;

                // Reached only when no error is recorded on this instance, including errors left
                // from earlier calls.
                return CliforDAL.ExisteSecundario(codigoCliente, codigoEndereco);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return false;
            }
        }

        /// <summary>
        /// Follows the same steps as ExisteEndereco: access, both blank checks, the accumulated
        /// error test, then the DAL's VerSeExisteContato.
        /// </summary>
        public bool ExisteContato(string codigoCliente, string codigoContato)
        {
            string funcao = $"{nameof(ExisteContato)}-Cliente:{codigoCliente}-CodContato:{codigoContato}";
            try
            {
                if (!PodeAcessar())
                    return false;

                if (Util.StringVaziaNulaEmBranco(codigoCliente))
                {
                    Notificacoes.AdicionaErro("Parametro codigoCliente não pode ser nulo, em branco ou vazio.", funcao);
                }

                if (Util.StringVaziaNulaEmBranco(codigoContato))
                {
                    Notificacoes.AdicionaErro("Parametro codigoContato não pode ser nulo, em branco ou vazio.", funcao);
                }

                if (Notificacoes.TemErros())
                    return false;

                return CliforDAL.VerSeExisteContato(codigoCliente, codigoContato);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return false;
            }
        }

        public bool ExisteAnotacao(string codigoCliente, int idAnotacao)
        {
            // The label joins client and id with dashes, for example "ExisteAnotacao-12-5".
            string funcao = $"{nameof(ExisteAnotacao)}-{codigoCliente}-{idAnotacao}";
            try
            {
                if (!PodeAcessar())
                    return false;

                if (Util.StringVaziaNulaEmBranco(codigoCliente))
                {
                    Notificacoes.AdicionaErro("Parametro codigoCliente não pode ser nulo, em branco ou vazio.", funcao);
                }

                // Anotação ids must be positive; zero or a negative number is rejected.
                if (idAnotacao <= 0)
                {
                    Notificacoes.AdicionaErro("Parametro idAnotacao não pode menor ou igual a zero.", funcao);
                }

                if (Notificacoes.TemErros())
                    return false;

                // Reached only when the client code is not blank, the id is at least 1, and no
                // earlier error sits in Notificacoes.
                return CliforDAL.VerSeExisteAnotacao(codigoCliente, idAnotacao);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return false;
            }
        }

        /// <summary>
        /// No access check. Loads the business rules that give the initial defaults for a new
        /// customer.
        /// </summary>
        public List<Modelo.Configuracao.RegraNegocio> CarregaDefaultsCadastro()
        {
            string funcao = nameof(CarregaDefaultsCadastro);
            try
            {

                // The four rule names are sent in one list, so a single DAL call returns all the
                // defaults for a new customer.
                List<string> regras = new List<string>();
                regras.Add("InicialCarteira");
                regras.Add("InicialCatCredito");
                regras.Add("InicialGrupoPreco");
                regras.Add("InicialGrupoImposto");


                return RegraNegocioDAL.ListaRegras(regras);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, funcao);
                return null;
            }

        }

        #endregion Tabela Clifor
    }
}
