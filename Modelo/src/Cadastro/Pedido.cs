/*
 * Models an order: header data, financial and tax totals, delivery data, and child lists of
 * installments, deductions, expenses, parts, lots, items, events and images. Static code tables
 * pair each accepted code with a display name, and parallel string arrays list the codes to
 * validate against. Three explicit conversion operators build an order from an API payload, from
 * price-rule parameters, or from an external buyer-order header, summary and items. Each one
 * starts from a default-constructed order and overwrites only the fields it maps, so every other
 * field keeps the default declared here.
 */
using Modelo._Util;
using Modelo.API.V1;
using Modelo.Configuracao;
using Modelo.Financeiro;

namespace Modelo.Cadastro;

public class Pedido
{
	public int Id { get; set; } = 0;

	public string NumeroInterno { get; set; } = "";

	public string NumeroExterno { get; set; } = "";

	public string Fato { get; set; } = "";

	public string FatoNome { get; set; } = "";

	public string FatoES { get; set; } = "";

	public bool Existe { get; set; } = false;

	public string Crud { get; set; } = "";

	public string Entra { get; set; } = "";

	public int OrdemEntrega { get; set; } = 0;
	/// <summary>
	/// Reference-typed members are initialized to empty instances, so a fresh order can be
	/// dereferenced without null checks. The buyer-order conversion below is the exception: it sets
	/// CPG, Vendedor, Transportadora and EnderecoEntrega to null.
	/// </summary>
	public Modelo.Configuracao.Operacao Operacao { get; set; } = new Modelo.Configuracao.Operacao();

	public Filial Filial { get; set; } = new Filial();
	/// <summary>
	/// The default is read from Generico each time an order is constructed, so a change there
	/// affects only orders created afterwards; Liberacao below works the same way.
	/// </summary>
	public string TipoPedido { get; set; } = Generico.TipoPedido;
	public Agente Agente { get; set; } = new Agente();
	public CondicaoPagamento CPG { get; set; } = new CondicaoPagamento();
	public Vendedor Vendedor { get; set; } = new Vendedor();
	public string CodIntermediador { get; set; } = "";
	public Modelo.Cadastro.Natureza Natureza { get; set; } = new Natureza();

	public CCusto CCusto { get; set; } = new CCusto();

	public string CodCCusto { get; set; } = "";

	public string FormaEntrega { get; set; } = ""; // { normal, etiqueta } tag et

	public string Status { get; set; } = "A";

	public string StatusNome { get; set; } = "";

	public string StatusMotivo { get; set; } = "";

	public string NotaCompleta { get; set; } = "N";

	public string Destinacao { get; set; } = "R";

	public string DestinacaoNome { get; set; } = "";

	public PedidoPosicao Posicao { get; set; } = new PedidoPosicao();

	public string Motivo { get; set; } = ""; // Referente ao infoType 1504

	public string Origem { get; set; } = "";

	public string FlagEnviadoPDV { get; set; } = "N";

	public DateTime DataPedido { get; set; } = DateTime.Now;

	public DateTime DataDigitacao { get; set; } = DateTime.Now;

	public DateTime DataPrevEntrega { get; set; } = DateTime.Now;

	public string Liberacao { get; set; } = Generico.Liberacao;

	public string LiberacaoNome { get; set; } = "";

	public string LiberacaoMotivo { get; set; } = "";

	public string LiberacaoMotivoNome { get; set; } = "";

	public string LiberacaoUsuario { get; set; } = "";

	public string LiberacaoTexto { get; set; } = "";

	/// <summary>
	/// Unlike the other dates, which default to the construction time, this one starts at the
	/// blank-date value from Util.PadraoDataEmBrancoInf.
	/// </summary>
	public DateTime LiberacaoData { get; set; } = Util.PadraoDataEmBrancoInf();

	public int AtrasoBloqueio { get; set; } = 0;

	public int SeqPedidoSC { get; set; } // TAG Solicitacao de Compras

	public string CifFob { get; set; } = "";

	public string CifFobNome
	{
		// Looks up the name for the current CifFob code; an unknown code yields "XX".
		get { return this.ListaCIFFOBs.FirstOrDefault(x => x.Codigo == CifFob)?.Nome ?? "XX"; }
	}

