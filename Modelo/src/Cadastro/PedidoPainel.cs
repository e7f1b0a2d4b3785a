/*
 * Flat row that joins order-header fields (the CAPA block) with the fields of a single item (the
 * ITEM block). An order with several items appears as several instances, each repeating the
 * header. Code and display name are stored as separate pairs, such as PedidoTipo/PedidoTipoNome
 * and PedidoLiberacao/PedidoLiberacaoNome, and nothing keeps each pair in step. Defaults are read
 * when each instance is constructed.
 */
using Modelo.Financeiro;
using System;
using System.Diagnostics;

namespace Modelo.Cadastro;

public class PedidoPainel
{
    /********** CAPA ***********/
    public int PedidoId { get; set; } = 0;

    /// <summary>
    /// Plain string flag defaulting to "N"; no code in this class limits it to particular values.
    /// </summary>
    public string Marcado { get; set; } = "N";

    /// <summary>
    /// DateTime.Now.Date is evaluated per instance with the local clock and time stripped, so an
    /// object built at 15:40 gets midnight of that day; emission and delivery both default to the
    /// same date.
    /// </summary>
    public DateTime PedidoDataEmissao { get; set; } = DateTime.Now.Date;

    public DateTime PedidoDataEntrega { get; set; } = DateTime.Now.Date;

    public string PedidoAtender { get; set; } = "A";

    /// <summary>
    /// Setting PedidoTipo does not change PedidoTipoNome; callers must set both, and only the
    /// defaults ("N" with "Normal") are guaranteed to match.
    /// </summary>
    public string PedidoTipo { get; set; } = "N";

    public string PedidoTipoNome { get; set; } = "Normal";

    /// <summary>
    /// Same pairing rule as the type: "P" matches "Pendente" only by default, and later changes to
    /// one leave the other untouched.
    /// </summary>
    public string PedidoLiberacao { get; set; } = "P";

    public string PedidoLiberacaoNome { get; set; } = "Pendente";

    public string PedidoMotivoNaoLiberacao { get; set; } = "S";

    public string PedidoObservacao { get; set; } = "";

    public string PedidoCodPosicao { get; set; } = "";

    public string PedidoPosicaoNome { get; set; } = "";

    public string PedidoTic { get; set; } = "";

    public string PedidoOrigem { get; set; } = "";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal pedidoValor = 0;
    public decimal PedidoValor
    {
        get { return pedidoValor; }
        set { pedidoValor = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal qualidade = 0;
    public decimal Qualidade
    {
        get { return qualidade; }
        set { qualidade = value; }
    }

    public string Fato { get; set; } = "SAI";

    /// <summary>
    /// The initializer copies whatever Generico.Operacao holds at construction time, so reassigning
    /// that value later does not alter instances already created.
    /// </summary>
    public string OperacaoCompleta { get; set; } = Generico.Operacao;

    public string FilialCompleta { get; set; } = "";

    public string CodFilial { get; set; } = "";

    public string CodCCusto { get; set; } = "";

    public string CliforCompleto { get; set; } = "";

    public string VendedorCompleto { get; set; } = "";

    public string CodVendedor { get; set; } = "";

    public string IdRota { get; set; } = "";

    public string IdCarga { get; set; } = "";

    public string CifFob { get; set; } = "9";

    public string IdCPG { get; set; } = "";

    public string NomeCPG { get; set; } = "";

    /********** ITEM ***********/
    public int ItemId { get; set; } = 0;

    /// <summary>
    /// Item-level counterpart of PedidoAtender with the same default; the two are independent, so
    /// an item can differ from its header.
    /// </summary>
    public string ItemAtender { get; set; } = "A";

    public string ItemCodProduto { get; set; } = "";

    public string ItemTipoProduto { get; set; } = "";

    public string ItemCodCategoria { get; set; } = "";

    public int ItemItem { get; set; } = 0;

    public string ItemNome { get; set; } = "";

    /// <summary>
    /// Defaults to "UNID", unlike PedidoItemResumo.Unidade, which starts empty; copying between the
    /// two types keeps whichever value is assigned.
    /// </summary>
    public string ItemUnidade { get; set; } = "UNID";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemQuantidade = 0;
    public decimal ItemQuantidade
    {
        get { return itemQuantidade; }
        set { itemQuantidade = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemValor = 0;
    public decimal ItemValor
    {
        get { return itemValor; }
        set { itemValor = value; }
    }

    public string ItemTipo { get; set; } = "N";

    /// <summary>
    /// Like the header type pair, ItemTipo and ItemTipoNome are set separately, and only their
    /// defaults agree.
    /// </summary>
    public string ItemTipoNome { get; set; } = "Normal";

    /// <summary>
    /// Gets its own default of today's date and is not taken from PedidoDataEntrega; an item's
    /// delivery date can differ from the header's.
    /// </summary>
    public DateTime ItemDataEntrega { get; set; } = DateTime.Now.Date;

    public string ItemObservacao { get; set; } = "";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemSaldo = 0;
    /// <summary>
    /// ItemSaldo and ItemSaldoGeral are stored side by side, and neither is derived from the other
    /// here; whoever fills the row supplies both.
    /// </summary>
    public decimal ItemSaldo
    {
        get { return itemSaldo; }
        set { itemSaldo = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemSaldoGeral = 0;
    public decimal ItemSaldoGeral
    {
        get { return itemSaldoGeral; }
        set { itemSaldoGeral = value; }
    }

    public string FormaEntrega { get; set; } = "";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemPesoBruto = 0;
    public decimal ItemPesoBruto
    {
        get { return itemPesoBruto; }
        set { itemPesoBruto = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemTaxaEntrega = 0;
    /// <summary>
    /// Delivery fee is kept per item row; nothing in this class totals it across items or relates
    /// it to PedidoValor.
    /// </summary>
    public decimal ItemTaxaEntrega
    {
        get { return itemTaxaEntrega; }
        set { itemTaxaEntrega = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemAChegar = 0;
    /// <summary>
    /// ItemAChegar, ItemSolicitada, ItemAComprar and ItemDisponivel mirror the AChegar, Solicitada,
    /// AComprar and Disponivel quantities of PedidoItemResumo, but no code here converts between
    /// the two types.
    /// </summary>
    public decimal ItemAChegar
    {
        get { return itemAChegar; }
        set { itemAChegar = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemSolicitada = 0;
    public decimal ItemSolicitada
    {
        get { return itemSolicitada; }
        set { itemSolicitada = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemAComprar = 0;
    public decimal ItemAComprar
    {
        get { return itemAComprar; }
        set { itemAComprar = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemDisponivel = 0;
    public decimal ItemDisponivel
    {
        get { return itemDisponivel; }
        set { itemDisponivel = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemDisponivelGeral = 0;
    /// <summary>
    /// As with the balances, the Geral figure sits beside ItemDisponivel and is never computed from
    /// it in this class.
    /// </summary>
    public decimal ItemDisponivelGeral
    {
        get { return itemDisponivelGeral; }
        set { itemDisponivelGeral = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal itemComprometida = 0;
    public decimal ItemComprometida
    {
        get { return itemComprometida; }
        set { itemComprometida = value; }
    }
}
