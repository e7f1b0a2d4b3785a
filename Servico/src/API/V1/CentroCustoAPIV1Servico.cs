/*
 * Exposes cost-center (CCusto) records to the API layer: single and batch saves, reading by code,
 * listing and existence checks, with each public operation except ConsisteFilial first guarded by
 * the base class's PodeIncluir or PodeAcessar. Incoming CentroCustoAPI objects are converted to
 * CCusto, then ConsisteFilial resolves their branch, and the result is validated and persisted
 * through ICentroCustoServico. Failures are recorded with AdicionaErro, tagged with the calling
 * method's name, and reported to the caller as false or null instead of exceptions. The
 * single-record Gravar can also register a client through ICliForAPIV1Servico and link its code to
 * the cost center.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Base;
using Servico.Cadastro;


namespace Servico.API.V1
{
    public class CentroCustoAPIV1Servico : ServicoBradatroAPIBase<CentroCustoAPI, CliFor>, ICentroCustoAPIV1Servico
    {
        private readonly ICentroCustoServico servicoCentroCusto;
        private readonly IFilialServico servicoFilial;
        private readonly ICliForAPIV1Servico servicoClifor;
        
        public CentroCustoAPIV1Servico(ICentroCustoServico centroCustoServico, IFilialServico filialServico, ICliForAPIV1Servico servicoClifor, IHttpContextAccessor httpContextAccessor, IConfiguration configuration, ILoggServico loggServico) : base("CentroCusto", httpContextAccessor, configuration, loggServico, true, false, false)
        {
            servicoCentroCusto = centroCustoServico;
            servicoFilial = filialServico;
            this.servicoClifor = servicoClifor;
        }

        public bool Gravar(CentroCustoAPI centroCustoAPI)
        {
            string funcao = "Gravar";

            // The permission check sits outside the try, so a denied caller gets false without
            // this method recording an error of its own.
            if (!PodeIncluir()) return false;
            
            try
            {
                // Both branch fields blank means the current company context is used; without this
                // default, ConsisteFilial would reject the record for having neither CNPJ nor
                // code.
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(centroCustoAPI.FilialCNPJ) && Modelo._Util.Util.StringVaziaNulaEmBranco(centroCustoAPI.FilialCodigo))
                {
                    centroCustoAPI.FilialCNPJ = EmpresaContexto.CNPJ;
                    centroCustoAPI.FilialCodigo = EmpresaContexto.FilialCodigo;
                }

                CCusto centroCusto = CentroCustoAPI.Converte(centroCustoAPI);
                // ConsisteFilial writes CodFilial onto the converted object, so it must run after
                // Converte and before Valida.
                if (!ConsisteFilial(centroCustoAPI, centroCusto))
                    return false;

                if (!servicoCentroCusto.Valida(centroCusto))
                {
                    AdicionaErro(servicoCentroCusto.ExibeErros(), funcao);
                    return false;
                }

                // A client is registered only when CNPJ, name and IE are all filled in; client
                // errors are recorded but do not stop the save, and if Cadastra returns null the
                // cost center is saved without a linked client.
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(centroCustoAPI.ClienteCNPJ) &&
                    !Modelo._Util.Util.StringVaziaNulaEmBranco(centroCustoAPI.ClienteNome) &&
                    !Modelo._Util.Util.StringVaziaNulaEmBranco(centroCustoAPI.ClienteIE))
                {
                    CliFor usuaario = servicoClifor.Cadastra(centroCustoAPI);

                    if (servicoClifor.Notificacoes.TemErros())
                        AdicionaErro(servicoClifor.Notificacoes.ExibeErros, funcao);

                    if (usuaario != null)
                        centroCusto.Variante.Id = usuaario.Codigo;
                }

                // Acts as an upsert: the existence check decides between insert and update.
                if (!servicoCentroCusto.Existe(centroCusto))
                {
                    servicoCentroCusto.Incluir(centroCusto);
                }
                else
                {
                    servicoCentroCusto.Alterar(centroCusto);
                }

                // Insert and update report problems through the service's error state rather than
                // a return value, so that state is read here.
                if (servicoCentroCusto.TemErros())
                {
                    AdicionaErro(servicoCentroCusto.ExibeErros(), funcao);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, funcao);
                return false;
            }
        }

        /// <summary>
        /// Batch save: each converted item is paired with its source by index, so the pairing
        /// relies on Converte keeping the input's order.
        /// </summary>
        public bool Gravar(List<CentroCustoAPI> lista)
        {
            string funcao = "Gravar";

            if (!PodeIncluir()) return false;

            try
            {
                List<CCusto> listaCCusto = CentroCustoAPI.Converte(lista);

                for (int i = 0; i < listaCCusto.Count; i++)
                {
                    CCusto centroCusto = listaCCusto[i];
                    CentroCustoAPI centroCustoAPI = lista[i];

                    ConsisteFilial(centroCustoAPI, centroCusto);
                }


                // The whole list goes to the service in one call; success is decided by the
                // service's error state.
                bool sucesso = servicoCentroCusto.Incluir(listaCCusto);
                
                if (servicoCentroCusto.TemErros())
                {
                    AdicionaErro(servicoCentroCusto.ExibeErros(), funcao);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, funcao);
                return false;
            }
        }

        public CentroCustoAPI Ler(string codigo)
        {
            string funcao = "Ler";

            // Returns null both when access is denied and when an exception occurs; the recorded
            // errors tell these cases apart.
            if (!PodeAcessar()) return null;

            try
            {
                CCusto centroCusto = servicoCentroCusto.Ler(codigo);

                return CentroCustoAPI.Converte(centroCusto);
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, funcao);
                return null;
            }
        }

        public List<CodigoNomeModelo> Listar(out long ultimoNumeroAtualizar)
        {
            string funcao = "Listar";
            // Out parameters must be assigned on every path, including the early return when
            // access is denied.
            ultimoNumeroAtualizar = 0;

            if (!PodeAcessar()) return null;

            try
            {
                // The log number is captured before listing, so if listing then fails the caller
                // still receives this value alongside a null list.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                List<CodigoNomeModelo> lista = servicoCentroCusto.Listar();

                if (servicoCentroCusto.TemErros())
                {
                    AdicionaErro(servicoCentroCusto.ExibeErros(), funcao);
                    return null;
                }

                // A null list from the service becomes empty, so a null from this method only ever
                // signals failure.
                return lista ?? new List<CodigoNomeModelo>();
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, funcao);
                return null;
            }
        }

        public bool Existe(string codigo)
        {
            string funcao = "Existe";

            if (!PodeAcessar()) return false;

            try
            {
                bool existe = servicoCentroCusto.Existe(codigo);
                return existe;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, funcao);
                return false;
            }
        }

        /// <summary>
        /// Resolves the branch by code first and by CNPJ as a fallback, setting ccusto.CodFilial on
        /// the first match and returning true. Example: code "02" not found but the CNPJ matches
        /// branch "01" gives CodFilial "01" and true, and the message about code "02" is discarded.
        /// </summary>
        public bool ConsisteFilial(CentroCustoAPI centroCustoAPI, CCusto ccusto)
        {
            string funcao = "ConsisteFilial";

            try
            {
                List<string> listaErros = new List<string>();

                string cnpj = centroCustoAPI.FilialCNPJ;
                string codigo = centroCustoAPI.FilialCodigo;

                if (Modelo._Util.Util.StringVaziaNulaEmBranco(cnpj) && Modelo._Util.Util.StringVaziaNulaEmBranco(codigo))
                {
                    AdicionaErro("Cnpj e codigo em branco ou nulo.", funcao);
                    return false;
                }

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(codigo))
                {
                    if (servicoFilial.Existe(codigo))
                    {
                        ccusto.CodFilial = codigo;
                        return true;
                    }

                    listaErros.Add("Não existe filial cadastrada com o codigo " + codigo);
                }

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(cnpj))
                {
                    Filial filial = servicoFilial.LerPorCNPJ(cnpj);

                    // A branch found with a blank code counts as not found; the filial service's
                    // own error text is appended to the message.
                    if (filial == null || Modelo._Util.Util.StringVaziaNulaEmBranco(filial.Codigo))
                    {
                        listaErros.Add("Erro ao ler filial por cnpj " + cnpj + ". " + servicoFilial.ExibeErros());
                    }
                    else
                    {
                        ccusto.CodFilial = filial.Codigo;
                        return true;
                    }
                }

                // Reached only after every lookup that was tried has failed; the collected
                // messages are joined with newlines into one error.
                if (listaErros.Count > 0)
                {
                    AdicionaErro("Erro ao consistir filial." + string.Join(Environment.NewLine, listaErros), funcao);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, funcao);
                return false;
            }
        }
    }
}
