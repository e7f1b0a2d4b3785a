/*
 * Imports orders from a sales channel's API into the system, generic over the API's order and item
 * types. The main loop fetches paid and/or pending API orders and looks each one up by API id and
 * customer CPF/CNPJ. A new order is validated, has its customer registered when none exists for
 * that document, and is saved; an existing order is cancelled when the API reports it cancelled,
 * or released when it is blocked and the API now reports it paid. Orders that end up paid are
 * returned and update the channel's stock balances, whose alerts are logged and emailed. Failures
 * are not thrown: each step records them with AdicionaErro and returns null or false, usually
 * after reading the error state of the shared order, customer or municipality service.
 */
using Modelo.Cadastro;
using Modelo.Comercial;
using Persistencia.CanalComercial;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Servico.Canais.Base
{
    /// <summary>
    /// Base de manutenção de pedidos de canais que implementam API.
    /// Obs.: É permitido a implementação dos métodos que retornam os dados, mas é fortemente RECOMENDADO que as lógicas de necessidade de cadastro tenham c entrada no sistema.
    /// </summary>
    public partial class CanalPedidoServicoBase<TApi, TApiItem> : CanalServicoBase
    {
        #region Protected / Private

        /// <summary>
        /// Single order service used for reading, validating, calculating, saving, releasing and
        /// cancelling orders. Each of those steps decides success by calling its TemErros right
        /// after the call.
        /// </summary>
        private PedidoServico servicoPedido;

        /// <summary>
        /// Customer service used to check and read customers by CPF/CNPJ, to register new ones, and
        /// to make sure a customer territory exists.
        /// </summary>
        private CliForServico servicoCliFor;

        /// <summary>
        /// Municipality service, used only to fill a missing municipality code from the customer's
        /// city and state.
        /// </summary>
        private MunicipioServico servicoMunicipio;

        #endregion

        #region Construtores

        /// <summary>
        /// Hands the channel and the Pedido sync entity to the base with all three boolean flags
        /// set to true. All three services are created with the same "FmCanais" argument.
        /// </summary>
        public CanalPedidoServicoBase(Canal canal) : base(canal, DfeClient.Canal.Base.EnumCanalEntidadeSincronizacao.Pedido, true, true, true)
        {
            this.servicoPedido = new PedidoServico("FmCanais");
            this.servicoCliFor = new CliForServico("FmCanais");
            this.servicoMunicipio = new MunicipioServico("FmCanais");
        }

        #endregion

        #region Importacao Pedido / Layout Pedido / CliFor

        /// <summary>
        /// Returns only the orders that became paid in this run: new orders imported as paid, plus
        /// existing blocked orders released now. Returns null when the API query recorded errors or
        /// an exception escapes, and an empty list when the API has nothing. A failure on one order
        /// does not stop the loop, because Importa, Libera and Cancela record their errors and
        /// return null or false.
        /// </summary>
        public virtual async Task<List<Pedido>> ConsultaApiImportaPedidosAsync(bool consultaPagos, bool consultaAPagar)
        {
            var idErro = "ConsultaApiImportaPedidosAsync";
            try
            {
                var listaPedidosPagos = new List<Pedido>();

                var pedidosApi = await this.ConsultaApiAsync(consultaPagos, consultaAPagar);
                // If the query recorded errors, the run ends with null before any order is
                // touched.
                if (this.TemErros()) return null;

                if (pedidosApi.Count == 0)
                {
                    this.AdicionaInformacao("Sem pedidos para importar.");
                    return new List<Pedido>();
                }

                foreach (var pedidoApi in pedidosApi)
                {
                    // Lookup failures also yield null here, so an order whose lookup failed goes
                    // down the import path below.
                    var pedidoImportado = ConsultaPedidoImportadoSistema(pedidoApi);

                    var pedidoApiPago = RetornaPedidoApiPago(pedidoApi);

                    if (pedidoImportado == null)
                    {
                        // New orders are saved whether paid or not. Only paid ones are added to
                        // the result and update channel stock; ConsistePedido saves unpaid ones
                        // blocked through DefineLiberacaoBloqueioPedido.
                        pedidoImportado = this.Importa(pedidoApi);

                        if (pedidoApiPago && pedidoImportado != null)
                        {
                            listaPedidosPagos.Add(pedidoImportado);
                            // The stock update's boolean result is not checked, so the order stays
                            // in the result even when the update returns false.
                            AtualizaEstoquesCanal(pedidoImportado, this.Canal);
                        }
                    }
                    else
                    {
                        // Any Liberacao value other than "S", including null or blank, counts as
                        // blocked.
                        var pedidoImportadoBloqueado = pedidoImportado.Liberacao != "S";

                        // Cancellation is tested first, so a cancelled API order is cancelled in
                        // the system whatever its block or payment state, and it is never added to
                        // the result.
                        if (pedidoImportado != null && RetornaPedidoAPICancelado(pedidoApi))
                        {
                            this.Cancela(pedidoImportado, pedidoApi);
                        }
                        else if(pedidoImportadoBloqueado && !pedidoApiPago)
                        {
                            // Blocked and still unpaid: only an information message. An existing
                            // order that is already released ("S") matches no branch, so later
                            // runs neither return it nor update stock for it again.
                            this.AdicionaInformacao("Pedido já importado - Aguardando Liberação do Pagamento", pedidoImportado);
                        }
                        else if(pedidoImportadoBloqueado & pedidoApiPago)
                        {
                            // Stock is updated and the order returned only when the release
                            // succeeds; a failed release leaves it blocked, to be retried on the
                            // next run.
                            var liberado = this.Libera(pedidoImportado);
                            if (liberado)
                            {
                                AtualizaEstoquesCanal(pedidoImportado, this.Canal);
                                listaPedidosPagos.Add(pedidoImportado);
                            }
                                
                        }
                    }
                }

                return listaPedidosPagos;
            }
            catch (Exception ex)
            {
                // The exception is recorded under the method name, and the partially built list is
                // discarded in favour of null.
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// Retorna a consulta de pedidos na api do canal.
        /// </summary>
        /// <param name="consultaPagos">Indica se deve ser retornado os pedidos pagos, que ainda não foram importados.</param>
        /// <param name="consultaAPagar">Indica se deve ser retornado os pedidos a pagar.</param>
        /// <returns>Lista de pedidos do canal conforme API do canal.</returns>
        public virtual async Task<List<TApi>> ConsultaApiAsync(bool consultaPagos, bool consultaAPagar)
        {
            // Paid orders come first, then pending ones. A false flag skips that query, and null
            // or empty results are skipped, so the list is never null. Orders returned by both
            // queries are not merged.
            var retorno = new List<TApi>();

            var pedidosPagos = consultaPagos ? await this.ConsultaPagosApiAsync() : null;

            if (pedidosPagos != null && pedidosPagos.Count > 0) retorno.AddRange(pedidosPagos);

            var pedidosAPagar = consultaAPagar ? await this.ConsutalAPagarApi() : null;

            if (pedidosAPagar != null && pedidosAPagar.Count > 0) retorno.AddRange(pedidosAPagar);

            return retorno;
        }

        /// <summary>
        /// By default every API order gets the channel's configured seller.
        /// </summary>
        public virtual Vendedor RetornaVendedorPedidoApi(TApi pedidoapi)
        {
            return this.Canal.Vendedor;
        }

        public virtual DateTime RetornaDataNascimentoClientePedidoAPI(TApi pedidoapi)
        {
            // By default returns the current local date and time rather than a value read from the
            // API order.
            return DateTime.Now;
        }

        public virtual string RetornaCodigoCarteiraCliente(TApi pedidoapi)
        {
            // Defaults here and in the three methods below copy the customer codes from the
            // channel configuration, ignoring the API order.
            return this.Canal.CliforCarteiraCodigo;
        }

        public virtual string RetornaCodigoCategoriaCreditoCliente(TApi pedidoapi)
        {
            return this.Canal.CliforCategoriaCreditoCodigo;
        }

        public virtual string RetornaCodigoGrupoPrecoCliente(TApi pedidoapi)
        {
            return this.Canal.CliforGrupoPrecoCodigo;
        }

        public virtual string RetornaCodigoGrupoImpostoCliente(TApi pedidoapi)
        {
            return this.Canal.CliforGrupoImpostoCodigo;
        }

        /// <summary>
        /// The Codigo format returns the configured code without registering it. The other formats
        /// build the code from the customer's address, for example city "Campinas" and state "SP"
        /// become "Campinas.SP" in CidadeEstado format, and then make sure a territory with that code
        /// exists. A format not listed leaves both code and name empty.
        /// </summary>
        public virtual string RetornaCodigoTerritorioCliente(TApi pedidoapi)
        {
            // When the format matches no case, these empty values still reach the territory check
            // below.
            var codigo = string.Empty;
            var nome = string.Empty;

            switch (this.Canal.CliforFormatoTerritorio)
            {
                case EnumFormatoTerritorioCliente.CodigoCanal:
                    return this.Canal.CliforTerritorioCodigo;
                case EnumFormatoTerritorioCliente.Estado:
                    codigo = this.RetornaUFClientePedidoApi(pedidoapi);
                    nome = codigo;
                    break;
                case EnumFormatoTerritorioCliente.Cidade:
                    codigo = this.RetornaCidadeClientePedidoApi(pedidoapi);
                    nome = codigo;
                    break;
                case EnumFormatoTerritorioCliente.CidadeEstado:
                    codigo = this.RetornaCidadeClientePedidoApi(pedidoapi) + "." + this.RetornaUFClientePedidoApi(pedidoapi);
                    nome = codigo;
                    break;
                case EnumFormatoTerritorioCliente.Bairro:
                    codigo = this.RetornaBairroClientePedidoApi(pedidoapi);
                    nome = codigo;
                    break;
            }

            var modelo = new Modelo.Configuracao.CodigoNomeModelo(codigo, nome);

            // For derived formats the territory name equals its code. On failure the customer
            // service's errors are copied here and null is returned, which ConsisteCliForPedidoApi
            // stores as the customer's CodTerritorio.
            if (this.servicoCliFor.ConsisteCadastraTerritorioCliente(modelo))
            {
                return codigo;
            }
            else
            {
                this.AdicionaErro(this.servicoCliFor.ExibeErros());
                return null;
            }
        }

        /// <summary>
        /// Builds a complete order from an API order. It converts the order, overwrites cost
        /// center, branch, operation, nature and seller with the channel's values, resolves payment
        /// condition, carrier, route and customer, then processes items and totals. It returns null
        /// at the first failure, with the error recorded.
        /// </summary>
        public virtual Pedido ConsistePedido(TApi pedidoApi)
        {
            var idErro = "ConsistePedido";
            try
            {
                var pedido = this.ConvertePedidoApiEmPedido(pedidoApi);
                // Id 0 marks a new order ("INCL"); any other Id marks a change ("ALTE").
                pedido.Crud = (pedido.Id == 0) ? "INCL" : "ALTE";

                pedido.CodCCusto = Canal.CCusto.Codigo;

                pedido.TipoPedido = "N";

                // Fato keeps the converted value only when one was filled; a blank or null value
                // becomes "SAI".
                pedido.Fato = Modelo._Util.Util.StringVaziaNulaEmBranco(pedido.Fato) ? "SAI" : pedido.Fato;

                pedido.Filial = this.Canal.Filial;

                pedido.Operacao = this.Canal.Operacao;

                pedido.Natureza = this.Canal.Natureza;

                // The order's seller is the channel's seller, not the value
                // RetornaVendedorPedidoApi gives.
                pedido.Vendedor = this.Canal.Vendedor;

                var pago = RetornaPedidoApiPago(pedidoApi);

                // The second argument is true for unpaid orders, so they are saved blocked until
                // Libera runs.
                this.servicoPedido.DefineLiberacaoBloqueioPedido(pedido, !pago);

                //Cond. Pgto
                var formaPagamentoApi = this.RetornaFormaPagamentoPedidoApi(pedidoApi);

                // The payment condition is looked up from the API's payment form; a missing
                // condition or a blank code aborts the order.
                pedido.CPG = this.servicoPedido.CarregaCPG(formaPagamentoApi);

                if (pedido.CPG == null || Modelo._Util.Util.StringVaziaNulaEmBranco(pedido.CPG.Codigo))
                {
                    this.AdicionaErro("Condição de pagamento não definida no pedido.", idErro);
                    return null;
                }

                //Transportadora
                var transportadoraPedidoApi = this.RetornaTransportadoraPedidoApi(pedidoApi);

                // Same rule for the carrier: null or a blank code aborts.
                pedido.Transportadora = this.servicoPedido.CarregaTransportadora(transportadoraPedidoApi);

                if (pedido.Transportadora == null || Modelo._Util.Util.StringVaziaNulaEmBranco(pedido.Transportadora.Codigo))
                {
                    this.AdicionaErro("Transportadora não definida no pedido.", idErro);
                    return null;
                }

                //Rota - Mas vai ser pesquisada pelo CEP da entrega.
                this.servicoPedido.CarregaRotaPorCepEntrega(pedido);

                //Gravar o cliente
                var clienteImportado = this.ConsisteGravaCliForPedidoApi(pedidoApi);
                // Customer failures have already been recorded by ConsisteGravaCliForPedidoApi, so
                // the order just stops here.
                if (clienteImportado == null) return null;
                pedido.Agente = new Agente(clienteImportado);

                if (clienteImportado == null) this.Notificacoes.AdicionaErro("Não foi possível carregar / cadastrar o Cliente " + this.RetornaCNPJCPFClientePedidoApi(pedidoApi) + ".");
                // Each missing channel setting gets its own message before the combined check
                // below returns null, so every gap is reported in one pass.
                if (pedido.Filial == null) this.Notificacoes.AdicionaErro("Não foi possível carregar a Filial.");
                if (pedido.Operacao == null) this.Notificacoes.AdicionaErro("Não foi possível carregar a Operacao.");
                if (pedido.Natureza == null) this.Notificacoes.AdicionaErro("Não foi possível carregar a Natureza.");
                if (pedido.Vendedor == null) this.Notificacoes.AdicionaErro("Não foi possível carregar a Vendedor.");
                if (pedido.Transportadora == null) this.Notificacoes.AdicionaErro("Não foi possível carregar a Transportadora código " + pedido.Transportadora.Codigo + ".");
                if (clienteImportado == null || pedido.Filial == null || pedido.Operacao == null || pedido.Natureza == null || pedido.Vendedor == null || pedido.Transportadora == null) return null;

                // Discounts and deductions are checked before any item is processed; errors here
                // abort with the order's external number in the message.
                this.servicoPedido.ConsisteDescontosDeducoes(pedido);
                if (this.servicoPedido.TemErros())
                {
                    this.AdicionaErro($"Ocorreu um ou mais erros na conversão do pedido {pedido.NumeroExterno}.{Environment.NewLine}{this.servicoPedido.ExibeErros()}");
                    return null;
                }

                // Item numbers left at 0 get their position plus one, so the first item becomes 1.
                // The item is then written back at its own position in the list, whatever its
                // item number.
                for (var item = 0; item < pedido.Itens.Count; item++)
                {
                    var pedidoItem = pedido.Itens[item];
                    // Every item inherits the order's seller code and expected delivery date.
                    pedidoItem.CodVendedor = pedido.Vendedor.Codigo;
                    pedidoItem.DataPrevEntrega = pedido.DataPrevEntrega;
                    pedidoItem.Item = pedidoItem.Item == 0 ? item + 1 : pedidoItem.Item;

                    // Product data, CFOP, availability, price range, price rule and quality rule
                    // are loaded per item in this order. None of these calls is followed by an
                    // error check inside the loop.
                    this.servicoPedido.CarregaDadosProdutoPedidoItem(pedidoItem, true, false);

                    this.servicoPedido.CarregaCFOPItem(pedidoItem, pedido);

                    this.servicoPedido.ConsisteDisponibilidadeItem(pedidoItem.QPedida, pedidoItem, pedido);

                    this.servicoPedido.ConsisteFaixaPrecoItem(pedidoItem);

                    this.servicoPedido.CarregaRegraPrecoItem(pedidoItem, pedido);

                    this.servicoPedido.CarregaRegraQualidadeItem(pedidoItem, pedido);

                    if (item >= pedido.Itens.Count)
                    {
                        pedido.Itens.Add(pedidoItem);
                    }
                    else
                    {
                        pedido.Itens[item] = pedidoItem;
                    }
                }

                // Totals are computed only after every item is loaded. pedido.Valor is then passed
                // to the credit and installment rule, so that rule depends on the calculation
                // running first.
                this.servicoPedido.CalculoParcial(pedido);
                this.servicoPedido.Calculo(pedido);

                // Advance payments and boleto cost come from the order itself; a fixed 0m is
                // passed for the remaining amount argument.
                this.servicoPedido.CarregaRegraCreditoEParcelas(pedido, pedido.CPG.Codigo, pedido.Valor, pedido.DataBase, pedido.Adiantamentos, 0m, pedido.CustoBoleto);

                // This single check covers every item and calculation call since the discount
                // check. A failure on any item therefore surfaces only here, after all items have
                // been processed.
                if (this.servicoPedido.TemErros())
                {
                    this.AdicionaErro($"Ocorreu um ou mais erros na conversão do pedido {pedido.NumeroExterno}.{Environment.NewLine}{this.servicoPedido.ExibeErros()}");
                    return null;
                }

                return pedido;
            }
            catch (Exception ex)
            {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }
        #endregion

        #region Rotinas em Sistema

        /// <summary>
        /// Finds an existing system order by API id plus customer CPF/CNPJ; an exception is
        /// recorded and gives null.
        /// </summary>
        public virtual Pedido ConsultaPedidoImportadoSistema(TApi pedidoApi)
        {
            var idErro = "ConsultaPedidoImportadoSistema";
            try
            {
                var idPedidoapi = RetornaIdPedidoApi(pedidoApi);

                var cnpjCliente = this.RetornaCNPJCPFClientePedidoApi(pedidoApi);

                return this.LePedidoExterno(idPedidoapi, cnpjCliente);
            }
            catch (Exception ex)
            {
                this.AdicionaErro(ex, idErro);
                return null;
            }

        }

        /// <summary>
        /// Validates and saves a new order and logs whether it was imported paid or awaiting
        /// payment. Returns null when validation or saving fails.
        /// </summary>
        public virtual Pedido Importa(TApi pedidoApi)
        {
            var idErro = "Importa";
            try
            {
                var pedido = this.ConsistePedido(pedidoApi);

                if (pedido == null) return null;

                var textoOperacao = RetornaPedidoApiPago(pedidoApi) ? "Pagamento Aprovado" : "Aguardando Liberação do Pagamento";

                var gravado = this.Grava(pedido);

                if (gravado)
                {
                    this.AdicionaInformacao("[NOVO] Pedido importado - " + textoOperacao, pedido);
                    return pedido;
                }

                return null;
            }
            catch (Exception ex)
            {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// Success is decided by the order service's error state, not by the value LiberaPedido
        /// returns. A null order is rejected before the service is called.
        /// </summary>
        public virtual Boolean Libera(Pedido pedidoImportado)
        {
            var idErro = "Libera";
            if (pedidoImportado == null)
            {
                this.AdicionaErro("Pedido passado como nulo.", idErro);
                return false;
            }
            else
            {
                try
                {
                    var liberado = this.servicoPedido.LiberaPedido(pedidoImportado);

                    if (this.servicoPedido.TemErros())
                    {
                        this.AdicionaErro($"Erro ao liberar pedido {pedidoImportado.Id} (id sistema).{Environment.NewLine}{this.servicoPedido.ExibeErros()}");
                        return false;
                    }

                    // The log entry carries the internal order number and the system id.
                    this.AdicionaInformacao("Pagamento aprovado - pedido liberado", pedidoImportado.NumeroInterno.ToString(), pedidoImportado.Id.ToString());

                    return true;
                }
                catch (Exception ex)
                {
                    this.AdicionaErro(ex, idErro);
                    return false;
                }
            }
        }

        /// <summary>
        /// Both the system order and the API order are required. A blank cancellation reason from
        /// the API is replaced with a default that names the channel. For a channel named "Loja" it
        /// becomes "Cancelamento automatico via canal Loja". As in Libera, success follows the
        /// service's error state.
        /// </summary>
        public virtual bool Cancela(Pedido pedidoImportado, TApi pedidoApi)
        {
            var idErro = "Cancela";
            if (pedidoImportado == null)
            {
                this.AdicionaErro("Pedido passado como nulo.", idErro);
                return false;
            }
            else if (pedidoApi == null)
            {
                this.AdicionaErro("PedidoAPI passado como nulo.", idErro);
                return false;
            }
            else
            {
                try
                {
                    var motivoCancelamento = RetornaMotivoCancelamentoPedidoAPI(pedidoApi);
                    if (Modelo._Util.Util.StringVaziaNulaEmBranco(motivoCancelamento))
                    {
                        motivoCancelamento = "Cancelamento automatico via canal " + Canal.Nome;
                    }

                    var cancelado = this.servicoPedido.CancelaPedido(pedidoImportado, motivoCancelamento);

                    if (this.servicoPedido.TemErros())
                    {
                        this.AdicionaErro($"Erro ao cancelar pedido {pedidoImportado.Id} (id sistema).{Environment.NewLine}{this.servicoPedido.ExibeErros()}");
                        return false;
                    }

                    this.AdicionaInformacao($"Pedido {pedidoImportado.Id} (sis) cancelado ", pedidoImportado.NumeroInterno.ToString(), pedidoImportado.Id.ToString());

                    return true;
                }
                catch (Exception ex)
                {
                    this.AdicionaErro(ex, idErro);
                    return false;
                }
            }
        }

        /// <summary>
        /// Saves through the order service's Incluir; any error the service reports afterwards is
        /// copied with the order's external number and gives false.
        /// </summary>
        public virtual Boolean Grava(Pedido pedido)
        {
            var idErro = "Grava";
            if (pedido == null)
            {
                this.AdicionaErro("Pedido passado como nulo.", idErro);
                return false;
            }
            else
            {
                try
                {
                    this.servicoPedido.Incluir(pedido);

                    if (this.servicoPedido.TemErros())
                    {
                        this.AdicionaErro($"Erro ao gravar pedido {pedido.NumeroExterno} (id api).{Environment.NewLine}{this.servicoPedido.ExibeErros()}");
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    this.AdicionaErro(ex, idErro);
                    return false;
                }
            }
        }

        /// <summary>
        /// Updates the channel's product balances for the order and returns the data layer's
        /// result, or false on an exception. Any non-blank alert text is first logged and then
        /// emailed.
        /// </summary>
        public virtual Boolean AtualizaEstoquesCanal(Pedido pedido, Modelo.Comercial.Canal canal)
        {
            var idErro = "AtualizaEstoquesCanal";
            try
            {
                var retorno = false;

                // The data layer hands back stock alerts as one text through the out parameter.
                retorno = CanalProdutoDAL.AtualizaSaldosCanal(pedido,canal.Id, out var alertasEstoque);

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(alertasEstoque))
                {
                    ExibeAlertasEstoque(alertasEstoque, pedido, canal.Nome, canal.Id);
                    EnviaEmailAlertasEstoque(alertasEstoque, pedido, canal.Nome, canal.Id);
                }

                return retorno;
            }
            catch (Exception ex)
            {
                this.AdicionaErro(ex, idErro);
                return false;

            }
        }

        public virtual void ExibeAlertasEstoque (string alertasEstoque, Pedido pedido, string nomeCanal, string idCanal)
        {
            var idErro = "ExibeAlertasEstoque";
            try
            {

                // For a channel named "Loja" the header reads "ALERTA DE ESTOQUE LOJA - " followed
                // by the current date and time, then the alerts and a separator line.
                var mensagem = $"ALERTA DE ESTOQUE {nomeCanal.ToUpper()} - {DateTime.Now}\r\n" +
                                $"{alertasEstoque}\r\n" +
                                $"=================================";

                this.AdicionaInformacao(mensagem);

            }
            catch (Exception ex)
            {
                this.AdicionaErro(ex, idErro);
            }
        }
        /// <summary>
        /// Emails the alert text to the address held in ConexaoSMTP.Email. The subject carries the
        /// channel name and id. Send failures are recorded rather than thrown, so
        /// AtualizaEstoquesCanal still returns the data layer's result.
        /// </summary>
        public virtual void EnviaEmailAlertasEstoque(string alertasEstoque, Pedido pedido, string nomeCanal, string idCanal )
        {

            var idErro = "EnviaEmailAlertasEstoque";
            try
            {

                var mensagem = $"ALERTA DE ESTOQUE - CANAL {nomeCanal}.\r\n\r\n" +
                               $"Ocorreram alterações no estoque após importação / liberação do pedido {pedido.NumeroInterno} - {pedido.Id} (id sistema).\r\n\r\n" +
                               $"{alertasEstoque}";

                var msg = new Servico.Ferramenta.Email.Modelo.MensagemEmail("Alerta de Estoque - " + nomeCanal + " " + idCanal, mensagem);
                msg.AdicionaDestinatario(Servico.Ferramenta.Email.Modelo.ConexaoSMTP.Email);
                Servico.Ferramentas.Email.EmailServico.Envia(msg);

            }
            catch (Exception ex)
            {
                this.AdicionaErro(ex, idErro);
            }

        }

        /// <summary>
        /// Both the API id and the CPF/CNPJ must be non-blank. ExistePedidoExterno gives the system
        /// id, and 0 or -1 both mean not found. A found id is then read in full through Le.
        /// </summary>
        public virtual Pedido LePedidoExterno(string idPedidoApi, string cnpjCpfCliente)
        {
            var idErro = "LePedidoExterno";
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(idPedidoApi) || Modelo._Util.Util.StringVaziaNulaEmBranco(cnpjCpfCliente))
            {
                this.AdicionaErro("Parametros idPedidoApi e cnpjCliente não podem ser nulos ou em branco.");
                return null;
            }
            else
            {
                try
                {
                    var idSistema = this.servicoPedido.ExistePedidoExterno(idPedidoApi, cnpjCpfCliente, null);
                    if (this.servicoPedido.TemErros())
                    {
                        this.AdicionaErro($"Erro ao consultar a existencia do pedido {idPedidoApi} (id api), {cnpjCpfCliente} (cnpj cliente).{Environment.NewLine}{this.servicoPedido.ExibeErros()}");
                        return null;
                    }

                    if (idSistema == 0 || idSistema == -1) return null;

                    return this.Le(idSistema.ToString());
                }
                catch (Exception ex)
                {
                    this.AdicionaErro(ex, idErro);
                    return null;
                }

            }

        }

        /// <summary>
        /// Reads an order by its system id as text; a blank id is rejected with an error and null.
        /// </summary>
        public virtual Pedido Le(string idPedidoSistema)
        {
            var idErro = "Le";
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(idPedidoSistema))
            {
                this.AdicionaErro("Parametro idPedidoSistema não pode ser nulo ou em branco.");
                return null;
            }
            else
            {
                try
                {
                    var retorno = this.servicoPedido.Ler(idPedidoSistema);
                    if (this.servicoPedido.TemErros())
                    {
                        this.AdicionaErro($"Erro ao ler pedido {idPedidoSistema} (id sistema).{Environment.NewLine}{this.servicoPedido.ExibeErros()}");
                        return null;
                    }

                    return retorno;
                }
                catch (Exception ex)
                {
                    this.AdicionaErro(ex, idErro);
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds a new customer from the API order. It sets the channel's seller, the customer
        /// code and the channel-configured codes, fills in a missing municipality code and defaults
        /// the route. Returns null when an exception occurs or the customer service reports errors.
        /// </summary>
        public virtual CliFor ConsisteCliForPedidoApi(TApi pedidoApi)
        {
            var idErro = "ConsisteCliForPedidoApi";

            try
            {
                var clifor = ConvertePedidoApiEmCliFor(pedidoApi);

                clifor.Vendedor = this.Canal.Vendedor;
                clifor.Codigo = this.RetornaCodigoClientePedidoApi(pedidoApi);
                // The customer is recorded as its own centralizing customer.
                clifor.CodCentralizadora = clifor.Codigo;

                // Runs only when the secondary municipality code is blank. The code found from the
                // main address's city and state is written to both addresses, even when the lookup
                // returned blank.
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(clifor.Secundario.CodigoMunicipio))
                {
                    var codigoMunicipio = this.servicoMunicipio.ConsultarCodigo(clifor.Endereco.Cidade, clifor.Endereco.Estado);

                    if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoMunicipio) || this.servicoMunicipio.Notificacoes.TemErros())
                    {
                        this.Notificacoes.AdicionaErro(this.servicoMunicipio.Notificacoes.ExibeErros, idErro);
                    }

                    clifor.Endereco.CodigoMunicipio = codigoMunicipio;
                    clifor.Secundario.CodigoMunicipio = codigoMunicipio;
                }

                clifor.CodCarteira = this.RetornaCodigoCarteiraCliente(pedidoApi);
                clifor.CodCatCredito = this.RetornaCodigoCategoriaCreditoCliente(pedidoApi);
                clifor.CodGrupoPreco = this.RetornaCodigoGrupoPrecoCliente(pedidoApi);
                clifor.CodGrupoImposto = this.RetornaCodigoGrupoImpostoCliente(pedidoApi);
                clifor.CodTerritorio = this.RetornaCodigoTerritorioCliente(pedidoApi);

                // A missing route, or one with a blank Id, becomes a route with Id "Z".
                if(clifor.Endereco.Rota == null || Modelo._Util.Util.StringVaziaNulaEmBranco(clifor.Endereco.Rota.Id)) clifor.Endereco.Rota = new Rota() { Id = "Z" };

                if (servicoCliFor.Notificacoes.TemErros()) return null;

                return clifor;
            }
            catch (Exception ex)
            {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// An existing customer with the same CPF/CNPJ is read and returned as is, without being
        /// updated from the API order. Otherwise a new one is built, saved and logged. Because
        /// ExisteClifor also returns false on errors, a failed check leads to a registration
        /// attempt.
        /// </summary>
        public virtual CliFor ConsisteGravaCliForPedidoApi(TApi pedidoApi)
        {
            var idErro = "ConsisteGravaCliForPedidoApi";

            var idPedidoapi = RetornaIdPedidoApi(pedidoApi);

            var cnpjCliente = RetornaCNPJCPFClientePedidoApi(pedidoApi);

            if (ExisteClifor(cnpjCliente)) return LeClifor(cnpjCliente);

            var clifor = ConsisteCliForPedidoApi(pedidoApi);

            if (clifor == null) return null;

            var gravado = GravaClifor(clifor, idPedidoapi);

            if (gravado == false) return null;

            this.AdicionaInformacao($"Novo cliente gravado com sucesso - código {clifor.Codigo} ({clifor.Nome}).", clifor, pedidoApi);

            return clifor;

        }

        /// <summary>
        /// Returns false for a blank document and when the customer service reports errors, so an
        /// error looks the same as "not found" to callers.
        /// </summary>
        public virtual bool ExisteClifor(string cnpjCpfClifor)
        {
            var idErro = "ExisteClifor";
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(cnpjCpfClifor))
            {
                this.AdicionaErro("CNPJ CPF Cliente passado como nulo.", idErro);
                return false;
            }
            else
            {
                try
                {
                    var retorno = this.servicoCliFor.ExistePorCNPJ(cnpjCpfClifor);

                    if (this.servicoCliFor.TemErros())
                    {
                        this.AdicionaErro($"Erro ao verificar existência de cliente - {cnpjCpfClifor}.{Environment.NewLine}{this.servicoCliFor.ExibeErros()}");
                        return false;
                    }

                    return retorno;
                }
                catch (Exception ex)
                {
                    this.AdicionaErro(ex, idErro);
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads a customer by CPF/CNPJ; a blank document or a service error gives null with an
        /// error recorded.
        /// </summary>
        public virtual CliFor LeClifor(string cnpjCpfClifor)
        {
            var idErro = "LeClifor";
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(cnpjCpfClifor))
            {
                this.AdicionaErro("CNPJ CPF Cliente passado como nulo.", idErro);
                return null;
            }
            else
            {
                try
                {
                    var retorno = this.servicoCliFor.LerPorCNPJ(cnpjCpfClifor);

                    if (this.servicoCliFor.TemErros())
                    {
                        this.AdicionaErro($"Erro ao ler cliente {cnpjCpfClifor}.{Environment.NewLine}{this.servicoCliFor.ExibeErros()}");
                        return null;
                    }

                    return retorno;
                }
                catch (Exception ex)
                {
                    this.AdicionaErro(ex, idErro);
                    return null;
                }
            }
        }

        /// <summary>
        /// Saves a new customer through the customer service; the API order id only appears in the
        /// error message.
        /// </summary>
        public virtual Boolean GravaClifor(CliFor clifor, string idPedidoApi)
        {
            var idErro = "GravaClifor";
            if (clifor == null)
            {
                this.AdicionaErro("Pedido passado como nulo.", idErro);
                return false;
            }
            else
            {
                try
                {
                    this.servicoCliFor.Incluir(clifor);

                    if (this.servicoCliFor.TemErros())
                    {
                        this.AdicionaErro($"Erro ao gravar cliente {clifor.Nome} ({clifor.CNPJ} do pedido {idPedidoApi} (id api).{Environment.NewLine}{this.servicoCliFor.ExibeErros()}");
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    this.AdicionaErro(ex, idErro);
                    return false;
                }
            }
        }

        #endregion

        #region Métodos Auxilares

        public void AdicionaInformacao(string mensagem, TApi pedidoApi, Pedido pedido)
        {
            // Formats through the three-string overload with the API id and the system id.
            this.AdicionaInformacao(mensagem, this.RetornaIdPedidoApi(pedidoApi), pedido.Id.ToString());
        }

        public void AdicionaInformacao(string mensagem, Pedido pedido)
        {
            // This overload puts the order's internal number in the "Id Api" slot. For message
            // "Pedido importado", NumeroInterno 123 and Id 45 the text is "Pedido importado - Id
            // Api: 123 - Id Sistema: 45."
            this.AdicionaInformacao(mensagem, pedido.NumeroInterno, pedido.Id.ToString());
        }

        public void AdicionaInformacao(string mensagem, string idPedidoApi, string idPedidoSistema)
        {
            this.AdicionaInformacao($"{mensagem} - Id Api: {idPedidoApi} - Id Sistema: {idPedidoSistema}.");
        }

        public void AdicionaInformacao(string mensagem, CliFor cliente, TApi pedidoApi)
        {
            // Appends the customer's name, CPF/CNPJ in parentheses and the API order id to the
            // message.
            this.AdicionaInformacao($"{mensagem} - {cliente.Nome} ({cliente.CNPJ}) - Id PedidoApi: {RetornaIdPedidoApi(pedidoApi)}");
        }
        #endregion
    }
}
