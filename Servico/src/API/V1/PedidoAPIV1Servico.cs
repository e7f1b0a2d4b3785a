/*
 * Receives orders from an external API, turns them into internal orders and saves them, and also
 * serves order lists, single orders, print data and carrier registration to API callers. On
 * import, Importar(PedidoAPISollarel) resolves a carrier code and fills in the vendor and the
 * issuer. It then hands off to Importar(PedidoAPI), which loads per-origin defaults into instance
 * fields, checks whether the external order already exists and converts it through
 * ConvertePedidoImportarEmPedido. That conversion resolves the client and runs the item, price and
 * credit rules on servicoPedido. The defaults fields are shared state, so CarregaDefaults must run
 * before conversion for an origin's settings to apply. Most calls into the inner services are
 * followed by copying those services' errors into Notificacoes and returning false or null.
 */
using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Persistencia.Base;
using Servico.API.V1;
using Servico.Base;
using Servico.Cadastro;
using Servico.Fiscal;
using Servico.Ferramenta.Email.Modelo;
using Servico.Ferramentas.Email;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servico.API.V1
{
    /// <summary>
    /// Thin API layer over the order service: it validates and converts API payloads, delegates
    /// persistence and business rules to servicoPedido, servicoCliFor and servicoTransportadora,
    /// and reports failures through Notificacoes instead of throwing.
    /// </summary>
    public class PedidoAPIV1Servico : ServicoBradatroAPIBase<Modelo.API.V1.PedidoAPI, Modelo.Cadastro.Pedido>, IPedidoAPIV1Servico
    {
        /// <summary>
        /// The core order service; most rule and lookup work in this class is delegated here, and
        /// its own Notificacoes are checked after each call.
        /// </summary>
        private readonly Servico.Cadastro.IPedidoServico servicoPedido;
        private readonly ICliForAPIV1Servico servicoCliFor;
        private readonly ITransportadoraAPIV1Servico servicoTransportadora;
        /// <summary>
        /// The fields from here to cct hold import defaults: these initial values apply until
        /// CarregaDefaults overwrites them for an origin, and ConvertePedidoImportarEmPedido falls
        /// back to them whenever an argument is blank.
        /// </summary>
        private string codigoOperacao = "VendaRev";
        private string codigoFato = "SAI";
        private string codigoNatureza = "5101";
        private string codigoCCusto = "254";
        private string tipoPedido = "N";
        /// <summary>
        /// Default carrier code, used when neither the payload nor the carrier registration yields
        /// one.
        /// </summary>
        private string transportadora = "";
        private string codigoCPG = "";
        /// <summary>
        /// True only when the stored "Liberacao" setting is exactly "N"; it drives the
        /// release-or-block rules applied to the order and to each item.
        /// </summary>
        private bool bloqueiaPedido = false;
        /// <summary>
        /// Configuration name for the operator's SMTP settings; when blank, both e-mail methods
        /// return without sending.
        /// </summary>
        private string ConfigEmailOperador = "";
        private string cct = "000001";

        //#CO1166_INICIO
        public PedidoAPIV1Servico(Servico.Cadastro.IPedidoServico servicoPedido, ICliForAPIV1Servico servicoCliFor, ITransportadoraAPIV1Servico servicoTransportadora, Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor, Microsoft.Extensions.Configuration.IConfiguration configuration, Servico.Cadastro.ILoggServico loggServico) : base("FmPedidos", httpContextAccessor, configuration, loggServico, true, false, false)
        {
            // Only the three collaborator services are kept; the access context, configuration and
            // log service go to the base class.
            this.servicoPedido = servicoPedido;
            this.servicoCliFor = servicoCliFor;
            this.servicoTransportadora = servicoTransportadora;
        }
        //#CO1166_FIM

        public void CarregaDefaults(string origem)
        {
            // Label passed with any error so the notification shows which method failed.
            string metodo = "CarregaDefaults";

            try
            {
                // Without access rights the previous field values are kept, so conversion still
                // runs with the initial or last-loaded defaults.
                if (!PodeAcessar())
                    return;

                // Settings are keyed by origin followed by the company CNPJ, so with origin "LOJA"
                // and CNPJ "123" the key is "LOJA123"; a missing setting falls back to the literal
                // default on the right.
                codigoOperacao = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "Operacao", origem + EmpresaContexto.CNPJ) ?? "VendaRev";
                codigoFato = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "Fato", origem + EmpresaContexto.CNPJ) ?? "SAI";
                codigoNatureza = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "Natureza", origem + EmpresaContexto.CNPJ) ?? "5101";
                codigoCCusto = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "CCusto", origem + EmpresaContexto.CNPJ) ?? "254";
                tipoPedido = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "Tipo", origem + EmpresaContexto.CNPJ) ?? "N";
                transportadora = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "Transportadora", origem + EmpresaContexto.CNPJ) ?? "";
                // A missing setting compares unequal to "N", so orders are not blocked unless
                // blocking is configured explicitly.
                bloqueiaPedido = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "Liberacao", origem + EmpresaContexto.CNPJ) == "N";
                // Unlike the lines around it, CPG and ConfigEmailOperador take the stored value
                // with no fallback, so they become null when the setting is absent.
                codigoCPG = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "CPG", origem + EmpresaContexto.CNPJ);
                ConfigEmailOperador = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "ConfigEmailOperador", origem + EmpresaContexto.CNPJ);
                // Falls back to the field's current value rather than a literal, so a missing
                // setting leaves cct unchanged.
                cct = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "CCT", origem + EmpresaContexto.CNPJ) ?? cct;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
            }
        }

        /// <summary>
        /// Includes an already-built internal order directly, with no conversion, permission check
        /// or duplicate check; the order service's errors are copied here and turn the result into
        /// false.
        /// </summary>
        public bool Importar(Modelo.Cadastro.Pedido pedido)
        {
            string metodo = "Importar";

            try
            {
                servicoPedido.Incluir(pedido);

                // Inclusion failures are reported through the order service's notifications rather
                // than by exceptions, so they have to be checked explicitly.
                if (servicoPedido.TemErros())
                {
                    AdicionaErro(servicoPedido.ExibeErros(), metodo);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return false;
            }
        }

        //#CO1166_INICIO
        public bool Importar(Modelo.API.V1.PedidoAPI pedidoAPI)
        {
            // Imports an API order, returning true when it was included or already existed, and
            // false with errors in Notificacoes otherwise.
            string metodo = "Importar";

            // Either right is enough, because the same call may create a new order or meet an
            // existing one.
            if (!PodeIncluir() && !PodeAlterar())
                return false;

            try
            {
                // Must run before conversion so the per-origin defaults are in the fields that
                // ConvertePedidoImportarEmPedido falls back to.
                CarregaDefaults(pedidoAPI.Origem);
                // Looks up an earlier import by external id, client document and vendor; the
                // client document comes from Destinatario.CPFCNPJ when present, otherwise from
                // DestinatarioCNPJCPF. A result of zero or less means no order exists yet.
                long idPedido = servicoPedido.ExistePedidoExterno(pedidoAPI.Id.ToString(), Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoAPI?.Destinatario?.CPFCNPJ) ? pedidoAPI.DestinatarioCNPJCPF : pedidoAPI.Destinatario.CPFCNPJ, pedidoAPI.VendedorCodigo);
                bool incluir = idPedido <= 0;

                // Payload values for cost centre, carrier and payment are passed so they win over
                // the defaults; blank ones fall back to the loaded defaults inside the conversion.
                Modelo.Cadastro.Pedido pedido = ConvertePedidoImportarEmPedido(pedidoAPI, codigoOperacao, codigoFato, codigoNatureza, pedidoAPI.CentroCustoCodigo, tipoPedido, pedidoAPI.TransportadoraCodigo, bloqueiaPedido, pedidoAPI.PagamentoCodigo);


                // Conversion returns null after logging its own errors, or silently when client
                // resolution refused; either way the import stops here.
                if (Notificacoes.TemErros() || pedido == null)
                    return false;

                // Lookups made during conversion may leave errors on the order service without
                // making the conversion fail, so these are surfaced as well.
                if (servicoPedido.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoPedido.Notificacoes.ExibeErros);
                    return false;
                }

                // An existing order is not rewritten: idPedido keeps the id found earlier, and
                // only a new order is included and gets its id from the saved entity.
                if (incluir)
                {
                    servicoPedido.Incluir(pedido);
                    idPedido = pedido.Id;
                }

                // An inclusion failure also notifies the operator by e-mail, sending the service's
                // error text.
                if (servicoPedido.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoPedido.Notificacoes.ExibeErros, metodo);
                    EnviaEmailErroGravarPedido(pedido, metodo + " - " + servicoPedido.Notificacoes.ExibeErros);
                    return false;
                }

                // NumeroInterno is written back into the request object, and the overload that
                // takes a PedidoAPISollarel copies it from there.
                pedidoAPI.NumeroInterno = idPedido.ToString();

                // Also runs when the order already existed, so a resent order e-mails the operator
                // again.
                EnviaEmailPedido(pedido);

                return true;
            }
            catch (Exception e)
            {
                // The request object is attached to the error so the notification carries the
                // payload that failed.
                Notificacoes.AdicionaErro(e, metodo, pedidoAPI);
                return false;
            }
        }


        public bool Importar(Modelo.API.V1.Cadastro.PedidoAPISollarel pedidoSollarel)
        {
            // This label differs from the method name so these errors can be told apart from those
            // of the other Importar overloads.
            string metodo = "ImportarPedidoSollarel";

            try
            {
               
                // Converts the Sollarel payload to the generic API order, so everything after this
                // point uses the same import path as Importar(PedidoAPI).
                Modelo.API.V1.PedidoAPI pedidoAPI = Modelo.API.V1.Cadastro.PedidoAPISollarel.Converte(pedidoSollarel);

                // Runs before Importar(PedidoAPI) reloads defaults, so a fallback here uses the
                // carrier default currently in the field; a null or blank code is later replaced
                // by the reloaded default during conversion.
                string transportadoraCodigo = ConsisteGravaRetornaCodigoTransportador(pedidoSollarel);

                pedidoAPI.TransportadoraCodigo = transportadoraCodigo;
                // A blank vendor is replaced by the code of the logged-in user.
                pedidoAPI.VendedorCodigo = Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoAPI.VendedorCodigo) ? UsuarioContexto.Codigo : pedidoAPI.VendedorCodigo;
                // The issuer is always the current company, which makes the conversion load the
                // branch whose CNPJ matches it.
                pedidoAPI.EmissorCNPJCPF = EmpresaContexto.CNPJ;

                bool incluir = Importar(pedidoAPI);

                // Copies the internal number that the inner Importar wrote back, so the caller
                // sees it on its own payload.
                pedidoSollarel.NumeroInterno = pedidoAPI?.NumeroInterno;

                return incluir;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return false;
            }
        }
        //#CO1166_FIM

        //#CO1167_INICIO
        public Modelo.Cadastro.Pedido ConvertePedidoImportarEmPedido(Modelo.API.V1.PedidoAPI pedidoAPI, string codigoOperacao = null, string codigoFato = null, string codigoNatureza = null, string codigoCCusto = null, string tipoPedido = null, string transportadora = null, bool? bloqueiaPedido = null, string codigoCPG = null)
        {
            string metodo = "ConvertePedidoImportarEmPedido";
            // Passed to the product loader for each item.
            bool cabecalho = true;

            // Each blank argument is replaced by the matching instance default, so a caller can
            // override only the values it knows; bloqueiaPedido uses null instead of blank as its
            // marker.
            codigoOperacao = Modelo._Util.Util.StringVaziaNulaEmBranco(codigoOperacao) ? this.codigoOperacao : codigoOperacao;
            codigoFato = Modelo._Util.Util.StringVaziaNulaEmBranco(codigoFato) ? this.codigoFato : codigoFato;
            codigoNatureza = Modelo._Util.Util.StringVaziaNulaEmBranco(codigoNatureza) ? this.codigoNatureza : codigoNatureza;
            codigoCCusto = Modelo._Util.Util.StringVaziaNulaEmBranco(codigoCCusto) ? this.codigoCCusto : codigoCCusto;
            tipoPedido = Modelo._Util.Util.StringVaziaNulaEmBranco(tipoPedido) ? this.tipoPedido : tipoPedido;
            transportadora = Modelo._Util.Util.StringVaziaNulaEmBranco(transportadora) ? this.transportadora : transportadora;
            bloqueiaPedido = bloqueiaPedido ?? this.bloqueiaPedido;
            codigoCPG = Modelo._Util.Util.StringVaziaNulaEmBranco(codigoCPG) ? this.codigoCPG : codigoCPG;

            try
            {
                Modelo.Cadastro.Pedido pedido = Modelo.API.V1.PedidoAPI.Converte(pedidoAPI);
                // A payload without an id is marked for inclusion ("INCL"); any other id is marked
                // for change ("ALTE").
                pedido.Crud = pedido.Id == 0 ? "INCL" : "ALTE";
                pedido.CodCCusto = codigoCCusto;
                pedido.TipoPedido = tipoPedido;
                pedido.Fato = codigoFato;

                // A payment code already present on the converted order wins; the resolved
                // codigoCPG only fills a blank one.
                pedido.CPG.Codigo = Modelo._Util.Util.StringVaziaNulaEmBranco(pedido.CPG.Codigo) ? codigoCPG : pedido.CPG.Codigo;

                // Reads the client, registers it or takes it as it stands; a null result means an
                // error is already logged or rights were lacking, so conversion stops without
                // adding its own message.
                Modelo.Cadastro.CliFor cliFor = ConsisteRetornaCliforPedido(pedidoAPI);

                if (cliFor == null)
                    return null;

                pedido.Agente = new Modelo.Cadastro.Agente(cliFor);
                pedido.Filial = servicoPedido.CarregaFilialPorCNPJ(pedidoAPI.EmissorCNPJCPF);
                pedido.Operacao = servicoPedido.CarregaOperacao(codigoOperacao, codigoFato);
                pedido.Natureza = servicoPedido.CarregaNatureza(codigoNatureza);
                pedido.Vendedor = servicoPedido.CarregaVendedor(pedidoAPI.VendedorCodigo);

                // The payload's carrier code wins; when it is blank, the resolved default carrier
                // is loaded instead.
                pedido.Transportadora = servicoPedido.CarregaTransportadora(Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoAPI.TransportadoraCodigo)?transportadora: pedidoAPI.TransportadoraCodigo );

                // The delivery route comes from the client's address when it has an id, otherwise
                // the fixed route "Z" is used.
                pedido.EnderecoEntrega.Rota = cliFor.Endereco.Rota != null && !Modelo._Util.Util.StringVaziaNulaEmBranco(cliFor.Endereco.Rota.Id)
                    ? cliFor.Endereco.Rota : new Modelo.Comercial.Rota() { Id = "Z" };

                // Every missing lookup adds its own message before the combined check below, so
                // the caller gets all missing references in a single pass instead of only the
                // first one.
                if (cliFor == null)
                    Notificacoes.AdicionaErro("Não foi possível carregar / cadastrar o Cliente " + pedidoAPI.DestinatarioCNPJCPF + ".");
                if (pedido.Filial == null)
                    Notificacoes.AdicionaErro("Não foi possível carregar a Filial " + pedidoAPI.EmissorCNPJCPF + ".");
                if (pedido.Operacao == null)
                    Notificacoes.AdicionaErro("Não foi possível carregar a Operacao código " + codigoOperacao + ".");
                if (pedido.Natureza == null)
                    Notificacoes.AdicionaErro("Não foi possível carregar a Natureza código " + codigoNatureza + ".");
                if (pedido.Vendedor == null)
                    Notificacoes.AdicionaErro("Não foi possível carregar a Vendedor código " + pedidoAPI.VendedorCodigo + ".");
                if (pedido.Transportadora == null)
                    Notificacoes.AdicionaErro("Não foi possível carregar a Transportadora código " + (Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoAPI.TransportadoraCodigo) ? transportadora : pedidoAPI.TransportadoraCodigo) + ".");

                if (cliFor == null || pedido.Filial == null || pedido.Operacao == null || pedido.Natureza == null || pedido.Vendedor == null || pedido.Transportadora == null)
                    return null;

                // Header rules run only after every reference is loaded, because they read the
                // client, branch, operation and nature set above.
                servicoPedido.ConsisteDescontosDeducoes(pedido);
                // bloqueiaPedido always has a value here, because the null case was replaced by
                // the instance default at the top.
                servicoPedido.DefineLiberacaoBloqueioPedido(pedido, bloqueiaPedido.Value);

                // Errors from header rules stop the conversion before any item is processed.
                if (Notificacoes.TemErros())
                    return null;

                // Every item inherits the header's vendor and expected delivery date and starts
                // with a new, empty CCT before the item rules run.
                for (int i = 0; i < pedido.Itens.Count; i++)
                {
                    Modelo.Cadastro.PedidoItem item = pedido.Itens[i];

                    item.CCT = new Modelo.Cadastro.CCT();
                    item.CodVendedor = pedido.Vendedor.Codigo;
                    item.DataPrevEntrega = pedido.DataPrevEntrega;
                    // Only items numbered 0 get a position-based number: the third item arriving
                    // with Item 0 becomes 3, while items that already have a number keep it.
                    item.Item = item.Item == 0 ? i + 1 : item.Item;


                   
                    // The product data is loaded first because the CFOP, availability,
                    // price-range, price and quality rules below read what it fills in.
                    servicoPedido.CarregaDadosProdutoPedidoItem(item, cabecalho, false);

                    servicoPedido.CarregaCFOPItem(item, pedido);
                    servicoPedido.DefineLiberacaoItemPedido(item, bloqueiaPedido.Value);
                    servicoPedido.ConsisteDisponibilidadeItem(item.QPedida, item, pedido);
                    servicoPedido.ConsisteFaixaPrecoItem(item);
                    servicoPedido.CarregaRegraPrecoItem(item, pedido);
                    servicoPedido.CarregaRegraQualidadeItem(item, pedido);


                    // The item is written back at its own position in the list, whatever its
                    // number, so gaps or an unordered numbering neither duplicate nor lose lines.
                    if (i >= pedido.Itens.Count)
                    {
                        pedido.Itens.Add(item);
                    }
                    else
                    {
                        pedido.Itens[i] = item;
                    }
                }

                // Credit rule and instalments are computed from the payment code, the total value,
                // the base date, advances, both expense values added together and the boleto cost;
                // only afterwards is the CPG object replaced by the one fully loaded from its
                // code.
                servicoPedido.CarregaRegraCreditoEParcelas(pedido, pedido.CPG.Codigo, pedido.Valor, pedido.DataBase, pedido.Adiantamentos, pedido.VrDespesaDentro + pedido.VrDespesaFora, pedido.CustoBoleto);
                pedido.CPG = servicoPedido.CarregaCPG(pedido.CPG.Codigo);

                return pedido;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
        //#CO1167_FIM

        public Modelo.Cadastro.Pedido ConsisteComparaPedidoGravadoComReenviado(Modelo.Cadastro.Pedido pedidoGravado, Modelo.Cadastro.Pedido pedidoReenviado)
        {
            // Compares a stored order with a resent version of it, records every difference as
            // text at the front of the resent order's Observacao, and returns the resent order.
            string metodo = "ConsisteComparaPedidoGravadoComReenviado";
            List<string> erros = new List<string>();

            try
            {
                // Totals of ordered quantity are taken before any item is matched, so items
                // present on only one side still show in the final total comparison.
                decimal qtdItensTotalGravado = pedidoGravado.Itens.Sum(x => x.QPedida);
                decimal qtdItensTotalReenviado = pedidoReenviado.Itens.Sum(x => x.QPedida);
                // A resent order without an id takes the stored order's id, so it refers to the
                // same record.
                pedidoReenviado.Id = pedidoReenviado.Id == 0 ? pedidoGravado.Id : pedidoReenviado.Id;

                if (pedidoGravado.Valor != pedidoReenviado.Valor)
                {
                    erros.Add($"Valor Total: Gravado = {pedidoGravado.Valor}. Reenviado = {pedidoReenviado.Valor}");
                }
                if (pedidoGravado.VrMercadoria != pedidoReenviado.VrMercadoria)
                {
                    erros.Add($"Valor Mercadorias: Gravado = {pedidoGravado.VrMercadoria}. Reenviado = {pedidoReenviado.VrMercadoria}");
                }
                if (pedidoGravado.Desconto != pedidoReenviado.Desconto)
                {
                    erros.Add($"Desconto: Gravado = {pedidoGravado.Desconto}. Reenviado = {pedidoReenviado.Desconto}");
                }
                if (pedidoGravado.PesoBruto != pedidoReenviado.PesoBruto)
                {
                    erros.Add($"PesoBruto: Gravado = {pedidoGravado.PesoBruto}. Reenviado = {pedidoReenviado.PesoBruto}");
                }
                if (pedidoGravado.PesoLiquido != pedidoReenviado.PesoLiquido)
                {
                    erros.Add($"PesoLiquido: Gravado = {pedidoGravado.PesoLiquido}. Reenviado = {pedidoReenviado.PesoLiquido}");
                }

                // Items are matched by product code, taking the first stored item with that code,
                // so a product repeated on several lines is always compared against its first
                // stored line.
                for (int i = 0; i < pedidoReenviado.Itens.Count; i++)
                {
                    Modelo.Cadastro.PedidoItem itemReenviado = pedidoReenviado.Itens[i];
                    Modelo.Cadastro.PedidoItem itemPedidoGravado = pedidoGravado.Itens.FirstOrDefault(x => x.Produto.Codigo == itemReenviado.Produto.Codigo);

                    if (itemPedidoGravado == null)
                    {
                        // A resent product with no stored line is listed as an addition; stored
                        // products missing from the resent order are not listed one by one, only
                        // through the total quantity.
                        erros.Add($"Adicionando ítem {itemReenviado.Produto.Codigo} {itemReenviado.Nome} - {itemReenviado.QPedida} {itemReenviado.Unidade} - {itemReenviado.Valor} ({itemReenviado.VrUnitCalc} unid.)");
                        continue;
                    }
                    else
                    {
                        // The matched item takes over the stored sequence, tying it to the
                        // existing line.
                        itemReenviado.Seq = itemPedidoGravado.Seq;

                        if (itemReenviado.VrUnitCalc != itemPedidoGravado.VrUnitCalc)
                        {
                            erros.Add($"Item {itemReenviado.Produto.Codigo} {itemReenviado.Nome} com diferença de preços: Gravado = {itemPedidoGravado.VrUnitCalc}. Reenviado = {itemReenviado.VrUnitCalc}");
                        }
                        if (itemReenviado.QPedida != itemPedidoGravado.QPedida)
                        {
                            erros.Add($"Item {itemReenviado.Produto.Codigo} {itemReenviado.Nome} com diferença de quantidades: Gravado = {itemPedidoGravado.QPedida}. Reenviado = {itemReenviado.QPedida}");
                        }
                        // Cancelled quantity on the stored line is reported even when price and
                        // quantity match.
                        if (itemPedidoGravado.QCancelada > 0)
                        {
                            erros.Add($"Item {itemReenviado.Produto.Codigo} {itemReenviado.Nome} com {itemPedidoGravado.QCancelada} {itemPedidoGravado.Unidade} canceladas");
                        }
                    }
                }

                // With stored lines of 2 and 3 units and resent lines of 2 and 4, the totals are 5
                // and 6 and a line reading "Gravado = 5. Reenviado = 6" is added.
                if (qtdItensTotalGravado != qtdItensTotalReenviado)
                {
                    erros.Add($"Ítens totais: Gravado = {qtdItensTotalGravado}. Reenviado = {qtdItensTotalReenviado}");
                }

                if (erros.Count > 0)
                {
                    // A header with the current date in short Brazilian format, followed by one
                    // difference per line.
                    string strErros = $"DIFERENÇAS ENTRE PEDIDOS API (GRAVADO/REENVIADO - {DateTime.Now.ToString(Modelo._Util.Util.FormatoCurtoDataBr())}):{Environment.NewLine} - {string.Join(Environment.NewLine, erros)}";
                    pedidoReenviado.Observacao = strErros + pedidoReenviado.Observacao;
                }

                return pedidoReenviado;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                // On failure the resent order is still returned unchanged, so callers always get
                // an order back.
                return pedidoReenviado;
            }
        }
        //#CO1167
        //#CO1320 #C1430
        public Modelo.Cadastro.CliFor ConsisteRetornaCliforPedido(Modelo.API.V1.PedidoAPI pedidoAPI)
        {
            string metodo = "ConsisteRetornaCliforPedido";

            try
            {
                // Either right is enough, because the client may be registered or updated.
                if (!PodeIncluir() && !PodeAlterar())
                    return null;

                Modelo.Cadastro.CliFor retorno = new Modelo.Cadastro.CliFor();
                Modelo.Cadastro.CliFor cliForLido = null;

                // The destination document has priority; the destination's own code is used only
                // when no document was sent.
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoAPI.DestinatarioCNPJCPF))
                {
                    cliForLido = servicoCliFor.LerCliforPorCPNPJ(pedidoAPI.DestinatarioCNPJCPF);
                }
                else if (pedidoAPI.Destinatario != null && !Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoAPI.Destinatario.Codigo))
                {
                    cliForLido = servicoCliFor.LerClifor(pedidoAPI.Destinatario.Codigo);
                }

                // A lookup failure stops here instead of being mistaken for a missing client that
                // should be registered.
                if (servicoCliFor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoCliFor.Notificacoes.ExibeErros ?? "", metodo, retorno);
                    return null;
                }

                if (cliForLido == null)
                {
                    // An unknown client can only be registered from the Destinatario data, so
                    // without it the order is refused.
                    if (pedidoAPI.Destinatario == null)
                    {
                        Notificacoes.AdicionaErro("Cliente " + pedidoAPI.DestinatarioCNPJCPF + " não cadastrado no sistema. Campo Destinatario enviado como nulo.", metodo, retorno);
                        return null;
                    }
                    retorno = servicoCliFor.Cadastra(pedidoAPI.Destinatario);
                }
                else
                {
                    //#C1360
                    if (pedidoAPI.Destinatario != null)
                    {
                        // When client data was sent, the stored client goes through
                        // AtualizaCliForPedidoAPI, which returns null without the alter right and
                        // so blocks the import.
                        retorno = AtualizaCliForPedidoAPI(pedidoAPI, cliForLido);
                    }
                    else retorno = cliForLido;
                }
                return retorno;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }

        //#C1360
        public Modelo.Cadastro.CliFor AtualizaCliForPedidoAPI(Modelo.API.V1.PedidoAPI pedidoAPI, Modelo.Cadastro.CliFor cadastrado)
        {
            // Returns the stored client unchanged when alteration is allowed and null otherwise;
            // it applies no data from the payload.
            if (!PodeAlterar())
                return null;

            return cadastrado;
        }

        public Modelo.API.V1.PedidoItemAPI CarregaItemPedido(Modelo.Cadastro.ParametrosRegrasPreco parametros, string codigoProduto, decimal quantidade = 1)
        {
            string metodo = "CarregaItemPedido";

            // Both error lists are cleared first so that only this call's errors are checked.
            Notificacoes.LimpaErros();
            servicoPedido.Notificacoes.LimpaErros();

            try
            {
                // The order service builds the item from price-rule parameters, product code and
                // quantity; the quantity defaults to 1.
                Modelo.Cadastro.PedidoItem item = servicoPedido.IniciaItemPedido(parametros, codigoProduto, quantidade);

                if (servicoPedido.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoPedido.Notificacoes.ExibeErros);
                    return null;
                }

                // Converts the internal item into its API form through the explicit cast.
                return (Modelo.API.V1.PedidoItemAPI)item;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }

        //#CO1166_INICIO
        public bool ValidaPedidoImportar(Modelo.API.V1.PedidoAPI pedidoAPI)
        {
            string metodo = "ValidaPedidoImportar";
            // Checks each field of an API order with the persistence validators. Each validator
            // returns error text and nothing on success, so their results are appended into one
            // string and any non-blank text means the order is invalid.
            string fato = "SAI";

            try
            {
                string erros = "";

                erros += Persistencia.Cadastro.PedidoDAL.ConsistirCodigoExterno(pedidoAPI.Id.ToString());
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirDataPedido(pedidoAPI.DataLiberacao.ToString());
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirDataPedido(pedidoAPI.Data.ToString());
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirDataPrevEntrega(pedidoAPI.Data.ToString(), pedidoAPI.DataPrevEntrega.ToString());
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirStatus(pedidoAPI.StatusCodigo);
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirCPG(pedidoAPI.PagamentoCodigo);
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirTransportadora(pedidoAPI.TransportadoraCodigo);
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirValor(pedidoAPI.Valor.ToString());
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirHorarioEntrega(pedidoAPI.HorarioEntrega);
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirObservacao(pedidoAPI.PedidoObservacoes);
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirOrigem(pedidoAPI.Origem);
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirCifFob(pedidoAPI.CIFFOBCodigo);
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirIndicadorPresencial(pedidoAPI.IndicadorPresencial);
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirFrete(pedidoAPI.ValorFrete.ToString());
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirPesoLiquido(pedidoAPI.PesoLiquido.ToString());
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirPesoBruto(pedidoAPI.PesoBruto.ToString());
                erros += Persistencia.Cadastro.PedidoDAL.ConsistirTransportadora(pedidoAPI.TransportadoraCodigo);


                // Each item's product is always checked, but its other fields are checked only
                // while no error has been gathered, so once any header or earlier-item error
                // exists, later items get only product checks.
                foreach (Modelo.API.V1.PedidoItemAPI i in pedidoAPI.Itens)
                {
                    erros += Persistencia.Cadastro.PedidoDAL.ConsistirProduto(i.Codigo);

                    if (erros.Equals(""))
                    {
                        erros += Persistencia.Cadastro.PedidoDAL.ConsistirItemNumero(i.Ordem.ToString());
                        erros += Persistencia.Cadastro.PedidoDAL.ConsistirNome(i.Nome);
                        erros += Persistencia.Cadastro.PedidoDAL.ConsistirQuantidade(new Modelo.Cadastro.Produto(), i.QPedida.ToString(), i.QFaturada.ToString(), i.QExpedida.ToString(), i.QCancelada.ToString());
                        erros += Persistencia.Cadastro.PedidoDAL.ConsistirUnidade(i.Unidade);
                        erros += Persistencia.Cadastro.PedidoDAL.ConsistirPrecoUnitario(i.VrUnit.ToString());
                        erros += Persistencia.Cadastro.PedidoDAL.ConsistirTexto(i.DadosAdicionais);
                    }
                }

                // True when at least one validator returned text; the joined messages go into
                // Notificacoes as a single error.
                bool retorno = !Modelo._Util.Util.StringVaziaNulaEmBranco(erros);


                if (retorno)
                {
                    Notificacoes.AdicionaErro(erros, metodo);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return false;
            }
        }
        //#CO1166_FIM

        //#CO1167
        public string ConsisteGravaRetornaCodigoTransportador(Modelo.API.V1.Cadastro.PedidoAPISollarel pedidoSollarel)
        {
            // Resolves the carrier code for a Sollarel order, trying the sent code, then an
            // existing carrier with the sent CNPJ and plate, and finally registering the carrier
            // company and the carrier.
            string metodo = "ConsisteGravaRetornaCodigoTransportador";

            try
            {
                // With no code and no carrier data, the current default carrier field is returned.
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoSollarel.TransportadorCodigo) && (pedidoSollarel.Transportador == null))
                    return transportadora;

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoSollarel.TransportadorCodigo))
                {
                    // A sent code is used only when that carrier exists; otherwise resolution goes
                    // on with the carrier data.
                    if (servicoPedido.ExisteTransportador(pedidoSollarel.TransportadorCodigo))
                        return pedidoSollarel.TransportadorCodigo;
                }

                // Both CNPJ and plate are needed to find an existing carrier without its code.
                if (pedidoSollarel.Transportador != null && !Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoSollarel.Transportador.TransportadoraCNPJ) && !Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoSollarel.Transportador.Placa))
                {
                    if (servicoPedido.ExisteTransportador(pedidoSollarel.Transportador.TransportadoraCNPJ, pedidoSollarel.Transportador.Placa))
                    {
                        return servicoPedido.LerCodigoTransportadorPorCNPJEPLaca(pedidoSollarel.Transportador.TransportadoraCNPJ, pedidoSollarel.Transportador.Placa);
                    }
                }

                // Reads or registers the carrier company through the carrier service; a blank
                // result stops here with null.
                string transportadoraCodigo = ConsisteGravaRetornaCodigoTransportadora(pedidoSollarel.Transportador);

                if (Modelo._Util.Util.StringVaziaNulaEmBranco(transportadoraCodigo))
                    return null;

                // The company code is written on the carrier and on its nested company before the
                // carrier is saved, so the saved carrier points at that company.
                pedidoSollarel.Transportador.TransportadoraCodigo = pedidoSollarel.Transportador.Transportadora.Codigo = transportadoraCodigo;
                bool trasportadorGravado = GravaTransportador(pedidoSollarel.Transportador);


                // Returns the carrier's own code as held on the object after saving, not the
                // company code.
                return pedidoSollarel.Transportador.Codigo;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }

        public string ConsisteGravaRetornaCodigoTransportadora(Modelo.Cadastro.TransportadorAPI transportadorApi)
        {
            string metodo = "ConsisteGravaRetornaCodigoTransportadora";

            try
            {
                // The carrier service does the lookup or registration; its errors are copied here
                // and turn the result into null.
                string retorno = servicoTransportadora.ConsisteGravaRetornaCodigoTransportadora(transportadorApi);

                if (servicoTransportadora.Notificacoes.TemErros())
                {
                    AdicionaErro(servicoTransportadora.Notificacoes.ExibeErros, metodo);
                    return null;
                }

                return retorno;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }

        public bool GravaTransportador(Modelo.Cadastro.TransportadorAPI transportadorApi)
        {
            string metodo = "GravaTransportador";

            // A null carrier is rejected with an error before the carrier service is called.
            if (transportadorApi == null)
            {
                AdicionaErro("TransportadorAPI não informado.");
                return false;
            }

            try
            {
                // The carrier service's own notifications decide failure even when it returns
                // true.
                bool retorno = servicoTransportadora.GravaTransportador(transportadorApi);

                if (servicoTransportadora.Notificacoes.TemErros())
                {
                    AdicionaErro(servicoTransportadora.Notificacoes.ExibeErros, metodo);
                    return false;
                }

                return retorno;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return false;
            }
        }

        //#CO1166_INICIO
        public List<Modelo.API.V1.PedidoAPI> Listar(out long ultimoNumeroAtualizar)
        {
            // Lists recent orders in API form, returning through ultimoNumeroAtualizar the last
            // log number read before the listing.
            string metodo = "Listar";
            // Set before the access check, so a caller without access gets 0 along with the null
            // list.
            ultimoNumeroAtualizar = 0;

            if (!PodeAcessar())
                return null;

            Notificacoes.LimpaErros();
            servicoPedido.Notificacoes.LimpaErros();

            try
            {
                // The log number is read before the orders are listed, so changes logged after
                // this point have a higher number.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();
                List<Modelo.Cadastro.Pedido> pedidos = servicoPedido.Listar(1, 10);

                if (servicoPedido.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoPedido.Notificacoes.ExibeErros);
                    return null;
                }

                // Null means failure, while an empty list means no orders; each order is converted
                // with the explicit PedidoAPI cast.
                return pedidos != null ? pedidos.Select(x => (Modelo.API.V1.PedidoAPI)x).ToList() : new List<Modelo.API.V1.PedidoAPI>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
        //#CO1166_FIM

        public List<Modelo.Cadastro.PedidoListagemGrid> ListarGrid(Modelo.Pesquisa.ParametrosPesquisaPedidoLS parametros)
        {

            // Lists orders for a grid from search parameters, using the same null-on-error and
            // empty-when-none convention as Listar.
            string metodo = "ListarGrid";
            if (!PodeAcessar())
                return null;

            LimpaErros();
            servicoPedido.LimpaErros();

            try
            {
                List<Modelo.Cadastro.PedidoListagemGrid> pedidos = servicoPedido.ListarGrid(parametros);

                if (servicoPedido.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoPedido.ExibeErros());
                    return null;
                }

                return pedidos ?? new List<Modelo.Cadastro.PedidoListagemGrid>();
            }
            catch (Exception e)
            {
                AdicionaErro(e, metodo);
                return null;
            }
        }


        //#C1404
        public override bool Valida(Modelo.API.V1.PedidoAPI entidade) {
            // Base-class validation for API orders reuses the import field checks.
            return ValidaPedidoImportar(entidade);
        }

        /// <summary>
        /// Available only through IPedidoAPIV1Servico. Parses the date range and lists orders in
        /// the point-of-sale API form filtered by branch, status, client, vendor and origin.
        /// </summary>
        List<Modelo.API.V1.PedidoPdvAPI> IPedidoAPIV1Servico.ListarPdv(string dataInf, string dataSup, string filial, string status, string codCliente, string codVendedor, string origemPedido)
        {
            string metodo = "Listar";

            if (!PodeAcessar())
                return null;

            Notificacoes.LimpaErros();
            servicoPedido.Notificacoes.LimpaErros();

            DateTime dtInf;
            DateTime dtSup;

            // Date parsing is kept apart so a bad date gets its own message instead of the generic
            // exception error; Convert.ToDateTime uses the current culture's format.
            try
            {
                dtInf = Convert.ToDateTime(dataInf);
                dtSup = Convert.ToDateTime(dataSup);
            }
            catch (Exception)
            {
                Notificacoes.AdicionaErro("Datas com formato inválido. ", metodo);
                return null;
            }

            try
            {
                List<Modelo.Cadastro.Pedido> pedidos = servicoPedido.Listar(dtInf, dtSup, filial, status, codCliente, codVendedor, origemPedido);

                if (servicoPedido.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoPedido.Notificacoes.ExibeErros);
                    return null;
                }

                // Each order is converted without its items; LerPdv uses the conversion that
                // includes them.
                return pedidos != null ? pedidos.Select(x => Modelo.API.V1.PedidoPdvAPI.Converter(x)).ToList() : new List<Modelo.API.V1.PedidoPdvAPI>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }

        public Modelo.API.V1.PedidoPdvAPI LerPdv(long id)
        {
            string metodo = "Listar";

            if (!PodeAcessar())
                return null;

            Notificacoes.LimpaErros();
            servicoPedido.Notificacoes.LimpaErros();

            // Id 0 is refused before any read.
            if (id == 0)
            {
                Notificacoes.AdicionaErro("Id do Pedido inválido. ", metodo);
                return null;
            }

            try
            {
                Modelo.Cadastro.Pedido pedido = servicoPedido.Ler(id);

                if (servicoPedido.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoPedido.Notificacoes.ExibeErros);
                    return null;
                }

                // An order that is not found gives an empty point-of-sale object, not null, so
                // null here always means an error.
                return pedido != null ? Modelo.API.V1.PedidoPdvAPI.ConverterComItens(pedido) : new Modelo.API.V1.PedidoPdvAPI();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }

        /// <summary>
        /// Reads an order by its id as text and converts it to its print form through the explicit
        /// cast.
        /// </summary>
        public Modelo.Cadastro.PedidoImpressao LerImpressao(string idPedido)
        {
            string metodo = "LerImpressao";

            if (!PodeAcessar())
                return null;

            Notificacoes.LimpaErros();
            servicoPedido.Notificacoes.LimpaErros();


            // A null, empty or blank id is refused before reading.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(idPedido))
            {
                Notificacoes.AdicionaErro("Id do Pedido inválido. ", metodo);
                return null;
            }

            try
            {
                Modelo.Cadastro.Pedido pedido = servicoPedido.Ler(idPedido);

                if (servicoPedido.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoPedido.Notificacoes.ExibeErros);
                    return null;
                }
                return (Modelo.Cadastro.PedidoImpressao)pedido;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }

        /// <summary>
        /// Records attendance of an order with the given note, passing both to the order service
        /// and returning false when that service reports errors.
        /// </summary>
        public bool AtualizarAtendimento(long idPedido, string nota)
        {
            string metodo = "AtualizarAtendimento";

            try
            {
                servicoPedido.AtualizarAtendimento(idPedido, nota);

                if (servicoPedido.TemErros())
                {
                    AdicionaErro(servicoPedido.ExibeErros(), metodo);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return false;
            }
        }

        /// <summary>
        /// Sends the operator a receipt notice for an imported order; it does nothing when no
        /// e-mail setting exists or the SMTP data cannot be loaded.
        /// </summary>
        public void EnviaEmailPedido(Modelo.Cadastro.Pedido pedido)
        {
            string metodo = "EnviaEmailPedido";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(ConfigEmailOperador))
                return;

            try
            {
                // Loads the SMTP connection data named by the setting; the sender address used
                // below comes from ConexaoSMTP afterwards, so this call must come first.
                if (!EmailServico.CarregaDadosConexaoSMTP(ConfigEmailOperador))
                    return;

                MensagemEmail mensagem = MensagemEmail.MensagemRecebimentoPedidoCanal(pedido, ConexaoSMTP.Email);
                EmailServico.Envia(mensagem);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Sends the operator an import-failure notice carrying the error text, following the same
        /// setting and SMTP rules as EnviaEmailPedido.
        /// </summary>
        public void EnviaEmailErroGravarPedido(Modelo.Cadastro.Pedido pedido, string erroMensagem)
        {
            string metodo = "EnviaEmailErroGravarPedido";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(ConfigEmailOperador))
                return;

            try
            {
                if (!EmailServico.CarregaDadosConexaoSMTP(ConfigEmailOperador))
                    return;

                MensagemEmail mensagem = MensagemEmail.MensagemRecebimentoErroPedidoCanal(pedido, ConexaoSMTP.Email, erroMensagem);
                EmailServico.Envia(mensagem);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Lists the position of each order for the client with the given CPF or CNPJ, passing 0 as
        /// the result count to the order service.
        /// </summary>
        public List<PedidoPosicaoAPI> ListarPedidosPosicoesPorClifor(string cnpjCpf, int numeroResultados = 0)
        {
            string metodo = "ListarPedidosPosicoesPorClifor";

            try
            {
                List<PedidoPosicaoAPI> retorno = servicoPedido.ListarPedidosPosicoesPorClifor(cnpjCpf, 0);

                if (servicoPedido.TemErros())
                {
                    AdicionaErro(servicoPedido.ExibeErros(), metodo);
                    return null;
                }
                return retorno;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }

        /// <summary>
        /// Lists the records logged against the order with the given number, returning null when
        /// the order service reports errors.
        /// </summary>
        public List<Modelo.API.V1.PedidoApontamentoAPI> ListarApontamentosPedido(string pedidoNumero)
        {
            string metodo = "ListarApontamentosPedido";

            try
            {
                List<Modelo.API.V1.PedidoApontamentoAPI> retorno = servicoPedido.ListarApontamentosPedido(pedidoNumero);

                if (servicoPedido.TemErros())
                {
                    AdicionaErro(servicoPedido.ExibeErros(), metodo);
                    return null;
                }
                return retorno;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
    }
}
