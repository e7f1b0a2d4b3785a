/*
 * Client-import template for a TagLoja API: a subclass fixes the client type TApi and the order
 * type TPedidoAPI, then overrides the hooks it needs. Every hook here only returns a neutral value
 * (false, null, an empty string or DateTime.MinValue), so a hook that a subclass does not override
 * silently yields that value. Each Retorna* getter reads one client or delivery field from a TApi
 * record, while ConverteClienteAPI returns the whole record as a CliFor.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Servico.API.TagLoja.Bases
{
    /// <summary>
    /// Classe base utilizado para criação da rotina de importação da API do TAG Loja.
    /// </summary>
    /// <typeparam name="TApi"></typeparam>
    /// <typeparam name="TApiErro"></typeparam>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TPedidoAPI"></typeparam>
    public abstract class TagLojaClienteServicoBase<TApi, TApiErro, T, TPedidoAPI> : TagLojaBase<TApi, TApiErro, T>
    {
        /// <summary>
        /// The service name is nomeAPI with "Cliente" appended, so "Loja" yields "LojaCliente".
        /// </summary>
        public TagLojaClienteServicoBase(string nomeAPI) : base($"{nomeAPI}Cliente")
        {
            
        }        
        /// <summary>
        /// Criar essa função para retornar o rotina como deve ser processada
        /// </summary>
        public virtual async Task<bool> IniciaProcessamento()
        {
            // Without an override this always reports false.
            return false;
        }        
        /// <summary>
        /// Criar essa função para baixar API pedido.       
        /// </summary>
        public virtual async Task<List<TApi>> ConsultaListaClientesAsync()
        {            
            // The default is null, not an empty list, so a caller that iterates the result must
            // check for null first.
            return null;
        }
        /// <summary>
        /// Criar essa função para importar ClientesAPI para Sistema.
        /// </summary>
        /// <param name="pedidoAPI"></param>
        /// <param name="pedido"></param>
        /// <param name="descricaoMotivo"></param>
        /// <returns></returns>
        public virtual async Task<bool> ImportaListaClientesAsync(TApi pedidoAPI, Modelo.Cadastro.Pedido pedido, string descricaoMotivo) 
        {
            // The first argument is typed TApi, the same type the client getters read, and pedido
            // is the system's own Modelo.Cadastro.Pedido; the default reports false.
            return false;
        }       
        /// <summary>
        /// Criar essa função para retornar uma pedido convertido.
        /// </summary> 
        /// <param name="clienteAPI"></param>
        /// <returns></returns>
        public virtual bool ImportaClienteSistema(TApi clienteAPI)
        {
            // There is one ImportaClienteSistema overload per type parameter; if a subclass closes
            // TApi and TPedidoAPI to the same type, a call with that type matches both overloads
            // and is ambiguous.
            return false;
        }
        public virtual bool ImportaClienteSistema(TPedidoAPI pedidoAPI)
        {
            return false;
        }
        /// <summary>
        /// Works on the order type TPedidoAPI rather than TApi; the default returns false.
        /// </summary>
        public virtual bool AtualizaClienteDadosPedidosAPI(TPedidoAPI clienteAPI)
        {
            return false;
        }
        /// <summary>
        /// The default returns null, so a caller gets no CliFor until a subclass builds one from
        /// the TApi record.
        /// </summary>
        public virtual CliFor ConverteClienteAPI(TApi clienteAPI)
        {
            return null;
        }
        /// <summary>
        /// Criar essa função para retornar o nome do cliente apartir pedido
        /// </summary>
        /// <param name="clienteAPI"></param>
        /// <returns></returns>
        public virtual string RetornaNomeClientePedidoAPI(TApi clienteAPI)
        {
            // The name, short name, CNPJCPF and IERG getters default to an empty string rather
            // than null.
            return string.Empty;
        }
        public virtual string RetornaNomeReduzidoClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaCNPJCPFClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaIERGClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual DateTime RetornaDataNascimentoClientePedidoAPI(TApi clienteAPI)
        {
            // DateTime cannot be null, so DateTime.MinValue is the default for a missing birth
            // date and a caller should treat it as unset.
            return DateTime.MinValue;
        }
        public virtual string RetornaSexoCliente(TApi clienteAPI)
        {
            // Unlike the other string getters, this default is null rather than an empty string,
            // so callers need a null check before string operations.
            return null;
        }
        public virtual string RetornaObservacaoClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        /// <summary>
        /// The client address getters from CEP through country all default to an empty string.
        /// </summary>
        public virtual string RetornaCepClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaLogradouroClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaNumeroEnderecoClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaBairroClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaComplementoEnderecoClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaCidadeClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaUFClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaPaisClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        /// <summary>
        /// The client phone and e-mail getters (contact, NF-e and financial addresses) each default
        /// to an empty string.
        /// </summary>
        public virtual string RetornaCelularClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaTelefoneClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetonaEmailContatoClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaEmailNFEClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaEmailFinanceiroClientePedidoAPI(TApi clienteAPI)
        {
            return string.Empty;
        }
        /// <summary>
        /// The delivery getters take the same TApi type as the client getters, so delivery data
        /// comes from the same kind of record; each defaults to an empty string.
        /// </summary>
        public virtual string RetornaCepEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaLogradouroEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaNumeroEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaBairroEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaComplementoEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaCidadeEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaUFEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaNomeContatoEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetonaEmailContatoEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }        
        public virtual string RetornaCelularContatoEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaTelefoneContatoEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
        public virtual string RetornaObservacaoEntregaPedidoAPI(TApi pedidoAPI)
        {
            return string.Empty;
        }
    }
}