	/// <summary>
	/// Each instance builds its own list by projecting every MV.CifFobs entry, with C1 as Codigo
	/// and C2 as Nome. CifFobNome searches this list, not the static CifFobs table below, so this
	/// list decides the displayed name.
	/// </summary>
	public List<CodigoNomeModelo> ListaCIFFOBs = MV.CifFobs.Select(x => new CodigoNomeModelo(x.C1, x.C2)).ToList();

	/// <summary>
	/// Declared as object, so the anonymous Nome/Valor entries can't be reached through typed
	/// access, only through reflection or serialization. Its Valor codes match CifFobsValidos, and
	/// the two must be changed together.
	/// </summary>
	public static object CifFobs = new[]
	{
		new
		{
			Nome  = "Por Conta do Remetente - CIF - 0",
			Valor = "0",
		},
		new
		{
			Nome  = "Por Conta do Destinatário - FOB - 1",
			Valor = "1",
		},
		new
		{
			Nome  = "Por Conta de Terceiros - 2",
			Valor = "2",
		},
		new
		{
			Nome  = "Transp Próprio do Remetente - 3",
			Valor = "3",
		},
		new
		{
			Nome  = "Transp Próprio do Destinatário - 4",
			Valor = "4",
		},
		new
		{
			Nome  = "Sem Ocorrência de Transporte - 9",
			Valor = "9",
		},
	};

	/// <summary>
	/// The buyer-order conversion only ever produces "0", "1" or "9", and all three are in this
	/// list.
	/// </summary>
	public static string[] CifFobsValidos = new[] { "0", "1", "2", "3", "4", "9" };

	/// <summary>
	/// These are the codes held in Crud; the buyer-order conversion always sets "INCL".
	/// </summary>
	public static string[] OperacoesValidas = new[] { "INCL", "EXCL", "ALTE" };

	public static object Fatos = new[]
	{
		new
		{
			Nome  = "Saída",
			Valor = "SAI",
		},
		new
		{
			Nome  = "Entrada",
			Valor = "ENT",
		},
		new
		{
			Nome  = "Saída Interna",
			Valor = "SIN",
		},
		new
		{
			Nome  = "Saída Transferência",
			Valor = "STF",
		},
	};

	/// <summary>
	/// Mirrors the Valor codes of Fatos above.
	/// </summary>
	public static string[] FatosValidos = new[] { "SAI", "ENT", "SIN", "STF" };

	public static object Tipos = new[]
	{
		new
		{
			Nome  = "Normal ",
			Valor = "N",
		},
		new
		{
			Nome  = "Orçamento",
			Valor = "C",
		},
		new
		{
			Nome  = "BackOrder ",
			Valor = "B",
		},
	};

	/// <summary>
	/// Mirrors the Valor codes of Tipos above.
	/// </summary>
	public static string[] TiposValidos = new[] { "N", "C", "B" };

	public static object Liberacoes = new[]
	{
		new
		{
			Valor = "S",
			Nome  = "Liberado",
		},
		new
		{
			Valor = "P",
			Nome  = "Pendente",
		},
		new
		{
			Valor = "N",
			Nome  = "Não Liberado",
		},
	};

	/// <summary>
	/// Mirrors the Valor codes of Liberacoes above.
	/// </summary>
	public static string[] LiberacoesValidas = new[] { "S", "P", "N" };

	/// <summary>
	/// "+" stands for more than one reason at once, alongside the single-reason codes.
	/// </summary>
	public static Tupla[] MotivosLiberacao = new Tupla[]
	{
		new ("L", "Liberado"),
		new ("P", "Preço"),
		new ("C", "Crédito"),
		new ("M", "Mínimo"),
		new ("D", "Disponibilidade"),
		new ("+", "Vários"),
	};

	public static object Statuss = new[]
	{
		new
		{
			Valor = "A",
			Nome  = "Aberto",
		},
		new
		{
			Valor = "F",
			Nome  = "Fechado",
		},
	};

	/// <summary>
	/// The default Status "A" is the first entry.
	/// </summary>
	public static string[] StatussValidos = new[] { "A", "F" };

