/*
 * Plain data record for one product line in an order summary. It holds the product's code, name,
 * unit, type and category, its branch and cost-centre codes, and six decimal quantities: ASair,
 * AChegar, Solicitada, Disponivel, AComprar and Saldo. Nothing here computes or checks these
 * values. Strings start empty and quantities start at zero.
 */
using System.Diagnostics;

namespace Modelo.Cadastro;

public class PedidoItemResumo
{
    public string CodProduto { get; set; } = "";

    public string NomeProduto { get; set; } = "";

    public string Unidade { get; set; } = "";

    /// <summary>
    /// The attribute hides the private field from debugger windows, so only the public property
    /// appears when inspecting an instance; the same pattern repeats for every decimal below.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal asair = 0;
    public decimal ASair
    {
        get { return asair; }
        set { asair = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal achegar = 0;
    public decimal AChegar
    {
        get { return achegar; }
        set { achegar = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal solicitada = 0;
    public decimal Solicitada
    {
        get { return solicitada; }
        set { solicitada = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal disponivel = 0;
    public decimal Disponivel
    {
        get { return disponivel; }
        set { disponivel = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal acomprar = 0;
    public decimal AComprar
    {
        get { return acomprar; }
        set { acomprar = value; }
    }

    public string TipoProduto { get; set; } = "";

    public string NomeCategoria { get; set; } = "";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal saldo = 0;
    public decimal Saldo
    {
        get { return saldo; }
        set { saldo = value; }
    }

    public string CodFilial { get; set; } = "";

    public string CodCCusto { get; set; } = "";
}
