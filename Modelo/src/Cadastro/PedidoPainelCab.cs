/*
 * Header-only view of an order, carrying the same data as the CAPA block of PedidoPainel under
 * shorter names (Id, Atender, Data, Valor and so on). It adds a cost-centre name and a
 * header-level delivery fee. Its defaults match PedidoPainel's, so a freshly built header and row
 * agree until fields are assigned.
 */
using System;
using System.Diagnostics;

namespace Modelo.Cadastro;

public class PedidoPainelCab
{
    public int Id { get; set; } = 0;

    public string Atender { get; set; } = "A";

    public string Liberacao { get; set; } = "P";

    public string LiberacaoNome { get; set; } = "Pendente";

    public string Posicao { get; set; } = "";

    /// <summary>
    /// Both dates default to the local date at construction with the time set to midnight, so Data
    /// and DataEntrega start equal.
    /// </summary>
    public DateTime Data { get; set; } = DateTime.Now.Date;

    public DateTime DataEntrega { get; set; } = DateTime.Now.Date;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal valor = 0;
    public decimal Valor
    {
        get { return valor; }
        set { valor = value; }
    }

    public string Fato { get; set; } = "SAI";

    /// <summary>
    /// Captures the value of Generico.Operacao when the instance is created; later changes to that
    /// value are not reflected here.
    /// </summary>
    public string OperacaoCompleta { get; set; } = Generico.Operacao;

    public string FilialCompleta { get; set; } = "";

    public string Tipo { get; set; } = "N";

    public string TipoNome { get; set; } = "Normal";

    public string NomeCCusto { get; set; } = "";

    public string VendedorCompleto { get; set; } = "";

    public string CliforCompleto { get; set; } = "";

    public string Tic { get; set; } = "";

    public string Origem { get; set; } = "";

    /// <summary>
    /// Default "S" is the same as PedidoPainel.PedidoMotivoNaoLiberacao, the field this mirrors.
    /// </summary>
    public string Motivo { get; set; } = "S";

    public string Observacao { get; set; } = "";

    public string IdRota { get; set; } = "";

    public string IdCarga { get; set; } = "";

    public string IdCPG { get; set; } = "";

    public string NomeCPG { get; set; } = "";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal taxaEntrega = 0;
    /// <summary>
    /// Header-level fee, while PedidoPainel keeps ItemTaxaEntrega per item; nothing here sums item
    /// fees into this value.
    /// </summary>
    public decimal TaxaEntrega
    {
        get { return taxaEntrega; }
        set { taxaEntrega = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal qualidade = 0;
    public decimal Qualidade
    {
        get { return qualidade; }
        set { qualidade = value; }
    }
}
