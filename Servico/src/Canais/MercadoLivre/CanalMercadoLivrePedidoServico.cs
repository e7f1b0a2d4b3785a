/*
 * Turns Mercado Livre orders into the system's own order (Pedido) and customer (CliFor) records.
 * ConsultaPagosApiAsync fetches the combined order, payment and shipping records through the
 * client built from the channel. ConvertePedidoApiEmPedido then builds the order. It calls
 * ConvertePedidoApiEmCliFor for the customer and the many Retorna* getters for single values.
 * Billing getters look up keyed entries in Pagamento.billing_info.additional_info through
 * IndiceValorBillingAdditionalInfo and usually fall back to the delivery getters, which read
 * Frete.receiver_address. Missing data usually becomes an empty or fixed default plus a message
 * through AdicionaInformacao, and the channel's configured lists (Transportadoras, CPGs) and codes
 * supply fallbacks and customer defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DfeClient.Canal.Base;
using DfeClient.Canais.MercadoLivre.Pedido;
using Modelo.APIExternas.MercadoLivre.Pedido;
using Modelo.Cadastro;
using Modelo.Comercial;
using Servico.Canais.Base;
using Modelo._Util;
using static Modelo._Util.Util;

namespace Servico.Canais.MercadoLivre
{
    /// <summary>
    /// Specialises the base order service for Mercado Livre: the first type argument is the
    /// combined order, payment and shipping record, and the second is one order line.
    /// </summary>
    public class CanalMercadoLivrePedidoServico : CanalPedidoServicoBase<MercadoLivrePedidoPagamentoFrete, MercadoLivreItensDoPedido>
    {
        /// <summary>
        /// Marketplace API client, created once per service instance from the channel's
        /// configuration; in this class only ConsultaPagosApiAsync uses it.
        /// </summary>
        MercadoLivrePedidoClient mlApi;
        public CanalMercadoLivrePedidoServico(Canal canal) : base(canal)
        {
            // The base constructor runs first, so Canal is already set when the client
            // configuration is built from it.
            mlApi = new MercadoLivrePedidoClient(ParametrosConfiguracaoClient.Converte(canal));
        }
        /// <summary>
        /// Returns a new empty list without calling the API, so this channel reports no orders
        /// awaiting payment.
        /// </summary>
        public override async Task<List<MercadoLivrePedidoPagamentoFrete>> ConsutalAPagarApi()
        {
            string idErro = "ConsutalAPagarApi";
            List<MercadoLivrePedidoPagamentoFrete> listaPedidos = new List<MercadoLivrePedidoPagamentoFrete>();
            return listaPedidos;
        }
        /// <summary>
        /// Gets the order list from the client in one call. Errors the client reports are added
        /// under this method's name, but the list is still returned. A null result or any exception
        /// gives an empty list, so every path returns a list the caller can enumerate.
        /// </summary>
        public override async Task<List<MercadoLivrePedidoPagamentoFrete>> ConsultaPagosApiAsync()
        {
            string idErro = nameof(ConsultaPagosApiAsync);
            try
            {
                var pedidosAPagar = await mlApi.Listar();
                if (mlApi.TemErros(null))
                    AdicionaErro(mlApi.ExibeErros(true, null), idErro);
                return pedidosAPagar ?? new List<MercadoLivrePedidoPagamentoFrete>();
            }
            catch (Exception ex)
            {
                // This overload receives no idErro; the text carries the channel name and the
                // exception message.
                AdicionaErro($"Erro ao consultar lista de pedidos a pagar na api {Canal.Nome}.{Environment.NewLine}{ex.Message}");
                return new List<MercadoLivrePedidoPagamentoFrete>();
            }
        }

        /// <summary>
        /// Builds a new Pedido (Id 0) from one API record. The customer is built fresh by
        /// ConvertePedidoApiEmCliFor on every call, and its address list is reused for the delivery
        /// address. Shipping fields are filled only when freight data exists with a positive base
        /// cost.
        /// </summary>
        public override Pedido ConvertePedidoApiEmPedido(MercadoLivrePedidoPagamentoFrete pedidoApi)
        {
            Pedido pedido = new Pedido();
            pedido.Id = 0;
            // The marketplace order id becomes the internal number; the external number stays
            // empty.
            pedido.NumeroInterno = RetornaIdPedidoApi(pedidoApi);
            pedido.NumeroExterno = "";
            pedido.Presencial = "2";
            pedido.Origem = "MELI";
            // Falls back to the current time when the API has no creation date; DataBase copies
            // whatever was chosen here.
            pedido.DataPedido = RetornaDataCriacaoPedidoAPI(pedidoApi);
            pedido.DataDigitacao = DateTime.Now;
            pedido.DataBase = pedido.DataPedido;
            // Kept in a local because the freight block below picks the delivery address out of
            // clifor.Enderecos.
            var clifor = ConvertePedidoApiEmCliFor(pedidoApi);
            pedido.Agente = new Agente(clifor);
            pedido.Filial = null;
            pedido.CPG = null;
            pedido.Vendedor = null;
            pedido.Status = "A";
            pedido.StatusNome = "A";
            #region transportadora
            // Without freight data, or with base_cost zero or less, Transportadora, Despesas,
            // DataPrevEntrega and EnderecoEntrega keep the Pedido defaults. The gate tests
            // base_cost, but the expense value below comes from shipping_option.cost. A record
            // with base_cost 10 and cost 0 therefore enters this block but adds no FRETE expense.
            if (pedidoApi.Frete != null && pedidoApi.Frete.base_cost > 0)
            {
                // Builds the carrier code from the shipping mode and option name in upper case,
                // e.g. mode "me2" and option "Normal" give "ME2-NORMAL"; this is the raw code, not
                // a lookup through Canal.Transportadoras.
                string transportadoraRetornadaApi = RetornaTipoFretePedidoAPI(pedidoApi);
                decimal valorFrete = RetornaValorFretePedidoAPI(pedidoApi);
                if (Util.StringVaziaNulaEmBranco(transportadoraRetornadaApi))
                {
                    // Needs at least one carrier configured on the channel; indexing an empty list
                    // throws.
                    transportadoraRetornadaApi = Canal.Transportadoras[0].Id;
                }
                pedido.Transportadora.Codigo = transportadoraRetornadaApi;
                pedido.Transportadora.Nome = string.Empty;
                // The same freight value goes both into VrDespesaDentro and into a single FRETE
                // expense flagged "D"; a zero cost leaves both untouched.
                if (valorFrete > 0)
                {
                    pedido.VrDespesaDentro = valorFrete;
                    pedido.Despesas = new List<MVDespesa>() {
                new MVDespesa()
                {
                    Valor = valorFrete,
                    FlagDentroFora = "D",
                    Codigo = "FRETE",
                }};
                }
                // Uses the API's estimated delivery date, or payment/creation date plus the
                // channel's delivery days when none is given.
                pedido.DataPrevEntrega = RetornaDataEntregaPedidoAPI(pedidoApi);
                pedido.HorarioEntrega = "";
                // ConvertePedidoApiEmCliFor adds one address to Enderecos. If an entry of type "E"
                // exists, the first one is converted and used. Otherwise the billing address (type
                // "C") becomes the delivery address.
                var endereco = clifor.Enderecos.Count(x => x.Tipo == "E") > 0 ? Endereco.Converte(clifor.Enderecos.FirstOrDefault(x => x.Tipo == "E")) : clifor.Endereco;
                pedido.EnderecoEntrega = endereco;
                pedido.Variante = string.Empty;
            }
            #endregion
            pedido.CifFob = "1";
            pedido.Liberacao = "S";
            // Order value and merchandise value both end up as paid_amount, because
            // RetornaValorProdutosPedidoAPI returns the total paid; paid_amount 150 gives 150 in
            // both.
            pedido.Valor = RetornaValorTotalPagoPedidoAPI(pedidoApi);
            pedido.VrMercadoria = RetornaValorProdutosPedidoAPI(pedidoApi);
            pedido.VrServico = 0;
            // Desconto and DescontoGeralValor both get the coupon amount (0 without a coupon),
            // while the general discount percentage stays 0.
            pedido.Desconto = RetornaValorDescontosPedidoAPI(pedidoApi);
            pedido.DescontoGeralPerc = 0;
            pedido.DescontoGeralValor = RetornaValorDescontosPedidoAPI(pedidoApi);
            // Both weight getters return 0 for this channel, so order weights are always zero.
            pedido.PesoLiquido = RetornaPesoLiquidoPedidoAPI(pedidoApi);
            pedido.PesoBruto = RetornaPesoBrutoPedidoAPI(pedidoApi);
            #region Itens do pedido
            // order_items must be non-null, since the loop enumerates it directly; an empty list
            // gives an order with no items.
            var listaItens = RetornaListaItensPedidoAPI(pedidoApi);
            List<PedidoItem> itensPedido = new List<PedidoItem>();
            foreach (var item in listaItens)
            {
                var itemPedido = new PedidoItem();
                // The seller SKU is used both as the alternative code and as the product code, so
                // the product is matched only by SKU.
                itemPedido.CodAlternativo = RetornaCodigoProdutoItemAPI(item);
                itemPedido.QPedida = RetornaQuantidadePedidaItemAPI(item);
                itemPedido.VrUnit = RetornaValorUnitarioItemAPI(item);
                // The line total is gross_price from the API, not VrUnit times QPedida; the two
                // can differ when the API's prices differ.
                itemPedido.Valor = RetornaValorTotalItemAPI(item);
                itemPedido.PesoBruto = RetornaPesoBrutoItemAPI(item);
                itemPedido.PesoLiquido = RetornaPesoLiquidoItemAPI(item);
                // A new Produto holding only the code; no other product data is loaded here.
                itemPedido.Produto = new Produto();
                itemPedido.Produto.Codigo = RetornaCodigoProdutoItemAPI(item);
                itensPedido.Add(itemPedido);
            }
            pedido.Itens = itensPedido;
            #endregion
            #region Obs
            // RetornaObservacaoClientePedidoAPI returns "" for this channel, so this step leaves
            // whatever Observacao already held.
            pedido.Observacao = RetornaObservacaoClientePedidoAPI(pedidoApi) + pedido.Observacao;
            // Puts the delivery summary line (dates, contact, comment, coordinates) first and a
            // line break before the earlier text; with no freight data the first line is empty.
            pedido.Observacao = RetornaComplementoEnderecoEntrega(pedidoApi) + Environment.NewLine + pedido.Observacao;
            #endregion
            return pedido;
        }
        /// <summary>
        /// Builds a new customer from the order each time. The code is "MELI" plus the buyer id.
        /// The document length decides between legal and natural person. Portfolio, seller,
        /// territory and tax/price/credit groups come from the channel. The billing address is
        /// filled from billing_info with delivery fallbacks, and exactly one address is added to
        /// Enderecos.
        /// </summary>
        public override CliFor ConvertePedidoApiEmCliFor(MercadoLivrePedidoPagamentoFrete pedidoApi)
        {
            CliFor clifor = new CliFor();

            // Buyer id 12345 gives code "MELI12345", so the same buyer always maps to the same
            // code.
            clifor.Codigo = "MELI" + RetornaCodigoClientePedidoApi(pedidoApi);

            clifor.Nome = RetornaNomeClientePedidoApi(pedidoApi);
            clifor.NomeReduzido = Truncar(clifor.Nome, 10);
            var CNPJCPF = RetornaCNPJCPFClientePedidoApi(pedidoApi);
            var ierg = RetornaIERGClientePedidoApi(pedidoApi);
            var sexo = RetornaSexoClientePedidoApi(pedidoApi);
            // Only the string length decides the person type. A CPF has 11 digits and a CNPJ 14,
            // so a bare CPF goes to the natural-person branch, a bare CNPJ to the legal-person
            // branch, and an empty document ("" when no source has one) to the natural-person
            // branch.
            if (CNPJCPF.Length > 11)
            {
                clifor.CNPJ = CNPJCPF;
                // RetornaIERGClientePedidoApi already returns "ISENTO" when no state registration
                // entry exists; this check covers an entry whose value is blank.
                clifor.InscricaoEstadual = StringVaziaNulaEmBranco(ierg) ? "ISENTO" : ierg;
                clifor.InscMunicipal = "";

                clifor.Pessoa = "J";
                clifor.PessoaNome = "Juridica";
                clifor.Sexo = "J";
                clifor.SexoNome = "Jurídico";
                clifor.HabilitacaoSituacao = "N";
                clifor.HabilitacaoSituacaoNome = "";
                clifor.HabilitacaoData = DateTime.Now;
                clifor.HabilitacaoCodigo = "";

                clifor.TipoContribuinte = StringVaziaNulaEmBranco(clifor.InscricaoEstadual) ? "2" : "1"; // 1 - Contribuinte de ICMS, 2 - Isento de IE, 9 - Não contribuinte
            }
            else
            {

                clifor.CNPJ = CNPJCPF;
                clifor.InscricaoEstadual = "ISENTO";
                clifor.Pessoa = "F";
                clifor.PessoaNome = "Física";
                // Sexo is "M" when billing doc_type is "cpf" and "J" otherwise; SexoNome maps only
                // "M" to Masculino, so any other value, "J" included, becomes Feminino.
                clifor.Sexo = sexo;
                clifor.SexoNome = (sexo == "M") ? "Masculino" : "Feminino";
                clifor.HabilitacaoSituacao = "N";
                clifor.HabilitacaoSituacaoNome = "";
                clifor.HabilitacaoData = DateTime.Now;
                clifor.HabilitacaoCodigo = "";

                clifor.TipoContribuinte = "9"; // 1 - Contribuinte de ICMS, 2 - Isento de IE, 9 - Não contribuinte
            }
            clifor.TipoDocumento = "";
            clifor.Documento = "";
            // The following codes come from the channel configuration, so every customer created
            // through this channel shares them.
            clifor.CodCarteira = Canal.CliforCarteiraCodigo;
            clifor.CodCentralizadora = "";
            clifor.CentralizadoraNome = "";
            clifor.Status = "A";
            clifor.StatusNome = "ATIVO";
            clifor.Vendedor = Canal.Vendedor;
            clifor.VendedorLista = "";
            clifor.CodPromotor = "";
            clifor.CodEquipe = "";
            clifor.CodTerritorio = Canal.CliforTerritorioCodigo;
            clifor.CodGrupoImposto = Canal.CliforGrupoImpostoCodigo;
            clifor.CodGrupoPreco = Canal.CliforGrupoPrecoCodigo;
            clifor.CodCatCredito = Canal.CliforCategoriaCreditoCodigo;
            clifor.CNAE = "";
            clifor.NIRE = "";
            // Overwritten to 0 further down; the returned customer has XComissao 0.
            clifor.XComissao = 1;
            clifor.RegimeTributario = "";
            clifor.CodPerfil = "1";
            clifor.CodContabil = "";

            #region Endereço Cobrança e entrega
            // Billing address, type "C". Each field reads its billing_info entry and, for most
            // fields, falls back to the matching delivery value when the entry is missing.
            clifor.Endereco = new Endereco();
            clifor.Endereco.Tipo = "C";
            clifor.Endereco.Logradouro = RetornaLogradouroClientePedidoApi(pedidoApi);
            clifor.Endereco.Numero = ConverteParaInteiro(RetornaNumeroEnderecoClientePedidoApi(pedidoApi));
            clifor.Endereco.Complemento = RetornaComplementoEnderecoClientePedidoApi(pedidoApi);
            clifor.Endereco.Bairro = RetornaBairroClientePedidoApi(pedidoApi);
            clifor.Endereco.Cidade = RetornaCidadeClientePedidoApi(pedidoApi);
            clifor.Endereco.CEP = RetornaCepClientePedidoApi(pedidoApi);
            clifor.Endereco.Estado = RetornaUFClientePedidoApi(pedidoApi);
            clifor.Endereco.Pais = RetornaPaisClientePedidoApi(pedidoApi);
            // Reference point and complement both hold the billing COMMENT value, or "" when
            // absent.
            clifor.Endereco.PontoReferencia = RetornaComplementoEnderecoClientePedidoApi(pedidoApi);
            clifor.Endereco.Distrito = RetornaDistritoClientePedidoApi(pedidoApi);
            clifor.Endereco.Contato = clifor.Nome;
            clifor.Endereco.Telefone = RetornaTelefoneClientePedidoApi(pedidoApi);
            clifor.Endereco.TaxaEntrega = 0;
            clifor.Endereco.DataPrevistaEntrega = DateTime.Now;
            clifor.Endereco.HorarioEntrega = "";
            clifor.Endereco.CodigoMunicipio = "";
            clifor.Endereco.Rota = null;

            // Delivery address, type "E", built only from receiver_address getters, so fields
            // become empty (or a fixed phone) when freight data is missing.
            var enderecoEntrega = new CliforEndereco();
            // Id is "ENT" plus the buyer id, cut to 16 characters, e.g. "ENT12345"; the secondary
            // address below gets the same Id and Nome.
            enderecoEntrega.Id = Truncar("ENT" + RetornaCodigoClientePedidoApi(pedidoApi), 16) ?? "";
            enderecoEntrega.Nome = Truncar("End. entrega de " + RetornaNomeClientePedidoApi(pedidoApi) + " (MELI)", 50) ?? "";
            enderecoEntrega.Tipo = "E";
            enderecoEntrega.Classe = enderecoEntrega.Tipo ?? "";
            enderecoEntrega.Logradouro = RetornaLogradouroEntrega(pedidoApi);
            enderecoEntrega.Numero = ConverteParaInteiro(RetornaNumeroEnderecoEntrega(pedidoApi));
            enderecoEntrega.Complemento = RetornaComplementoEnderecoEntrega(pedidoApi);
            enderecoEntrega.Bairro = RetornaBairroEntrega(pedidoApi);
            enderecoEntrega.Cidade = RetornaCidadeEntrega(pedidoApi);
            enderecoEntrega.CEP = RetornaCepEntrega(pedidoApi);
            enderecoEntrega.Estado = RetornaUFEntrega(pedidoApi);
            enderecoEntrega.Pais = RetornaPaisEntrega(pedidoApi);
            // Contact is the receiver name, which is emptied when blank or "XXXXXXX".
            enderecoEntrega.Contato = RetornaNomeContatoEntrega(pedidoApi);
            enderecoEntrega.TelefonePrincipal = RetornaTelefoneEntrega(pedidoApi);
            enderecoEntrega.TelefoneWhatsApp = RetornaCelularEntrega(pedidoApi);
            enderecoEntrega.TelefoneOutros = "";
            enderecoEntrega.EMail = "";
            enderecoEntrega.PontoReferencia = RetornaComplementoEnderecoEntrega(pedidoApi);
            enderecoEntrega.Distrito = RetornaDistritoEntrega(pedidoApi);
            enderecoEntrega.CodigoMunicipio = "";
            enderecoEntrega.HorarioEntrega = "";
            enderecoEntrega.CNPJ = "";
            enderecoEntrega.Personalidade = "F";

            // A copy of the billing address relabelled as a delivery address; it is always stored
            // in Secundario, whichever address goes into Enderecos.
            var enderecoSecundario = CliforEndereco.Converte(clifor.Endereco);
            enderecoSecundario.Id = Truncar("ENT" + RetornaCodigoClientePedidoApi(pedidoApi), 16) ?? "";
            enderecoSecundario.Nome = Truncar("End. entrega de " + RetornaNomeClientePedidoApi(pedidoApi) + " (MELI)", 50) ?? "";

            clifor.Secundario = enderecoSecundario;
            // Falls back to the billing copy when the delivery street is empty, which also covers
            // a "XXXXXXX" street already emptied by RetornaLogradouroEntrega. With no freight data
            // the street is "Rua Cliente", not empty, so the mostly empty delivery address is
            // kept.
            if (StringVaziaNulaEmBranco(enderecoEntrega.Logradouro) || enderecoEntrega.Logradouro == "XXXXXXX")
                clifor.Enderecos.Add(enderecoSecundario);
            else
                clifor.Enderecos.Add(enderecoEntrega);
            #endregion
            clifor.Renda = 0;
            clifor.Compras = 0;
            clifor.DiasAtraso = 0;
            clifor.UltimaCompra = DateTime.Now;
            clifor.MorAtraso = 0;
            clifor.EMailNFe = RetornaEmailNFEClientePedidoAPI(pedidoApi);
            clifor.EMailFinanceiro = RetornaEmailFinanceiroClientePedidoAPI(pedidoApi);
            // Registration and inclusion dates take today's date without time; birth date and last
            // purchase take the current time.
            clifor.Data = DateTime.Now.Date;
            clifor.DataInclusao = DateTime.Now.Date;
            clifor.DataNascimento = RetornaDataNascimentoClientePedidoAPI(pedidoApi);
            clifor.XComissao = 0;
            // Records the source order id in the customer's text so the record can be traced back
            // to the order.
            clifor.Texto = "Cadastro realizado com dados do pedido " + RetornaIdPedidoApi(pedidoApi) + " do Mercado Livre";
            clifor.Arquivo = "";
            clifor.Filiacao = "";
            clifor.Ficha = "";
            clifor.XCusto = 1;
            clifor.Qualidade = 0;
            clifor.Essencia = "C";
            clifor.EssenciaNome = "Cliente";
            clifor.CodContabil = "";
            clifor.Atraso = 0;
            clifor.Debito = 0;
            clifor.DebitoAtraso = 0;
            clifor.LimiteCredito = 0;
            clifor.DescIncondicional = 0;
            clifor.PercRedBaseISS = 0;
            clifor.PercRedBasePIS = 0;
            clifor.PercRedBaseCOFINS = 0;
            clifor.PercRedBaseCSLL = 0;
            clifor.PercRedBasePCC = 0;
            clifor.Anotacoes = new List<CliForAnotacao>();
            return clifor;
        }

        /// <summary>
        /// Order id as text; this is what ConvertePedidoApiEmPedido stores as NumeroInterno.
        /// </summary>
        public override string RetornaIdPedidoApi(MercadoLivrePedidoPagamentoFrete pedidoApi)
        {
            return pedidoApi.Pedido.id.ToString();
        }
        public override bool RetornaPedidoApiPago(MercadoLivrePedidoPagamentoFrete pedidoApi)
        {
            // Case-insensitive match on "paid"; any other status, "cancelled" included, returns
            // false.
            return pedidoApi.Pedido.status.ToLower() == "paid";
        }
        public override bool RetornaPedidoAPICancelado(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            // Case-insensitive match on "cancelled", so a paid order is never reported as
            // cancelled.
            return pedidoAPI.Pedido.status.ToLower() == "cancelled";
        }
        public override string RetornaFormaPagamentoPedidoApi(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            // Looks up the channel's payment condition mapped to IdCanal "ML". When none maps, or
            // it maps to a blank value, the first configured condition is used and an
            // informational message is added; the channel needs at least one condition.
            string retorno = Canal.CPGs.FirstOrDefault(x => x.IdCanal == "ML")?.CPGInterna ?? "";
            if (StringVaziaNulaEmBranco(retorno))
            {
                retorno = Canal.CPGs[0].CPGInterna;
                AdicionaInformacao("Não foi possível ler a CPG a partido do codigo ML vindo do canal. Utilizando a primeira da lista do canal.");
            }
            return retorno;
        }
        /// <summary>
        /// Returns an internal carrier code, unlike the raw mode-option code stored by
        /// ConvertePedidoApiEmPedido. The shipping option name is matched against each configured
        /// carrier's IdCanal, and the first configured carrier is used when there is no freight
        /// data or no match.
        /// </summary>
        public override string RetornaTransportadoraPedidoApi(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            if (pedidoapi.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Utilizando a primeira da lista de transportadoras do canal.");
                // The null-conditional guards only a null first element; an empty carrier list
                // still throws.
                return Canal.Transportadoras[0]?.TransportadoraInterna;
            }
            var codigoTransportadoraAPI = pedidoapi.Frete.shipping_option.name;
            string retorno = Canal.Transportadoras.FirstOrDefault(x => x.IdCanal == codigoTransportadoraAPI)?.TransportadoraInterna;
            if (StringVaziaNulaEmBranco(retorno))
            {
                retorno = Canal.Transportadoras[0]?.TransportadoraInterna;
                AdicionaInformacao("Não foi possível ler a transportadora a partido do codigo " + codigoTransportadoraAPI + " vindo do canal. Utilizando a primeira da lista do canal.");
            }
            return retorno;
        }
        /// <summary>
        /// Without freight data, or without an offset date, the delivery date is the approved
        /// payment date (else creation date) plus Canal.DiasParaEntrega; payment on day D with 5
        /// days gives D+5. Only the no-freight path adds a message.
        /// </summary>
        public override DateTime RetornaDataEntregaPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                DateTime dataPagamentoOuCriacaoComDiasEntrega = RetornaDataPagamentoPedidoAPI(pedidoAPI) ?? RetornaDataCriacaoPedidoAPI(pedidoAPI);
                dataPagamentoOuCriacaoComDiasEntrega = dataPagamentoOuCriacaoComDiasEntrega.AddDays((double)RetornaDiasEntregaPedidoAPI(pedidoAPI));
                AdicionaInformacao($"Frete indefinido. Não foi possível retornar a DataEntrega do pedido. Retornando {dataPagamentoOuCriacaoComDiasEntrega}.");
                return dataPagamentoOuCriacaoComDiasEntrega;
            }

            // Walks shipping_option, estimated_delivery_time and offset without null checks, so
            // these objects must be present whenever Frete is.
            DateTime? getValueOrDefault = pedidoAPI.Frete.shipping_option.estimated_delivery_time.offset.date;
            if (getValueOrDefault == null)
            {
                DateTime dataPagamentoOuCriacaoComDiasEntrega = RetornaDataPagamentoPedidoAPI(pedidoAPI) ?? RetornaDataCriacaoPedidoAPI(pedidoAPI);
                dataPagamentoOuCriacaoComDiasEntrega = dataPagamentoOuCriacaoComDiasEntrega
                    .AddDays((double)RetornaDiasEntregaPedidoAPI(pedidoAPI));
                return dataPagamentoOuCriacaoComDiasEntrega;
            }
            else
                return getValueOrDefault.Value;
        }
        /// <summary>
        /// One fixed number of days per channel, the same for every order.
        /// </summary>
        public override int RetornaDiasEntregaPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return Canal.DiasParaEntrega;
        }
        public override string RetornaObservacaoClientePedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return "";
        }
        public override DateTime RetornaDataCriacaoPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            // Creation date from the order, or the current time when the API sends none.
            DateTime? dateTime = pedidoAPI.Pedido.date_created;
            return (!dateTime.HasValue) ? DateTime.Now : dateTime.GetValueOrDefault();
        }

        /// <summary>
        /// Prefers date_approved of the first Mercado Pago entry. If the list is null or that date
        /// is null, it takes the first approved or refunded payment of the order. When neither
        /// exists it adds a message and falls through, returning null. A non-null Mercado Pago list
        /// must have at least one element, because index 0 is read directly.
        /// </summary>
        public override DateTime? RetornaDataPagamentoPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.ListaMercadoPagoV1 == null || pedidoAPI?.ListaMercadoPagoV1[0].date_approved == null)
            {
                // Pedido.payments must be non-null here, because the filter enumerates it.
                MercadoLivrePagamentoPedido pagamento = RetornaListaPagamentosAprovadosPedidoAPI(pedidoAPI.Pedido.payments).FirstOrDefault();
                if (pagamento == null || pagamento.date_approved == null)
                    AdicionaInformacao("Não foi possível retornar a DataPagamento do pedido. Pagamento indefinido.");
                else
                    return pagamento.date_approved;
            }
            // Reached only when the first Mercado Pago date exists, or when no payment date was
            // found; in the second case this evaluates to null.
            return pedidoAPI.ListaMercadoPagoV1?[0].date_approved;
        }
        public override string RetornaCodigoClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            return pedidoapi.Pedido.buyer.Id.ToString();
        }


        /// <summary>
        /// Takes the first additional_info entry typed FIRST_NAME or BUSINESS_NAME, whichever comes
        /// first in the list, and appends LAST_NAME with a space when present, so A and B give "A
        /// B". With neither key it uses the delivery contact name, which is "" without freight
        /// data.
        /// </summary>
        public override string RetornaNomeClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            int indiceValorFirstName = IndiceValorBillingAdditionalInfo(pedidoAPI,
                "FIRST_NAME",
                "BUSINESS_NAME");
            if (-1 == indiceValorFirstName)
                return RetornaNomeContatoEntrega(pedidoAPI);

            var firstName = pedidoAPI.Pagamento.billing_info.additional_info[indiceValorFirstName].Value;
            var lastName = pedidoAPI.Pagamento.billing_info.additional_info.Where(
                x => x.Type == "LAST_NAME").FirstOrDefault()?.Value ?? "";

            return pedidoAPI.Pagamento.billing_info.additional_info[indiceValorFirstName].Value + (StringVaziaNulaEmBranco(lastName) ? "" : " " + lastName);
        }
        public override string RetornaNomeReduzidoClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            // Repeats the buyer nickname with a space between, e.g. "ABC" gives "ABC ABC".
            return (pedidoAPI.Pedido.buyer.Nickname + " " + pedidoAPI.Pedido.buyer.Nickname);
        }

        public override string RetornaSexoClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            // Pagamento and billing_info must be present, and doc_type non-null;
            // ConvertePedidoApiEmCliFor calls this for every order.
            var tipoDocumento = pedidoAPI.Pagamento.billing_info.doc_type;
            // Case-insensitive: only doc_type "cpf" gives "M"; everything else, "CNPJ" included,
            // gives "J".
            string sexoRetornado = "cpf" == tipoDocumento.ToLower() ? "M" : "J";
            return sexoRetornado;
        }
        public override DateTime RetornaDataNascimentoClientePedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            // No birth date comes from the API, so the current time is used.
            return DateTime.Now;
        }
        /// <summary>
        /// Checks three sources in order: billing_info.doc_number, the DOC_NUMBER entry in
        /// additional_info, and the first Mercado Pago payer's identification number. The first
        /// non-blank value is returned unchanged, without stripping punctuation, and "" is returned
        /// when all three are blank.
        /// </summary>
        public override string RetornaCNPJCPFClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            var cnpjDocNumerot = pedidoAPI.Pagamento?.billing_info.doc_number;
            int indiceValorDocNumber = IndiceValorBillingAdditionalInfo(pedidoAPI,
                "DOC_NUMBER");
            // A -1 index (no Pagamento, no entries or no DOC_NUMBER key) or a null value gives "".
            var cnpjDocNumberPropriedade = indiceValorDocNumber != -1 ? pedidoAPI.Pagamento?.billing_info.additional_info[indiceValorDocNumber]?.Value ?? "": "";
            // A non-null Mercado Pago list needs at least one element with payer and
            // Identification set, since this is read before any source is chosen.
            var cnjpPayerIdentification = pedidoAPI.ListaMercadoPagoV1?[0].payer.Identification.Number;
            if (!StringVaziaNulaEmBranco(cnpjDocNumerot))
                return cnpjDocNumerot;
            if (!StringVaziaNulaEmBranco(cnpjDocNumberPropriedade))
                return cnpjDocNumberPropriedade;
            if (!StringVaziaNulaEmBranco(cnjpPayerIdentification))
                return cnjpPayerIdentification;
            return "";

        }
        public override string RetornaIERGClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            int indiceValorStateRegistration = IndiceValorBillingAdditionalInfo(pedidoAPI,
                "STATE_REGISTRATION");
            // Uses 14 or more characters for a legal person, while ConvertePedidoApiEmCliFor uses
            // more than 11. A 12- or 13-character document is filed as a company there but gets no
            // warning here.
            bool pessoaJuridica = RetornaCNPJCPFClientePedidoApi(pedidoAPI).Length >= 14;
            if (-1 == indiceValorStateRegistration)
            {
                if (pessoaJuridica)
                    AdicionaInformacao("Não foi possível encontrar a IE RG do cliente. Favor conferir.");
                // Missing state registration becomes "ISENTO"; only documents judged to be a
                // company's get the warning.
                return "ISENTO";
            }
            return pedidoAPI.Pagamento.billing_info.additional_info[indiceValorStateRegistration].Value;
        }
        /// <summary>
        /// Turns the STATE_NAME entry into a UF code through Estado.RetornaUF; a missing key or an
        /// empty conversion falls back to the delivery UF.
        /// </summary>
        public override string RetornaUFClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            int indiceValorStateName = IndiceValorBillingAdditionalInfo(pedidoAPI,
                "STATE_NAME");
            if (-1 == indiceValorStateName)
                return RetornaUFEntrega(pedidoAPI);
            var stateName = pedidoAPI.Pagamento.billing_info.additional_info[indiceValorStateName].Value;
            var retorno = Estado.RetornaUF(stateName);
            if (StringVaziaNulaEmBranco(retorno))
                return RetornaUFEntrega(pedidoAPI);
            return retorno;
        }
        /// <summary>
        /// Returns the COUNTRY_ID entry or ""; unlike most billing getters it has no delivery
        /// fallback.
        /// </summary>
        public override string RetornaPaisClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            int indiceCountry = IndiceValorBillingAdditionalInfo(pedidoapi,
                "COUNTRY_ID");
            return indiceCountry > -1 ? pedidoapi.Pagamento.billing_info.additional_info[indiceCountry].Value : "";
        }
        /// <summary>
        /// ZIP_CODE entry when present, otherwise the delivery CEP; the value is returned
        /// unformatted.
        /// </summary>
        public override string RetornaCepClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            int indiceValorZipCode = IndiceValorBillingAdditionalInfo(pedidoAPI, "ZIP_CODE");
            if (-1 == indiceValorZipCode)
                return RetornaCepEntrega(pedidoAPI);
            return pedidoAPI.Pagamento.billing_info.additional_info[indiceValorZipCode].Value;
        }
        /// <summary>
        /// CITY_NAME entry when present, otherwise the delivery city name.
        /// </summary>
        public override string RetornaCidadeClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            int indiceValorCityName = IndiceValorBillingAdditionalInfo(pedidoAPI,
                "CITY_NAME");
            if (-1 == indiceValorCityName)
                return RetornaCidadeEntrega(pedidoAPI);
            return pedidoAPI.Pagamento.billing_info.additional_info[indiceValorCityName].Value;
        }
        public override string RetornaDistritoClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return "";
        }
        /// <summary>
        /// NEIGHBORHOOD entry when present, otherwise the delivery neighbourhood.
        /// </summary>
        public override string RetornaBairroClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            int indiceValorNeighborhood = IndiceValorBillingAdditionalInfo(pedidoAPI,
                "NEIGHBORHOOD");
            if (-1 == indiceValorNeighborhood)
                return RetornaBairroEntrega(pedidoAPI);
            return pedidoAPI.Pagamento.billing_info.additional_info[indiceValorNeighborhood].Value;
        }
        /// <summary>
        /// COMMENT entry or ""; there is no delivery fallback.
        /// </summary>
        public override string RetornaComplementoEnderecoClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            int indiceValorComment = IndiceValorBillingAdditionalInfo(pedidoAPI,
                "COMMENT");
            return indiceValorComment > -1 ? pedidoAPI.Pagamento.billing_info.additional_info[indiceValorComment].Value : "";
        }
        /// <summary>
        /// STREET_NUMBER entry as text; ConvertePedidoApiEmCliFor turns it into an integer. Missing
        /// key falls back to the delivery street number.
        /// </summary>
        public override string RetornaNumeroEnderecoClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            int indiceValorStreetNumber = IndiceValorBillingAdditionalInfo(pedidoAPI,
                "STREET_NUMBER");
            if (-1 == indiceValorStreetNumber)
                return RetornaNumeroEnderecoEntrega(pedidoAPI);
            return pedidoAPI.Pagamento.billing_info.additional_info[indiceValorStreetNumber].Value;
        }
        /// <summary>
        /// STREET_NAME entry when present. Otherwise it takes the delivery street, which is "Rua
        /// Cliente" when there is no freight data.
        /// </summary>
        public override string RetornaLogradouroClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            int indiceValorStreetName = IndiceValorBillingAdditionalInfo(pedidoAPI,
                "STREET_NAME");
            if (-1 == indiceValorStreetName)
                return RetornaLogradouroEntrega(pedidoAPI);
            return pedidoAPI.Pagamento.billing_info.additional_info[indiceValorStreetName].Value;
        }
        /// <summary>
        /// NF-e and financial e-mails are the same value.
        /// </summary>
        public override string RetornaEmailNFEClientePedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return RetornaEmailFinanceiroClientePedidoAPI(pedidoAPI);
        }
        public override string RetornaEmailFinanceiroClientePedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return (pedidoAPI.Pedido.buyer.Nickname + "@cliMeliSemEmail.com");
        }
        public override string RetornaCelularClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return RetornaTelefoneClientePedidoApi(pedidoAPI);
        }

        /// <summary>
        /// Area code followed by number from the first Mercado Pago payer, e.g. "11" and "40000000"
        /// give "1140000000". When the list is null or the number is blank it uses the delivery
        /// phone, which is "" without freight data or a fixed number when the receiver phone is
        /// blank.
        /// </summary>
        public override string RetornaTelefoneClientePedidoApi(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.ListaMercadoPagoV1 == null || StringVaziaNulaEmBranco(pedidoAPI.ListaMercadoPagoV1[0].payer.Phone.Number))
            {
                AdicionaInformacao("Não foi possível retornar o Telefone do cliente. MercadoPagoV1 indefinido. Retornando o telefone do frete ou ficticio.");
                return RetornaTelefoneEntrega(pedidoAPI);
            }
            return (pedidoAPI.ListaMercadoPagoV1[0].payer.Phone.Area_Code + pedidoAPI.ListaMercadoPagoV1[0].payer.Phone.Number);
        }
        /// <summary>
        /// Empty when there is no freight data or when the receiver name is blank or "XXXXXXX".
        /// </summary>
        public override string RetornaNomeContatoEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar nome do contato de entrega do pedido.");
                return string.Empty;
            }
            string retorno = pedidoAPI?.Frete?.receiver_address?.Receiver_Name;
            if (StringVaziaNulaEmBranco(retorno) || "XXXXXXX" == retorno)
                retorno = string.Empty;
            return retorno;
        }
        /// <summary>
        /// Takes the part after the first '-' of the state id, so "BR-SP" gives "SP". An id without
        /// '-', a blank id or "XXXXXXX" gives "".
        /// </summary>
        public override string RetornaUFEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar a UF de entrega do pedido.");
                return string.Empty;
            }
            string retorno = pedidoAPI.Frete.receiver_address.State.Id;
            if (StringVaziaNulaEmBranco(retorno) || "XXXXXXX" == retorno)
                retorno = string.Empty;
            var partesUF = retorno.Split('-', StringSplitOptions.None);
            return partesUF.Length > 1 ? partesUF[1] : string.Empty;
        }
        /// <summary>
        /// The delivery getters below share one rule: without freight data they add a message and
        /// return "", and a blank or "XXXXXXX" value becomes "".
        /// </summary>
        public override string RetornaCepEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar CEP de entrega do pedido.");
                return string.Empty;
            }
            string retorno = pedidoAPI.Frete.receiver_address.Zip_Code;
            if (StringVaziaNulaEmBranco(retorno) || "XXXXXXX" == retorno)
                retorno = string.Empty;
            return retorno;
        }
        public override string RetornaCidadeEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar a Cidade do pedido.");
                return string.Empty;
            }
            string retorno = pedidoAPI.Frete.receiver_address.City.Name;
            if (StringVaziaNulaEmBranco(retorno) || "XXXXXXX" == retorno)
                retorno = string.Empty;
            return retorno;
        }
        public override string RetornaBairroEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar o Bairro de entrega do pedido.");
                return string.Empty;
            }
            string retorno = pedidoAPI.Frete.receiver_address.Neighborhood.Name;
            if (StringVaziaNulaEmBranco(retorno) || "XXXXXXX" == retorno)
                retorno = string.Empty;
            return retorno;
        }
        public override string RetornaPaisEntrega(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            if (pedidoapi.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar o País de entrega do pedido.");
                return string.Empty;
            }
            string retorno = pedidoapi.Frete.receiver_address.Country.Name;
            if (StringVaziaNulaEmBranco(retorno) || "XXXXXXX" == retorno)
                retorno = string.Empty;
            return retorno;
        }
        /// <summary>
        /// No district comes from the API for delivery.
        /// </summary>
        public override string RetornaDistritoEntrega(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            return "";
        }
        /// <summary>
        /// Builds a one-line summary: handling limit date, final delivery date ("não definida" when
        /// missing), contact name and phone, the upper-cased receiver comment, and latitude;
        /// longitude. The string serves both as the delivery address complement/reference and as
        /// the first line of the order's Observacao. receiver_address must be non-null here.
        /// </summary>
        public override string RetornaComplementoEnderecoEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar o ComplementoEndereco do pedido.");
                return string.Empty;
            }
            var postagem = $"Postagem: {((pedidoAPI.Frete.shipping_option?.estimated_handling_limit?.date == null) ? "não definida" : pedidoAPI.Frete.shipping_option?.estimated_handling_limit?.date)}";
            var entrega = $"Entrega: {((pedidoAPI.Frete.shipping_option?.estimated_delivery_final?.date == null) ? "não definida" : pedidoAPI.Frete.shipping_option?.estimated_delivery_final?.date)}";
            // The phone part goes through RetornaTelefoneEntrega, so a blank receiver phone shows
            // the fixed replacement number.
            var contato = $"{RetornaNomeContatoEntrega(pedidoAPI)} - tel: {RetornaTelefoneEntrega(pedidoAPI)}";
            var outros = pedidoAPI.Frete.receiver_address.Comment ?? "";
            var deliveryPreference = pedidoAPI.Frete.receiver_address.Delivery_Preference;
            var latitudeLongitude = $"{pedidoAPI.Frete.receiver_address.Latitude}; {pedidoAPI.Frete.receiver_address.Longitude}";
            return $"{postagem} - {entrega} - Contato: {contato} - {outros.ToUpper()} - {latitudeLongitude}.";
        }
        public override string RetornaNumeroEnderecoEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar o NumeroEndereco de entrega do pedido.");
                return string.Empty;
            }
            string retorno = pedidoAPI.Frete.receiver_address.Street_Number;
            if (StringVaziaNulaEmBranco(retorno) || "XXXXXXX" == retorno)
                retorno = string.Empty;
            return retorno;
        }
        /// <summary>
        /// Unlike the other delivery getters, missing freight gives "Rua Cliente" rather than "".
        /// This non-empty value makes ConvertePedidoApiEmCliFor keep the delivery address instead
        /// of the billing copy.
        /// </summary>
        public override string RetornaLogradouroEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar o Logradouro de entrega do pedido.");
                return "Rua Cliente";
            }
            string retorno = pedidoAPI.Frete.receiver_address.Street_Name;
            if (StringVaziaNulaEmBranco(retorno) || "XXXXXXX" == retorno)
                retorno = string.Empty;
            return retorno;
        }
        public override string RetonaEmailContatoEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return RetornaEmailFinanceiroClientePedidoAPI(pedidoAPI);
        }
        public override string RetornaCelularEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return RetornaTelefoneEntrega(pedidoAPI);
        }
        /// <summary>
        /// Without freight data it returns ""; a blank or "XXXXXXX" receiver phone becomes the
        /// fixed string "0099998888".
        /// </summary>
        public override string RetornaTelefoneEntrega(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar o Telefone de entrega do pedido.");
                return string.Empty;
            }
            string retorno = pedidoAPI.Frete.receiver_address.Receiver_Phone;
            if (StringVaziaNulaEmBranco(retorno) || "XXXXXXX" == retorno)
                retorno = "0099998888";
            return retorno;
        }
        /// <summary>
        /// Returns the API's own item list, not a copy.
        /// </summary>
        public override List<MercadoLivreItensDoPedido> RetornaListaItensPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return pedidoAPI.Pedido.order_items;
        }

        public override string RetornaCodigoProdutoItemAPI(MercadoLivreItensDoPedido pedidoItemAPI)
        {
            return pedidoItemAPI.item.seller_sku;
        }
        public override decimal RetornaQuantidadePedidaItemAPI(MercadoLivreItensDoPedido pedidoItemAPI)
        {
            // The requested quantity's value converted to decimal; ConvertePedidoApiEmPedido
            // stores it as QPedida.
            return (decimal)pedidoItemAPI.requested_quantity.value;
        }
        public override string RetornaNomeItemAPI(MercadoLivreItensDoPedido pedidoItemAPI)
        {
            return pedidoItemAPI.item.title;
        }
        /// <summary>
        /// Per-unit gap between listed and charged price times quantity: listed 100, charged 80,
        /// quantity 2 gives 40.
        /// </summary>
        public override decimal RetornaValorDescontoTotalItemAPI(MercadoLivreItensDoPedido pedidoItemAPI)
        {
            decimal valorDescontoUnitario = pedidoItemAPI.unit_price;
            decimal valorUnitarioListado = pedidoItemAPI.full_unit_price;
            decimal quantidade = RetornaQuantidadePedidaItemAPI(pedidoItemAPI);
            return (valorUnitarioListado - valorDescontoUnitario) * quantidade;
        }
        public override decimal RetornaValorTotalItemAPI(MercadoLivreItensDoPedido pedidoItemAPI)
        {
            return pedidoItemAPI.gross_price;
        }
        public override decimal RetornaValorUnitarioItemAPI(MercadoLivreItensDoPedido pedidoItemAPI)
        {
            return pedidoItemAPI.unit_price;
        }
        public override decimal RetornaPesoBrutoItemAPI(MercadoLivreItensDoPedido pedidoItemapi)
        {
            return 0;
        }
        public override decimal RetornaPesoLiquidoItemAPI(MercadoLivreItensDoPedido pedidoItemapi)
        {
            return 0;
        }
        /// <summary>
        /// Uses shipping_option.cost, while ConvertePedidoApiEmPedido gates on base_cost; returns 0
        /// without freight data.
        /// </summary>
        public override decimal RetornaValorFretePedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar o ValorFrete do pedido.");
                return 0;
            }
            return pedidoAPI.Frete.shipping_option.cost;
        }
        /// <summary>
        /// Returns null only without freight data; otherwise the result always contains '-', so it
        /// is never empty.
        /// </summary>
        public override string RetornaTipoFretePedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            if (pedidoAPI.Frete == null)
            {
                AdicionaInformacao("Frete indefinido. Não foi possível retornar o TipoFrete do pedido.");
                return null;
            }
            return (pedidoAPI.Frete.mode.ToUpper() + "-" + pedidoAPI.Frete.shipping_option.name.ToUpper());
        }
        public override decimal RetornaValorTotalPagoPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            return pedidoAPI.Pedido.paid_amount;
        }
        /// <summary>
        /// Returns exactly the total paid; no amount is subtracted.
        /// </summary>
        public override decimal RetornaValorProdutosPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            decimal totalPagoSemJurosParcelamento = RetornaValorTotalPagoPedidoAPI(pedidoAPI);
            return (totalPagoSemJurosParcelamento);
        }
        /// <summary>
        /// Coupon amount, or 0 when the order or coupon is missing.
        /// </summary>
        public override decimal RetornaValorDescontosPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoAPI)
        {
            decimal? getValueOrDefault = pedidoAPI.Pedido?.coupon?.amount;
            return getValueOrDefault ?? 0m;
        }
        /// <summary>
        /// The order weight and volume getters return 0 for this channel.
        /// </summary>
        public override decimal RetornaPesoBrutoPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            return 0;
        }
        public override decimal RetornaPesoLiquidoPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            return 0;
        }
        public override int RetornaVolumesPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            return 0;
        }
        public override string RetornaMotivoCancelamentoPedidoAPI(MercadoLivrePedidoPagamentoFrete pedidoapi)
        {
            // Fields of a missing cancel_detail print as empty, giving "CANCELAMENTO PELO CANAL!!
            // Por: . Descrição:  ".
            string retorno = $"CANCELAMENTO PELO CANAL!! Por: {pedidoapi.Pedido.cancel_detail?.requested_by}. Descrição: {pedidoapi.Pedido.cancel_detail?.description}  ";
            return retorno;
        }
        /// <summary>
        /// Retorna todos os pagamentos que estão aprovados na consulta a api.
        /// </summary>
        /// <param name="listaPagamentos"></param>
        /// <returns></returns>
        private List<MercadoLivrePagamentoPedido> RetornaListaPagamentosAprovadosPedidoAPI(List<MercadoLivrePagamentoPedido> listaPagamentos)
        {
            List<MercadoLivrePagamentoPedido> listaPagamentosAprovados = new();
            // Keeps payments whose status is "approved" or "refunded", ignoring case, in API
            // order. FirstOrDefault in RetornaDataPagamentoPedidoAPI therefore takes the earliest
            // such payment in the list.
            listaPagamentosAprovados = listaPagamentos.Where(
                x => x.status.ToLower() == "approved"
                || x.status.ToLower() == "refunded").ToList();
            return listaPagamentosAprovados;
        }
        /// <summary>
        /// Verifica se os campos existem no BillingInfo e retorna o indice.
        /// </summary>
        /// <param name="pedidoAPI"></param>
        /// <param name="camposVerificar"></param>
        /// <returns></returns>
        private int IndiceValorBillingAdditionalInfo(MercadoLivrePedidoPagamentoFrete pedidoAPI, params string[] camposVerificar)
        {
            // Returns -1 when there is no payment record or no additional entries; billing_info
            // and additional_info must be non-null when Pagamento exists.
            if (pedidoAPI.Pagamento == null || pedidoAPI.Pagamento.billing_info.additional_info.Count == 0)
                return -1;
            // Finds the first entry whose Type equals any requested key, ignoring case, and
            // returns -1 when none matches. The list order decides, not the key order: with
            // FIRST_NAME and BUSINESS_NAME, a BUSINESS_NAME entry listed first wins.
            var indiceValorDocNumber = pedidoAPI.Pagamento?.billing_info.additional_info.FindIndex(
                x => camposVerificar.Any(o => o.ToUpper() == x.Type.ToUpper()));
            return indiceValorDocNumber ?? -1;
        }
    }
}