	public static Tupla[] Motivos = new Tupla[]
	{
		new ("AA", "Aberto"),
		new ("FA", "Fechado Atendido"),
		new ("CC", "Cancelado Cliente"),
		new ("FA", "Cancelado Prazo"),
		new ("FA", "Cancelado Crédito"),
		new ("FA", "Cancelado Estoque"),
	};

	/// <summary>
	/// The default Destinacao "R" is the first entry.
	/// </summary>
	public static string[] DestinacoesValidas = new[] { "R", "C", "I", "A" };

	/// <summary>
	/// The default FlagEnviadoPDV "N" is the "Não Enviado" entry.
	/// </summary>
	public static Tupla[] FlagEnviadoPDVs = new Tupla[]
	{
		new ("S", "Enviado"),
		new ("N", "Não Enviado"),
	};

	#region Cabecalho Hierarquia

	/// <summary>
	/// The child lists in this region start empty.
	/// </summary>
	public List<Financeiro.Conta> Parcelas { get; set; } = new();

	public List<MVDeducao> Deducoes { get; set; } = new();

	public List<MVDespesa> Despesas { get; set; } = new();

	public List<MVPeca> Pecas { get; set; } = new();

	public List<MVLote> Lotes { get; set; } = new();

	public decimal Valor { get; set; } = 0M; // Valor Realmente a ser pago pelo cliente

	public decimal VrMercadoria { get; set; } = 0M; // Valor soma dos produtos

	public decimal VrServico { get; set; } = 0M;

	public decimal Desconto { get; set; } = 0M; // Desconto sendo utilizado atualmente no OrderEntry. Em alguns casos é somado com algum desconto esporádico para formar um desconto total. Ex: DescontoGeralValor mais algum cupom de desconto. Por isso o FXC tem um chk "somar com o desconto geral".

	public decimal DescontoGeralPerc { get; set; } = 0M; // este desconto é o utilizado no OrderEntry Atualmente.

	public decimal DescontoGeralValor { get; set; } = 0M; // este desconto é o utilizado no OrderEntry Atualmente.

	public decimal VrDeducoes { get; set; } = 0M; // soma das deduções do pedido

	public decimal VrDespesaDentro { get; set; } = 0M; // soma das despesas dentro do valor

	public decimal VrDespesaFora { get; set; } = 0M; // soma das despesas fora do valor

	public decimal Comissao { get; set; } = 0M;

	public decimal ComissaoBase { get; set; } = 0M;

	public decimal ComissaoPerc { get; set; } = 0M;

	public decimal Razao { get; set; } = 0M;

	public string TextoFiscal { get; set; } = "";

	public string Observacao { get; set; } = "";

	public string HorarioEntrega { get; set; } = "";

	public string Variante { get; set; } = "";

	public string Tic { get; set; } = "";

	public string Situacao { get; set; } = "";

	public CliforEndereco Secundario { get; set; } = new CliforEndereco();

	public Endereco EnderecoEntrega { get; set; } = new Endereco();

	public string CodMunicipioPrestServ { get; set; } = "";

	public string SubstitutoTributario { get; set; } = "N";

	public string FlagIntegracao { get; set; } = ""; // tag integracao pedidos. Flag que define que o pedido foi criado pela integração e não deve ser tratado pelo OrderEntry

	public decimal DespesaComercial { get; set; } = 0M;

	public decimal ImpostoPresumido { get; set; } = 0M;

	public string Presencial { get; set; } = "1";

	public decimal Qualidade { get; set; } = 0M;

	public Transportadora Transportadora { get; set; } = new Transportadora();

	public decimal VrFrete { get; set; } = 0M;

	public decimal PesoLiquido { get; set; } = 0M;

	public decimal PesoBruto { get; set; } = 0M;

	public decimal Volume { get; set; } = 0M;

	public int SeqFase { get; set; } = 1;

	public string CodFase { get; set; } = "";

	public int IdOS { get; set; } = 0;

	public string TipoProducao { get; set; } = "N"; // null: N = Normal, S = Subcontratação industrial, N = Normal

	public decimal IPI { get; set; } = 0M;

	public decimal ICMS { get; set; } = 0M;

	public decimal ICMR { get; set; } = 0M;

	public decimal ISS { get; set; } = 0M;

