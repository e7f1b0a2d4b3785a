using System;
using System.Collections.Generic;
using System.Linq;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Cadastro.Enums;
using Modelo.Configuracao;

namespace Modelo.API.V1
{
    /// <summary>
    /// API-facing representation of an order, with conversions from the internal Pedido, from the
    /// MvAPI, MVInternaAPI and MV records, and back to Pedido. Most reference-typed members are
    /// paired as a plain code string plus a richer object built from the same source record.
    /// </summary>
    public class PedidoAPI
    {
        /// <summary>
        /// In the conversion from Pedido this holds Pedido.NumeroExterno parsed with
        /// Util.ConverteParaInteiro, and the MV conversions set it to 0. Converte(PedidoAPI)
        /// mirrors the pair the other way: this value becomes Pedido.NumeroInterno.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Carries Pedido.Id as text, and Converte(PedidoAPI) parses it back into Pedido.Id, so the
        /// two identifiers cross over between the models.
        /// </summary>
        public string NumeroInterno { get; set; }
        public string IndicadorPresencial { get; set; }
        public string Responsavel { get; set; }
        public string EmissorCNPJCPF { get; set; }
        public PessoaAPI Emissor { get; set; }
        public string DestinatarioCNPJCPF { get; set; }
        public PessoaAPI Destinatario { get; set; }
        public string VendedorCodigo { get; set; }
        public CodigoNomeDescricaoModelo Vendedor { get; set; }
        public string StatusCodigo { get; set; }
        public CodigoNomeDescricaoModelo Status { get; set; }
        public string PagamentoCodigo { get; set; }
        public CodigoNomeDescricaoModelo Pagamento { get; set; }
        /// <summary>
        /// Unlike its siblings, the constructor does not initialize this or CentroCusto, so both
        /// start as null. Only the MV conversions fill them.
        /// </summary>
        public string CentroCustoCodigo { get; set; }
        public CodigoNomeDescricaoModelo CentroCusto { get; set; }
        public string TransportadoraCodigo { get; set; }
        public CodigoNomeDescricaoModelo Transportadora { get; set; }
        public string CIFFOBCodigo { get; set; }
        public CodigoNomeDescricaoModelo CIFFOB { get; set; }
        public bool RetiradaNoLocal { get; set; }
        public string EnderecoEntregaCodigo { get; set; }
        public EnderecoAPI EnderecoEntrega { get; set; }
        /// <summary>
        /// Neither the constructor nor ConsisteValoresInformacoesImpostos resets ValorImpostos, so
        /// it begins at the decimal default of 0 and only grows through += there.
        /// </summary>
        public decimal ValorFrete { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        public string Origem { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataLiberacao { get; set; }
        public DateTime DataPrevEntrega { get; set; }
        public string HorarioEntrega { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorMercadoria { get; set; }
        public decimal ValorServico { get; set; }
        public decimal DescontosProdutos { get; set; }
        /// <summary>
        /// The explicit operator from Pedido never assigns DescontoValorTotal or
        /// PorcentagemDescontoValorTotal. On that path they stay 0, and Converte(PedidoAPI) then
        /// adds nothing from DescontoValorTotal.
        /// </summary>
        public decimal DescontoValorTotal { get; set; }
        public decimal PorcentagemDescontoValorTotal { get; set; }
        public decimal ValorImpostos { get; set; }
        public string ImpostosInfo { get; set; }
        public decimal DescontoGeralPerc { get; set; }
        public decimal DescontoGeralValor { get; set; }
        public string DadosAdicionais { get; set; }
        public string PedidoObservacoes { get; set; }
        public string EntregaObservacoes { get; set; }
        public List<PedidoItemAPI> Itens { get; set; }
        public List<PedidoApontamentoAPI> Apontamentos { get; set; }

        /// <summary>
        /// Gives every string an empty value and every nested object a fresh instance, so readers
        /// of a new PedidoAPI avoid null checks on those members. The delivery address starts as a
        /// RETIRADA address, matching RetiradaNoLocal = true.
        /// </summary>
        public PedidoAPI()
        {
            Id = 0;
            NumeroInterno = "";
            // "9" is also the value both MV conversions assign, so all three paths share this
            // indicator when nothing else is known.
            IndicadorPresencial = "9";
            Responsavel = "";
            EmissorCNPJCPF = "";
            Emissor = new ();
            DestinatarioCNPJCPF = "";
            Destinatario = new ();
            VendedorCodigo = "";
            Vendedor = new ();
            StatusCodigo = "";
            Status = new ();
            PagamentoCodigo = "";
            Pagamento = new ();
            TransportadoraCodigo = "";
            Transportadora = new ();
            CIFFOBCodigo = "";
            CIFFOB = new ();
            RetiradaNoLocal = true;
            EnderecoEntregaCodigo = "";
            EnderecoEntrega = new (EnumTipoEnderecoAPI.RETIRADA);
            ValorFrete = 0;
            PesoLiquido = 0;
            PesoBruto = 0;
            Volume = 0;
            Origem = "";
            // All three dates start from Util.DataAtual(), so an unset date reads as the moment of
            // construction rather than DateTime.MinValue.
            DataLiberacao = Util.DataAtual();
            DataPrevEntrega = Util.DataAtual();
            HorarioEntrega = "";
            Valor = 0;
            ValorMercadoria = 0;
            ValorServico = 0;
            DescontosProdutos = 0;
            DescontoValorTotal = 0;
            PorcentagemDescontoValorTotal = 0;
            DescontoGeralPerc = 0;
            DescontoGeralValor = 0;
            PedidoObservacoes = "";
            Data = Util.DataAtual();
            Itens = new ();
            Apontamentos = new ();
        }

        /// <summary>
        /// Builds the API view of an internal Pedido. It dereferences Filial, Agente, Vendedor (and
        /// its Endereco), CPG, Transportadora, Itens and Apontamentos without null checks, so each
        /// must be present on the source.
        /// </summary>
        public static explicit operator PedidoAPI(Pedido converter)
        {
            var pedidoAPI = new PedidoAPI();
            // The external number is parsed into Id, and the internal Id is turned into text in
            // NumeroInterno. Converte(PedidoAPI) reverses the pair.
            pedidoAPI.Id = Util.ConverteParaInteiro(converter.NumeroExterno);
            pedidoAPI.NumeroInterno = converter.Id.ToString();
            pedidoAPI.IndicadorPresencial = converter.Presencial?.Trim() ?? "";
            pedidoAPI.EmissorCNPJCPF = converter.Filial.CNPJ;
            pedidoAPI.Emissor = (PessoaAPI)converter.Filial;
            pedidoAPI.DestinatarioCNPJCPF = converter.Agente.CNPJ;
            pedidoAPI.Destinatario = (PessoaAPI)converter.Agente;
            pedidoAPI.VendedorCodigo = converter.Vendedor.Codigo;
            // The description joins name, WhatsApp phone and e-mail. For example, Nome "Ana" with
            // phone "1199" and e-mail "a@x" gives "Ana: 1199 a@x".
            pedidoAPI.Vendedor = new CodigoNomeDescricaoModelo(converter.Vendedor.Codigo, converter.Vendedor.Nome,
                $"{converter.Vendedor.Nome}: {converter.Vendedor.Endereco.TelefoneWhatsApp} {converter.Vendedor.Endereco.EMail}");
            pedidoAPI.StatusCodigo = converter.Status;
            // The description slot carries the status reason (StatusMotivo) rather than a
            // formatted text.
            pedidoAPI.Status = new CodigoNomeDescricaoModelo(converter.Status, converter.StatusNome, converter.StatusMotivo);
            pedidoAPI.PagamentoCodigo = converter.CPG.Codigo;
            pedidoAPI.Pagamento = new CodigoNomeDescricaoModelo(converter.CPG.Codigo, converter.CPG.Nome, converter.CPG.ToString());
            pedidoAPI.TransportadoraCodigo = converter.Transportadora.Codigo;
            pedidoAPI.Transportadora = new CodigoNomeDescricaoModelo(converter.Transportadora.Codigo, converter.Transportadora.Nome, converter.Transportadora.ToString());
            pedidoAPI.CIFFOBCodigo = converter.CifFob;
            // No description is available for this code, so an empty string is passed.
            pedidoAPI.CIFFOB = new CodigoNomeDescricaoModelo(converter.CifFob, converter.CifFobNome, "");
            pedidoAPI.EnderecoEntrega = EnderecoAPI.Converte(converter.EnderecoEntrega);
            pedidoAPI.ValorFrete = converter.VrFrete;
            pedidoAPI.PesoLiquido = converter.PesoLiquido;
            pedidoAPI.PesoBruto = converter.PesoBruto;
            pedidoAPI.Volume = converter.Volume;
            pedidoAPI.Origem = converter.Origem?.Trim() ?? "";
            // DataBase maps to Data and DataPedido to DataLiberacao. Converte(PedidoAPI) writes
            // Data back into DataPedido, DataDigitacao and DataBase alike.
            pedidoAPI.Data = converter.DataBase;
            pedidoAPI.DataLiberacao = converter.DataPedido;
            pedidoAPI.DataPrevEntrega = converter.DataPrevEntrega;
            pedidoAPI.HorarioEntrega = converter.HorarioEntrega?.Trim() ?? "";
            pedidoAPI.Valor = converter.Valor;
            pedidoAPI.ValorMercadoria = converter.VrMercadoria;
            pedidoAPI.ValorServico = converter.VrServico;
            pedidoAPI.DescontosProdutos = converter.Desconto;
            pedidoAPI.DescontoGeralPerc = converter.DescontoGeralPerc;
            pedidoAPI.DescontoGeralValor = converter.DescontoGeralValor;
            pedidoAPI.PedidoObservacoes = converter.Observacao?.Trim() ?? "";
            // Runs before the item lists are copied and fills ValorImpostos and ImpostosInfo on
            // the object built here. Because the method adds with +=, calling it again on the same
            // object would add the taxes twice.
            ConsisteValoresInformacoesImpostos(converter, pedidoAPI);
            // Each element goes through the explicit operators of PedidoItemAPI and
            // PedidoApontamentoAPI, and the order of the source lists is kept.
            pedidoAPI.Itens = converter.Itens.Select(x => (PedidoItemAPI) x).ToList();
            pedidoAPI.Apontamentos = converter.Apontamentos.Select(x => (PedidoApontamentoAPI) x).ToList();

            return pedidoAPI;
        }

        /// <summary>
        /// Se houver informações sobre impostos no pedido, consistimos e inserimos os valores e observações correspondentes
        /// </summary>
        /// <param name="pedido"></param>
        /// <param name="pedidoApi"></param>
        public static void ConsisteValoresInformacoesImpostos(Pedido pedido, PedidoAPI pedidoApi)
        {
            var info = new List<string>();
            if (pedido.ICMR > 0)
            {
                pedidoApi.ValorImpostos += pedido.ICMR;
                info.Add($"R${pedido.ICMR} (ICMR)");
            }
            if (pedido.ICMS > 0) {
                pedidoApi.ValorImpostos += pedido.ICMS;
                info.Add($"R${pedido.ICMS} (ICMS)");
            }
            if (pedido.IPI > 0) {
                pedidoApi.ValorImpostos += pedido.IPI;
                info.Add($"R${pedido.IPI} (IPI)");
            }
            if (pedido.PIS > 0) {
                pedidoApi.ValorImpostos += pedido.PIS;
                info.Add($"R${pedido.PIS} (PIS)");
            }
            if (pedido.COFINS > 0) {
                pedidoApi.ValorImpostos += pedido.COFINS;
                info.Add($"R${pedido.COFINS} (COFINS)");
            }
            pedidoApi.ImpostosInfo = string.Join("; ", info);
        }

        /// <summary>
        /// Builds an internal Pedido from the API model, returning null for null input. Pedido's
        /// own constructor supplies any member not named here, and the list of items must not be
        /// null.
        /// </summary>
        public static Pedido? Converte(PedidoAPI? converter)
        {
            if (converter == null)
                return null;

            var pedido = new Pedido()
            {
                Id = Util.ConverteParaInteiro(converter.NumeroInterno),//Aqui fica o MvId do agile ao enviar pedidos
                NumeroInterno = converter.Id.ToString()?.Trim() ?? "",
                NumeroExterno = "",
                Presencial = converter.IndicadorPresencial?.Trim() ?? "",
                Filial = converter.Emissor != null ? (Filial) converter.Emissor : new() {
                    CNPJ = converter.EmissorCNPJCPF
                },
                Agente = converter.Destinatario != null ? (Agente) converter.Destinatario : new() {
                    CNPJ = converter.DestinatarioCNPJCPF
                },
                CPG = {
                    Codigo = converter.PagamentoCodigo,
                    Nome = converter.Pagamento != null && !Util.StringVaziaNulaEmBranco(converter.Pagamento.Nome) ? converter.Pagamento.Nome : converter.PagamentoCodigo
                },
                Vendedor = {
                    Codigo = converter.VendedorCodigo,
                    Nome = converter.Vendedor != null && !Util.StringVaziaNulaEmBranco(converter.Vendedor.Nome) ? converter.Vendedor.Nome : converter.VendedorCodigo
                },
                Status = converter.StatusCodigo,
                StatusNome = converter.Status != null && !Util.StringVaziaNulaEmBranco(converter.Status.Nome) ? converter.Status.Nome : converter.StatusCodigo,
                Transportadora = {
                    Codigo = converter.TransportadoraCodigo,
                    Nome = converter.Transportadora != null && !Util.StringVaziaNulaEmBranco(converter.Transportadora.Nome) ? converter.Transportadora.Nome : converter.TransportadoraCodigo
                },
                CifFob = converter.CIFFOBCodigo,
                EnderecoEntrega = converter.EnderecoEntrega == null ? new () : EnderecoAPI.Converte(converter.EnderecoEntrega),
                Variante = converter.EnderecoEntrega != null && !Util.StringVaziaNulaEmBranco(converter.EnderecoEntrega.Codigo) && converter.EnderecoEntrega.Codigo.Contains('-') ? converter.EnderecoEntrega.Codigo.Split('-')[1] : "",
                Origem = converter.Origem?.Trim() ?? "",
                DataPedido = converter.Data,
                DataDigitacao = converter.Data,
                DataPrevEntrega = converter.DataPrevEntrega,
                HorarioEntrega = converter.HorarioEntrega?.Trim() ?? "",
                Liberacao = "S",
                Valor = converter.Valor + converter.DescontoValorTotal,
                VrMercadoria = converter.ValorMercadoria + converter.DescontosProdutos,
                VrServico = converter.ValorServico,
                Desconto = converter.DescontosProdutos,
                DescontoGeralPerc = 0,
                DescontoGeralValor = converter.DescontosProdutos + converter.DescontoValorTotal,
                Observacao = $"{(!string.IsNullOrEmpty(converter.PedidoObservacoes?.Trim()) ? converter.PedidoObservacoes?.Trim() ?? "" : "")}. {(string.IsNullOrEmpty(converter.EntregaObservacoes?.Trim()) ? "" : Environment.NewLine + "[ENTREGA]: " + converter.EntregaObservacoes?.Trim())}",
                VrFrete = converter.ValorFrete,
                PesoLiquido = converter.PesoLiquido,
                PesoBruto = converter.PesoBruto,
                Volume = converter.Volume,
                DataBase = converter.Data,
                Itens = converter.Itens.Select(x => (PedidoItem)x).ToList(),
            };

            return pedido;
        }

        /// <summary>
        /// Conversão de api mv
        /// </summary>
        /// <param name="mv"></param>
        /// <returns></returns>
        public static PedidoAPI Converte(Cadastro.MvAPI mv)
        {
            var pedido = new PedidoAPI();
            pedido.Id = 0; // MvId
            pedido.NumeroInterno = mv.NumeroInterno;
            pedido.IndicadorPresencial = mv.IndicadorPresencial;
            pedido.CentroCustoCodigo = mv.CodigoCentroCusto;
            // The cost-center object is set to null even though its code is copied.
            pedido.CentroCusto = null;
            pedido.EmissorCNPJCPF = mv.EmissorCNPJCPF;
            pedido.Emissor = mv.Emissor;
            pedido.DestinatarioCNPJCPF = mv.DestinatarioCNPJCPF;
            pedido.Destinatario = mv.Destinatario;
            pedido.VendedorCodigo = mv.VendedorCodigo;
            pedido.Vendedor = mv.Vendedor;
            pedido.StatusCodigo = mv.StatusCodigo;
            pedido.Status = mv.Status;
            pedido.PagamentoCodigo = mv.PagamentoCodigo;
            pedido.Pagamento = mv.Pagamento;
            pedido.TransportadoraCodigo = mv.TransportadoraCodigo;
            pedido.Transportadora = mv.Transportadora;
            pedido.CIFFOBCodigo = mv.CIFFOBCodigo;
            pedido.CIFFOB = mv.CIFFOB;
            pedido.RetiradaNoLocal = mv.RetiradaNoLocal;
            pedido.EnderecoEntrega = mv.EnderecoEntrega;
            pedido.EnderecoEntregaCodigo = mv.EnderecoEntregaCodigo;
            pedido.ValorFrete = mv.ValorFrete;
            pedido.PesoLiquido = mv.PesoLiquido;
            pedido.PesoBruto = mv.PesoBruto;
            pedido.Volume = mv.Volume;
            pedido.Origem = mv.Origem;
            pedido.Data = mv.Data;
            pedido.DataLiberacao = mv.DataLiberacao;
            pedido.DataPrevEntrega = mv.DataPrevEntrega;
            pedido.HorarioEntrega = mv.HorarioEntrega;
            pedido.Valor = mv.Valor;
            pedido.ValorMercadoria = mv.ValorMercadoria;
            pedido.ValorServico = mv.ValorServico;
            pedido.DescontosProdutos = mv.DescontosProdutos;
            pedido.DescontoGeralPerc = mv.DescontoGeralPerc;
            pedido.DescontoGeralValor = mv.DescontoGeralValor;
            pedido.PedidoObservacoes = mv.PedidoObservacoes;
            pedido.Itens = mv.Itens.Select(item => PedidoItemAPI.Converte(item)).ToList();
            pedido.Apontamentos = mv.Apontamentos;

            return pedido;
        }

        /// <summary>
        /// Converte a classe api MVInterna que é a representação do MV que foi inserido via API
        /// </summary>
        /// <param name="mvInternaAPI"></param>
        /// <returns></returns>
        public static PedidoAPI? Converte(Cadastro.MVInternaAPI mvInternaAPI)
        {
            if (mvInternaAPI == null)
                return null;

            var pedido = new PedidoAPI();
            pedido.Id = 0; // MvId
            pedido.NumeroInterno = mvInternaAPI.NumeroInterno;
            pedido.IndicadorPresencial = "9";
            pedido.CentroCustoCodigo = mvInternaAPI.CodigoCentroCusto;
            // Both name and description receive CentroCusto.Nome. With no CentroCusto the object
            // and the emitter CNPJ end up null and "" respectively.
            pedido.CentroCusto = mvInternaAPI.CentroCusto == null ? null : new CodigoNomeDescricaoModelo(mvInternaAPI.CentroCusto.Codigo, mvInternaAPI.CentroCusto.Nome, mvInternaAPI.CentroCusto.Nome);
            pedido.EmissorCNPJCPF = mvInternaAPI.CentroCusto?.FilialCNPJ ?? "";
            pedido.Emissor = null;
            pedido.DestinatarioCNPJCPF = null;
            pedido.Destinatario = new () { //Codigo da pessoa é o código do cliente para que no momento de importar o MV no Agile apenas o setor e o endereço sejam atribuídos corretamente.
                Codigo = mvInternaAPI.CentroCusto?.ClienteCodigo ?? ""
            };
            //Remomentos que são da retirada (pedido em aberto), vendedor, status, pagamento...
            pedido.VendedorCodigo = "";
            // These members are set to null explicitly instead of the empty instances from the
            // constructor, so consumers of this result must handle null for them.
            pedido.Vendedor = null;
            pedido.StatusCodigo = "";
            pedido.Status = null;
            pedido.PagamentoCodigo = "";
            pedido.Pagamento = null;
            pedido.TransportadoraCodigo = "";
            pedido.Transportadora = null;
            pedido.CIFFOBCodigo = "";
            pedido.CIFFOB = null;
            pedido.RetiradaNoLocal = false;
            pedido.EnderecoEntrega = null;
            pedido.EnderecoEntregaCodigo = "";
            //Momentos em que o estoque do banco é o controlador, assim quando é retirado de um lugar, é adicionado em outro, portanto valores monetários e observações de vendedor não são importantes
            pedido.ValorFrete = 0;
            pedido.PesoLiquido = 0;
            pedido.PesoBruto = 0;
            pedido.Volume = 0;
            //Diferenças entre a api do MV e a MVInterna
            pedido.Origem = mvInternaAPI.Origem;
            pedido.Data = mvInternaAPI.DataEmissao;
            pedido.DataLiberacao = mvInternaAPI.DataEmissao;
            pedido.DataPrevEntrega = mvInternaAPI.DataEntrega;
            pedido.HorarioEntrega = "";
            pedido.Valor = 0;
            pedido.ValorMercadoria = 0;
            pedido.ValorServico = 0;
            pedido.DescontosProdutos = 0;
            pedido.DescontoGeralPerc = 0;
            pedido.DescontoGeralValor = 0;
            // This first assignment is overwritten by the same value before the series text is
            // appended.
            pedido.PedidoObservacoes = mvInternaAPI.DadosAdicionais;
            pedido.Itens = mvInternaAPI.Itens.Select(item => PedidoItemAPI.Converte(item)).ToList();
            pedido.Apontamentos = new();

            // Lists the serial numbers of each item that has any, as "Codigo: [s1, s2]", with
            // items joined by ", ". For example, item P1 with series A and B and item P2 with none
            // give "P1: [A, B]". Items with a null or empty ListaSeries are skipped.
            var itensSeriesReferencia = string.Join(", ", mvInternaAPI.Itens.Where(x => x.ListaSeries != null && x.ListaSeries.Count > 0).Select(x => $"{x.Codigo}: ["+string.Join(", ", x.ListaSeries)+"]").ToList());
            pedido.PedidoObservacoes = mvInternaAPI.DadosAdicionais;
            // The series line is appended on a new line only when both the notes and the series
            // text are non-blank. If DadosAdicionais is blank, the series do not appear at all.
            pedido.PedidoObservacoes += (!Util.StringVaziaNulaEmBranco(pedido.PedidoObservacoes) && !Util.StringVaziaNulaEmBranco(itensSeriesReferencia)) ? Environment.NewLine + itensSeriesReferencia : "";

            return pedido;
        }
    
        /// <summary>
        /// Converte a classe api MV, retorno de GET
        /// </summary>
        /// <param name="mv"></param>
        /// <returns></returns>
        public static PedidoAPI? Converte(Modelo.Cadastro.MV mv)
        {
            if (mv == null)
                return null;

            var pedido = new PedidoAPI();
            pedido.Id = 0; // MvId
            // The NFE key of the record fills NumeroInterno here. That value is what
            // Converte(PedidoAPI) parses into Pedido.Id.
            pedido.NumeroInterno = mv.ChaveNFE;
            pedido.IndicadorPresencial = "9";
            pedido.CentroCustoCodigo = mv.CodCCusto;
            // Only the code is known, so it fills code, name and description alike.
            pedido.CentroCusto = new CodigoNomeDescricaoModelo(mv.CodCCusto, mv.CodCCusto, mv.CodCCusto);
            // mv.Filial is dereferenced without a check, so it must not be null.
            pedido.EmissorCNPJCPF = mv.Filial.CNPJ;
            pedido.Emissor = null;
            pedido.DestinatarioCNPJCPF ="";
            pedido.Destinatario = null;
            //Momentos que são da retirada (pedido em aberto), vendedor, status, pagamento...
            pedido.VendedorCodigo = "";
            pedido.Vendedor = null;
            pedido.StatusCodigo = "";
            pedido.Status = null;
            pedido.PagamentoCodigo = "";
            pedido.Pagamento = null;
            pedido.TransportadoraCodigo = "";
            pedido.Transportadora = null;
            pedido.CIFFOBCodigo = "";
            pedido.CIFFOB = null;
            pedido.RetiradaNoLocal = false;
            pedido.EnderecoEntrega = null;
            pedido.EnderecoEntregaCodigo = "";
            //Momentos em que o estoque do banco é o controlador, assim quando é retirado de um lugar, é adicionado em outro, portanto valores monetários e observações de vendedor não são importantes
            pedido.ValorFrete = 0;
            pedido.PesoLiquido = 0;
            pedido.PesoBruto = 0;
            pedido.Volume = 0;
            //Diferenças entre a api do MV e a MVInterna
            pedido.Origem = "";
            pedido.Data = mv.DataEmissao;
            pedido.DataLiberacao = mv.DataEmissao;
            pedido.DataPrevEntrega = mv.DataPrevistaEntrega;
            pedido.HorarioEntrega = "";
            pedido.Valor = mv.Valor;
            pedido.ValorMercadoria = mv.VrMercadoria;
            pedido.ValorServico = mv.VrServico;
            pedido.DescontosProdutos = 0;
            pedido.DescontoGeralPerc = 0;
            pedido.DescontoGeralValor = 0;
            pedido.Itens = mv.Itens.Select(item => PedidoItemAPI.Converte(item)).ToList();
            pedido.Apontamentos = new();

            // Same series text as the MVInternaAPI path, but items are named by Nome, and Series
            // must be non-null on every item, since Count is read directly.
            var itensSeriesReferencia = string.Join(", ", mv.Itens.Where(x => x.Series.Count > 0).Select(x => $"{x.Nome}: ["+string.Join(", ", x.Series)+"]").ToList());
            pedido.PedidoObservacoes = mv.Observacao;
            // As above, the series line is added only when Observacao is non-blank.
            pedido.PedidoObservacoes += (!Util.StringVaziaNulaEmBranco(pedido.PedidoObservacoes) && !Util.StringVaziaNulaEmBranco(itensSeriesReferencia)) ? Environment.NewLine + itensSeriesReferencia : "";

            return pedido;
        }
    }

    /// <summary>
    /// Status entry of an order in API form. Every string starts empty and Data starts at the
    /// current date.
    /// </summary>
    public class PedidoApontamentoAPI
    {
        public string Id { get; set; }
        public DateTime Data { get; set; }
        public string PosicaoCodigo { get; set; }
        public string PosicaoNome { get; set; }
        public string Observacoes { get; set; }

        public PedidoApontamentoAPI()
        {
            Id = "";
            Data = Util.DataAtual();
            PosicaoCodigo = "";
            PosicaoNome = "";
            Observacoes = "";
        }

        /// <summary>
        /// Converts an internal PedidoApontamento. Numero becomes the text Id, and the position
        /// code, name and notes are trimmed, with null giving "".
        /// </summary>
        public static explicit operator PedidoApontamentoAPI(Modelo.Cadastro.PedidoApontamento alterar)
        {
            var pedidoApontamentoAPI = new PedidoApontamentoAPI();
            pedidoApontamentoAPI.Id = alterar.Numero.ToString();
            pedidoApontamentoAPI.Data = alterar.Data;
            pedidoApontamentoAPI.PosicaoCodigo = alterar.Posicao?.Trim() ?? "";
            pedidoApontamentoAPI.PosicaoNome = alterar.PosicaoNome?.Trim() ?? "";
            pedidoApontamentoAPI.Observacoes = alterar.Observacao?.Trim() ?? "";

            return pedidoApontamentoAPI;
        }
    }
}
