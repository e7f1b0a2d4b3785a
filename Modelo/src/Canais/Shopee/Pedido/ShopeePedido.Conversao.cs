/*
 * Converts a Shopee order, as found in the order-list reply, into the system's Pedido. Converte
 * builds the header and gets the buyer from ConverteParaAgente. That method fills a CliFor through
 * ConverteParaClifor and wraps it in an Agente. Items go one by one through
 * ShopeePedidoItem.Converte, which also adds each item's weight to the order. Shopee timestamps
 * arrive as Unix time and are turned into dates by Util.ConverteTimestampUnixParaData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo.Canais.Shopee.Cadastro;
using Modelo.Cadastro;
using Modelo._Util;

namespace Modelo.Canais.Shopee.Pedido
{
    public class ShopeePedido
    {
        public string order_sn { get; set; }
        public string region { get; set; }
        public string currency { get; set; }
        public bool cod { get; set; }
        public decimal total_amount { get; set; }
        public string order_status { get; set; }
        public string shipping_carrier { get; set; }
        public string payment_method { get; set; }
        public decimal estimated_shipping_fee { get; set; }
        public string message_to_seller { get; set; }
        public long create_time { get; set; }
        public long update_time { get; set; }
        public long days_to_ship { get; set; }
        public long ship_by_date { get; set; }
        public int buyer_user_id { get; set; }
        public string buyer_username { get; set; }
        public ShopeeEndereco recipient_address { get; set; }
        public decimal actual_shipping_fee { get; set; }
        public bool goods_to_declare { get; set; }
        public string note { get; set; }
        public long note_update_time { get; set; }
        public List<ShopeePedidoItem> item_list { get; set; }
        public long pay_time { get; set; }
        public string dropshipper { get; set; }
        public string dropshipper_phone { get; set; }
        public bool split_up { get; set; }
        public string buyer_cancel_reason { get; set; }
        public string cancel_by { get; set; }
        public string cancel_reason { get; set; }
        public bool actual_shipping_fee_confirmed { get; set; }
        public string buyer_cpf_id { get; set; }
        public string fulfillment_flag { get; set; }
        public long pickup_done_time { get; set; }
        public List<ShopeePacote> package_list { get; set; }
        public ShopeeFatura invoice_data { get; set; }
        public string checkout_shipping_carrier { get; set; }
        public decimal reverse_shipping_fee { get; set; }
        public int order_chargeable_weight_gram { get; set; }
        public List<string> prescription_images { get; set; }
        public int prescription_check_status { get; set; }
        public long edt_from { get; set; }
        public long edt_to { get; set; }
        public string booking_sn { get; set; }
        public bool advance_package { get; set; }
        public List<string> warning { get; set; }
        public List<string> pending_terms { get; set; }
        /// <summary>
        /// Returns null for a null order. item_list is enumerated without a check, so it must not
        /// be null.
        /// </summary>
        public static Modelo.Cadastro.Pedido Converte(ShopeePedido shopeePedido)
        {
            if (shopeePedido == null) return null;
            Modelo.Cadastro.Pedido pedido = new Modelo.Cadastro.Pedido();
            pedido.Id = 0;
            pedido.NumeroInterno = shopeePedido.order_sn;
            pedido.NumeroExterno = "";
            pedido.Presencial = "2";
            pedido.Origem = "SHOPEE";
            // create_time gives DataPedido, which is also copied to DataBase. DataDigitacao is the
            // local time at conversion.
            pedido.DataPedido = Modelo._Util.Util.ConverteTimestampUnixParaData(shopeePedido.create_time);
            pedido.DataDigitacao = DateTime.Now;
            pedido.DataBase = pedido.DataPedido;
            pedido.Agente = ConverteParaAgente(shopeePedido);
            // Filial, CPG and Vendedor are left null for the caller to fill.
            pedido.Filial = null;
            pedido.CPG = null;
            pedido.Vendedor = null;
            pedido.Status = "A";
            pedido.StatusNome = "A";
            /// Detalhes da entrega
            if (shopeePedido.actual_shipping_fee > 0)
            {
                // This block runs only when actual_shipping_fee is positive. Otherwise carrier,
                // freight, delivery date and delivery address keep whatever the new Pedido starts
                // with.
                pedido.Observacao += "Forma de Entrega: " + shopeePedido.shipping_carrier + ".";
                pedido.Transportadora.Codigo = shopeePedido.shipping_carrier;
                pedido.Transportadora.Nome = string.Empty;
                // The freight is recorded twice: as the inside-expense total VrDespesaDentro, and
                // as a single MVDespesa with code FRETE and flag D.
                pedido.VrDespesaDentro = shopeePedido.actual_shipping_fee;
                pedido.Despesas = new List<MVDespesa> {
                    new MVDespesa {
                        Valor = shopeePedido.actual_shipping_fee,
                        FlagDentroFora = "D",
                        Codigo = "FRETE"
                    }
                };
                // ship_by_date is used when it is set. Otherwise the date is the order date plus
                // days_to_ship; for example, days_to_ship 3 on an order created at 10:00 on one
                // day gives 10:00 three days later.
                pedido.DataPrevEntrega = shopeePedido.ship_by_date > 0
                    ? Modelo._Util.Util.ConverteTimestampUnixParaData(shopeePedido.ship_by_date)
                    : pedido.DataPedido.AddDays(shopeePedido.days_to_ship);
                pedido.HorarioEntrega = "";
                // ShopeeEndereco.Converte reads recipient_address directly, so it must be non-null
                // here and again in ConverteParaClifor.
                pedido.EnderecoEntrega = ShopeeEndereco.Converte(shopeePedido.recipient_address);
                pedido.Variante = string.Empty;
            }
            /// Valores
            pedido.CifFob = "1";
            pedido.Liberacao = "S";
            pedido.Valor = shopeePedido.total_amount;
            // VrMercadoria is total_amount minus actual_shipping_fee; for example, 120.00 with a
            // fee of 20.00 gives 100.00. This line runs even when the freight block above was
            // skipped.
            pedido.VrMercadoria = shopeePedido.total_amount - shopeePedido.actual_shipping_fee;
            pedido.VrServico = 0;
            pedido.Desconto = 0;
            pedido.DescontoGeralPerc = 0;
            pedido.DescontoGeralValor = 0;
            // The weights are zeroed here and must stay before the item conversion, because each
            // ShopeePedidoItem.Converte call adds its item's weight onto pedido.PesoBruto and
            // PesoLiquido.
            pedido.PesoLiquido = 0;
            pedido.PesoBruto = 0;
            // A null entry in item_list becomes a null entry in Itens.
            pedido.Itens = shopeePedido.item_list.Select(x => ShopeePedidoItem.Converte(x, pedido)).ToList();
            /// Retorno
            pedido.Observacao = string.Empty;
            return pedido;
        }

        /// <summary>
        /// Going through CliFor makes the Agente(CliFor) constructor apply its copy rules. In
        /// particular, the empty CodGrupoImposto and CodGrupoPreco set in ConverteParaClifor
        /// replace Agente's generic groups, and CliFor.Endereco supplies Estado and Municipio.
        /// </summary>
        public static Agente ConverteParaAgente(ShopeePedido shopeePedido)
        {
            if (shopeePedido == null) return null;
            Modelo.Cadastro.CliFor clifor = ConverteParaClifor(shopeePedido);
            Agente agente = new Agente(clifor);
            return agente;
        }
        public static CliFor ConverteParaClifor(ShopeePedido converter)
        {
            if (converter == null) return null;
            CliFor cliFor = new CliFor();
            // Both names come from the buyer id. For buyer_user_id 12345, Codigo is SHOPEE12345
            // and Nome is Cliente Shopee id 12345, so every order from that buyer maps to the same
            // code.
            cliFor.Codigo = $"SHOPEE{converter.buyer_user_id}";
            cliFor.Nome = $"Cliente Shopee id {converter.buyer_user_id}";
            cliFor.NomeReduzido = cliFor.Nome.Truncar(10);
            // Somente se existir CPF no pedido
            if (!converter.buyer_cpf_id.StringVaziaNulaEmBranco())
            {
                cliFor.CNPJ = converter.buyer_cpf_id;
                cliFor.InscricaoEstadual = "ISENTO";
                cliFor.Pessoa = "F";
                cliFor.PessoaNome = "Física";
                cliFor.Sexo = "M";
                cliFor.SexoNome = "Masculino";
                cliFor.HabilitacaoSituacao = "N";
                cliFor.HabilitacaoSituacaoNome = "";
                cliFor.HabilitacaoData = DateTime.Now;
                cliFor.HabilitacaoCodigo = "";
            }
            cliFor.TipoDocumento = "";
            cliFor.Documento = "";
            cliFor.CodCarteira = Modelo.Cadastro.Generico.Carteira;
            // Code 9 is Não Contribuinte in Agente.TiposContribuintes, and Agente(CliFor) copies
            // it over.
            cliFor.TipoContribuinte = "9";
            cliFor.CodCentralizadora = "";
            cliFor.CentralizadoraNome = "";
            cliFor.Status = "A";
            cliFor.StatusNome = cliFor.Status;
            cliFor.Vendedor = new Vendedor();
            cliFor.VendedorLista = "";
            cliFor.CodPromotor = "";
            cliFor.CodEquipe = "";
            cliFor.CodTerritorio = Modelo.Cadastro.Generico.Territorio;
            cliFor.CodGrupoImposto = "";
            cliFor.CodGrupoPreco = "";
            cliFor.CNAE = "";
            cliFor.NIRE = "";
            cliFor.XComissao = 1;
            cliFor.RegimeTributario = "";
            cliFor.CodPerfil = "1";
            cliFor.CodCatCredito = Modelo.Cadastro.Generico.CatCredito;
            cliFor.CodContabil = "";
            // Both the main address and the secondary delivery entry come from recipient_address.
            // Agente(CliFor) later copies Endereco into EnderecoEntrega and Secundario into
            // Variante.
            cliFor.Endereco = ShopeeEndereco.Converte(converter.recipient_address);
            cliFor.Secundario = ShopeeEndereco.ConverteParaSecundario(converter.recipient_address);
            cliFor.Renda = 0;
            cliFor.Compras = 0;
            cliFor.DiasAtraso = 0;
            cliFor.UltimaCompra = DateTime.Now;
            cliFor.MorAtraso = 0;
            cliFor.EMailNFe = "";
            cliFor.EMailFinanceiro = "";
            // Data, DataInclusao and DataNascimento all take today's date without time, while
            // UltimaCompra above takes the current time.
            cliFor.Data = DateTime.Now.Date;
            cliFor.DataInclusao = DateTime.Now.Date;
            cliFor.DataNascimento = DateTime.Now.Date;
            cliFor.XComissao = 0;
            cliFor.Texto = "Cadastro realizado na loja virtual Shopee";
            cliFor.Arquivo = "";
            cliFor.Filiacao = "";
            cliFor.Ficha = "";
            cliFor.XCusto = 1;
            cliFor.Qualidade = 0;
            cliFor.Essencia = "C";
            cliFor.EssenciaNome = "Cliente";
            cliFor.CodContabil = "";
            cliFor.Atraso = 0;
            cliFor.Debito = 0;
            cliFor.DebitoAtraso = 0;
            cliFor.LimiteCredito = 0;
            cliFor.DescIncondicional = 0;
            cliFor.PercRedBaseISS = 0;
            cliFor.PercRedBasePIS = 0;
            cliFor.PercRedBaseCOFINS = 0;
            cliFor.PercRedBaseCSLL = 0;
            cliFor.PercRedBasePCC = 0;
            cliFor.Anotacoes = new List<CliForAnotacao>();
            return cliFor;
        }
    }
}