	public decimal PIS { get; set; } = 0M;

	public decimal COFINS { get; set; } = 0M;

	public decimal II { get; set; } = 0M;

	public decimal Simples { get; set; } = 0M;

	public int DiasRepasse { get; set; } = 0;

	public DateTime DataBase { get; set; } = DateTime.Now;

	public decimal Adiantamentos { get; set; } = 0M;

	public string NaturezaFinanceira { get; set; } = "";

	public decimal VrDespesaFinanceira { get; set; } = 0M;

	public decimal PercDespesaFinanceira { get; set; } = 0M;

	public decimal CustoBoleto { get; set; } = 0M;

	public string CPGEscolhida { get; set; } = "";

	public string CodRegraCredito { get; set; } = "";

	public string CodFilialOriginal { get; set; } = "";

	public string CodOperacaoOriginal { get; set; } = "";

	public string CodAgenteOriginal { get; set; } = "";

	public List<PedidoItem> Itens { get; set; } = new();

	public List<PedidoApontamento> Apontamentos { get; set; } = new();

	public List<PedidoImagem> Imagens { get; set; } = new();
	/// <summary>
	/// These three are object fields with no initializer, so they stay null until a caller assigns
	/// them.
	/// </summary>
	public object Presenciais;
	public object Operacoes;
	public object Destinacoes;

	#endregion Cabecalho Hierarquia

	#region Auxiliar

	/// <summary>
	/// Reads Agente.Nome, so it throws if Agente has been set to null. Valor is formatted with the
	/// current culture and no format specifier, so the decimal places follow the value's own scale.
	/// </summary>
	public string Exibicao
	{
		get
		{
			return $"{this.Id} - {this.Agente.Nome} - R$ {this.Valor}";
		}
	}

	/// <summary>
	/// Uses the external number and the agent's short name instead of Id and full name; the same
	/// null caveat applies to Agente.
	/// </summary>
	public string ExibicaoExterna
	{
		get
		{
			return $"{this.NumeroExterno} - {this.Agente.NomeReduzido} - R$ {this.Valor}";
		}
	}

	#endregion Auxiliar

	#region Converter

