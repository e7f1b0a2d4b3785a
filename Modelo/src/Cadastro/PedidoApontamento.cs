/*
 * Records one event in an order's history: its type, status, event kind and position, each stored
 * as a code alongside a display name. The static tables list the accepted code/name pairs. The
 * defaults describe an open, normal, billing event confirmed by the user who was current when the
 * entry was created.
 */
using System.Diagnostics;

namespace Modelo.Cadastro;

public class PedidoApontamento
{
	public int NumeroPedido { get; set; } = 0;

	public int Numero { get; set; } = 0;

	public DateTime Data { get; set; } = DateTime.Now;

	/// <summary>
	/// Comum.CodUsuario is read when each entry is constructed.
	/// </summary>
	public string CodResponsavel { get; set; } = Comum.CodUsuario;

	/// <summary>
	/// Each code default has a matching name default; the name is not derived from the code, so
	/// changing one requires changing the other.
	/// </summary>
	public string Tipo { get; set; } = "N";

	public string TipoNome { get; set; } = "Normal";

	public string Status { get; set; } = "A";

	public string StatusNome { get; set; } = "Aberto";

	public string Evento { get; set; } = "FT";

	public string EventoNome { get; set; } = "Faturamento";

	/// <summary>
	/// The code comes from Generico, but the name is fixed and is not looked up from that code.
	/// </summary>
	public string Posicao { get; set; } = Generico.PosicaoPedido;

	public string PosicaoNome { get; set; } = "Não Definida";

	/// <summary>
	/// Hidden from the debugger so that only the Gasto property appears.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private decimal gasto = 0M;
	public decimal Gasto { get => gasto; set => gasto = value; }

	public string Observacao { get; set; } = "";

	public string Confirmacao { get; set; } = "S"; // "S" ou "N"

	public static Tupla[] Tipos = new Tupla[]
	{
		new ("N", "Normal"),
		new ("C", "Orçamento"),
		new ("B", "BackOrder"),
	};

	public static Tupla[] Statuss = new Tupla[]
	{
		new ("A", "Aberto"),
		new ("F", "Fechado"),
		new ("C", "Cancelado"),
	};

	public static Tupla[] Eventos = new Tupla[]
	{
		new ("AB", "Abertura"),
		new ("ED", "Edição"),
		new ("AP", "Aprovação"),
		new ("EX", "Execução"),
		new ("FT", "Faturamento"),
		new ("FC", "Fechamento"),
		new ("CC", "Cancelamento"),
		new ("PR", "Promoção"),
	};
}
