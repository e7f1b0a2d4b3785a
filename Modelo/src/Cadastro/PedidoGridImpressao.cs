/*
 * A flat printing-grid row for an order. Most fields are preformatted strings, and the amounts are
 * decimals kept in debugger-hidden backing fields.
 */
using System.Diagnostics;

namespace Modelo.Cadastro;

public class PedidoGridImpressao
{
	/// <summary>
	/// The number is held as text, defaulting to "0".
	/// </summary>
	public string Numero { get; set; } = "0";

	public string Fato { get; set; } = "";

	public string Operacao { get; set; } = "";

	public string Filial { get; set; } = "";

	public string DestinatarioCodigo { get; set; } = "";

	public string DestinatarioNome { get; set; } = "";

	public string Tipo { get; set; } = "";

	public string TIC { get; set; } = "";

	/// <summary>
	/// Defaults to the same blank-date value that Pedido uses for LiberacaoData.
	/// </summary>
	public DateTime DataEmissao { get; set; } = Modelo._Util.Util.PadraoDataEmBrancoInf();

	public string CPG { get; set; } = "";

	public string VendedorCodigo { get; set; } = "";

	public string VendedorNome { get; set; } = "";

	public string CentroCusto { get; set; } = "";

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private decimal valor;
	public decimal Valor { get => valor; set => valor = value; }

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private decimal desconto;
	public decimal Desconto { get => desconto; set => desconto = value; }

	public string Status { get; set; } = "";

	public string Origem { get; set; } = "";
}