	/// <summary>
	/// Builds an order from an API payload. Where the payload carries only a code for payment,
	/// seller, status or carrier, the code also becomes the name. Amounts are stored gross, with
	/// discounts added back, and the total discount is kept in DescontoGeralValor.
	/// </summary>
	public static explicit operator Pedido(PedidoAPI converter)
	{
		var pedido = new Pedido();

		// The payload's internal number becomes Id, NumeroInterno is cleared, and the payload's
		// own Id becomes the external number.
		pedido.Id             = Util.ConverteParaInteiro(converter.NumeroInterno);
		pedido.NumeroInterno  = "";
		pedido.NumeroExterno  = converter.Id.ToString()?.Trim() ?? "";
		// A missing indicator gives an empty string, not the default "1".
		pedido.Presencial     = converter.IndicadorPresencial?.Trim() ?? "";
		// When no full issuer or recipient object is sent, a placeholder carrying only the
		// CNPJ/CPF is used.
		pedido.Filial         = converter.Emissor != null ? (Filial)converter.Emissor : new Filial() {CNPJ = converter.EmissorCNPJCPF};
		pedido.Agente         = converter.Destinatario != null ? (Agente)converter.Destinatario : new Agente() {CNPJ = converter.DestinatarioCNPJCPF};
		pedido.CPG.Codigo     = converter.PagamentoCodigo;
		// The name falls back to the code when the nested object is missing or its name is blank;
		// the next three pairs follow the same rule.
		pedido.CPG.Nome       = converter.Pagamento != null && !Util.StringVaziaNulaEmBranco(converter.Pagamento.Nome) ? converter.Pagamento.Nome : converter.PagamentoCodigo;
		pedido.Vendedor.Codigo = converter.VendedorCodigo;
		pedido.Vendedor.Nome   = converter.Vendedor != null && !Util.StringVaziaNulaEmBranco(converter.Vendedor.Nome) ? converter.Vendedor.Nome : converter.VendedorCodigo;
		pedido.Status         = converter.StatusCodigo;
		pedido.StatusNome     = converter.Status != null && !Util.StringVaziaNulaEmBranco(converter.Status.Nome) ? converter.Status.Nome : converter.StatusCodigo;
		pedido.Transportadora.Codigo = converter.TransportadoraCodigo;
		pedido.Transportadora.Nome   = converter.Transportadora != null && !Util.StringVaziaNulaEmBranco(converter.Transportadora.Nome) ? converter.Transportadora.Nome : converter.TransportadoraCodigo;
		pedido.CifFob           = converter.CIFFOBCodigo;
		pedido.EnderecoEntrega  = EnderecoAPI.Converte(converter.EnderecoEntrega);
		// Variante is taken as the part after the first '-' in the delivery address code, except
		// for pickup addresses. A code with no '-' yields an empty Variante.
		pedido.Variante         = converter.EnderecoEntrega != null && converter.EnderecoEntrega.Codigo != null && Enums.EnumTipoEnderecoAPI.RETIRADA != converter.EnderecoEntrega.Tipo ? converter.EnderecoEntrega.Codigo.Split('-').ElementAtOrDefault(1) ?? "" : "";
		pedido.Origem = converter.Origem?.Trim() ?? "";
		pedido.DataPedido       = converter.Data;
		pedido.DataDigitacao    = converter.Data;
		pedido.DataPrevEntrega  = converter.DataPrevEntrega;
		pedido.HorarioEntrega   = converter.HorarioEntrega?.Trim() ?? "";
		// Discounts are added back to get the gross total. For example, Valor 90 with
		// DescontosProdutos 5 and DescontoValorTotal 5 gives 100, and the 10 goes to
		// DescontoGeralValor.
		pedido.Valor                   = converter.Valor + converter.DescontosProdutos + converter.DescontoValorTotal;
		// Only product discounts are added back here. For example, ValorMercadoria 80 with
		// DescontosProdutos 5 gives 85.
		pedido.VrMercadoria            = converter.ValorMercadoria + converter.DescontosProdutos;
		pedido.VrServico               = converter.ValorServico;
		// The percentage and current-discount fields are zeroed, so the whole discount is carried
		// as a value in DescontoGeralValor.
		pedido.Desconto                = 0M;
		pedido.DescontoGeralPerc       = 0M;
		pedido.DescontoGeralValor      = converter.DescontosProdutos + converter.DescontoValorTotal;
		// The ". " separator is always present. Order notes "X" with delivery notes "Y" give "X. "
		// followed by a new line and "[ENTREGA]: Y". Both empty give ". ".
		pedido.Observacao              = (!string.IsNullOrEmpty(converter.PedidoObservacoes?.Trim()) ? converter.PedidoObservacoes?.Trim() ?? "" : "") + ". " + (string.IsNullOrEmpty(converter.EntregaObservacoes?.Trim()) ? "" : Environment.NewLine + "[ENTREGA]: " + converter.EntregaObservacoes?.Trim());
		pedido.VrFrete                 = converter.ValorFrete;
		pedido.PesoLiquido             = converter.PesoLiquido;
		pedido.PesoBruto               = converter.PesoBruto;
		pedido.Volume                  = converter.Volume;
		pedido.DataBase                = converter.Data;
		// Each item goes through the PedidoItem explicit conversion; a null Itens collection makes
		// Select throw ArgumentNullException.
		pedido.Itens                   = converter.Itens.Select(x => (PedidoItem)x).ToList();

		return pedido;
	}

	/// <summary>
	/// Fills only the header fields taken from the parameters. Everything else keeps its default:
	/// Status "A", empty item lists and zero totals. CodCCusto receives the product-type code.
	/// </summary>
	public static explicit operator Pedido(ParametrosRegrasPreco parametros)
	{
		var pedido = new Pedido();

		pedido.TipoPedido = parametros.TipoPedido;
		pedido.Destinacao = parametros.Destinacao;
		pedido.DataPedido = parametros.DataPedido;
		pedido.CodCCusto = parametros.TipoProdutoCodigo;
		pedido.Fato = parametros.Fato;
		pedido.Agente = new Agente(parametros);
		// These write into the default-constructed Operacao, Filial and Natureza instances rather
		// than replacing them.
		pedido.Operacao.Id = parametros.OperacaoCodigo;
		pedido.Filial.Codigo = parametros.FilialCodigo;
		pedido.Filial.Estado = parametros.FilialEstado;
		pedido.Natureza.Id = parametros.NaturezaCodigo;

		return pedido;
	}

