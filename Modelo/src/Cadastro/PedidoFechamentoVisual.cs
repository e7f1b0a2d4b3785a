/*
 * A display row for an order in a closing list, with Marcado starting as "N".
 */
using System.Diagnostics;

namespace Modelo.Cadastro;

public class PedidoFechamentoVisual
{
	public string Marcado { get; set; } = "N";

	public int Id { get; set; } = 0;

	public string NomeFilial { get; set; } = "";

	public string NomeAgente { get; set; } = "";

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private decimal valor;
	public decimal Valor { get => valor; set => valor = value; }

	public string NomeOperacao { get; set; } = "";

	public string Tipo { get; set; } = "";

	/// <summary>
	/// Defaults to today's date at midnight.
	/// </summary>
	public DateTime Data { get; set; } = DateTime.Now.Date;

	public string NomeVendedor { get; set; } = "";
}