	/// <summary>
	/// Builds a new order (Crud "INCL", Id 0) from an external buyer order. Only the CNPJs identify
	/// the branch and the customer, and payment, seller, carrier and delivery address are left
	/// null.
	/// </summary>
	public static explicit operator Pedido(ServicoTortaVioNeogrid.PadraoNeogrid.PedidoNeogrid converter)
	{
		var pedido = new Pedido();

		pedido.Crud = "INCL";
		pedido.Id = 0;
		pedido.NumeroInterno = "";
		pedido.NumeroExterno = converter.Cabecalho.NumeroPedidoComprador;
		pedido.Filial = new Filial() { CNPJ = converter.Cabecalho.CNPJFilial };
		pedido.Agente = new Agente() { CNPJ = converter.Cabecalho.CNPJCliente };
		pedido.CPG = null;
		pedido.Vendedor = null;
		pedido.Status = pedido.Status;
		pedido.StatusNome = pedido.StatusNome;
		pedido.Transportadora = null;
		// Exact, case-sensitive match: "CIF" gives "0", "FOB" gives "1", and anything else,
		// including null, gives "9".
		pedido.CifFob = "CIF" == converter.Cabecalho.CondicaoEntrega ? "0" : "FOB" == converter.Cabecalho.CondicaoEntrega ? "1" : "9";
		pedido.Presencial = "2";
		pedido.EnderecoEntrega = null;
		pedido.Origem = "TortaVioNeogrid";
		pedido.Tic = "NEO";
		// Falls back to DateTime.Now when the issue date is missing or lies in the future.
		pedido.DataPedido = ((converter.Cabecalho.DataEmissao == DateTime.MinValue) || (DateTime.Now < converter.Cabecalho.DataEmissao)) ? DateTime.Now : converter.Cabecalho.DataEmissao;
		// Same rule as DataPedido, but DateTime.Now is read again, so the two fields can differ by
		// a few ticks.
		pedido.DataDigitacao = ((converter.Cabecalho.DataEmissao == DateTime.MinValue) || (DateTime.Now < converter.Cabecalho.DataEmissao)) ? DateTime.Now : converter.Cabecalho.DataEmissao;
		// If either the start or the end delivery date is missing or already past, the current
		// time is used; otherwise the later of the two is used. For example, a start on the 10th
		// and an end on the 12th, both in the future, give the 12th.
		pedido.DataPrevEntrega = (converter.Cabecalho.DataEntregaInicio == DateTime.MinValue || DateTime.Now > converter.Cabecalho.DataEntregaInicio) || (converter.Cabecalho.DataEntregaFim == DateTime.MinValue || DateTime.Now > converter.Cabecalho.DataEntregaFim) ? DateTime.Now : (converter.Cabecalho.DataEntregaInicio > converter.Cabecalho.DataEntregaFim ? converter.Cabecalho.DataEntregaInicio : converter.Cabecalho.DataEntregaFim);
		pedido.HorarioEntrega = "";
		// Both totals come from the item sum, with no discounts, so Valor equals VrMercadoria.
		pedido.Valor = converter.Sumario.ValorTotalItens;
		pedido.VrMercadoria = converter.Sumario.ValorTotalItens;
		pedido.VrServico = 0M;
		pedido.Desconto = 0M;
		pedido.DescontoGeralPerc = 0M;
		pedido.DescontoGeralValor = 0M;
		pedido.Observacao = converter.Cabecalho.ObservacaoPedido ?? "";
		pedido.VrFrete = converter.DescontosEncargos.ValorEncargosFrete;
		pedido.PesoLiquido = 0M;
		pedido.PesoBruto = 0M;
		pedido.Volume = 0M;
		// Follows whichever DataPedido was chosen above, including the fallback to now.
		pedido.DataBase = pedido.DataPedido;
		pedido.Itens = converter.Itens.Select(x => (PedidoItem)x).ToList();

		return pedido;
	}

	#endregion Converter
}
