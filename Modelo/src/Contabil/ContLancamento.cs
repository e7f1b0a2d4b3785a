/*
 * A single accounting entry that moves Valor from a debit account to a credit account, with its
 * origin, closing type and history. Static tables pair labels with codes for closing types and
 * origins. Parallel string arrays list the accepted codes.
 */
using System;
using Modelo.Cadastro;

namespace Modelo.Contabil
{
	public class ContLancamento
	{
		/// <summary>
		/// Typed as Object, so callers must cast it back to Tupla&lt;string, string&gt;[]; here
		/// each pair is label first, then code, the reverse of the order in ContConta's tables.
		/// </summary>
		public static Object Tipos = new[]
			{
			new Tupla<string, string>("Normal ", "N" ),
			new Tupla<string, string>("Anual ", "A" ),
			new Tupla<string, string>("Mensal ", "M" )
		};
		/// <summary>
		/// Holds the same codes as the second items of Tipos, in the same order; edit the two
		/// together to keep them matched.
		/// </summary>
		public static String[] TiposValidos = new String[]
			{"N",
			"A",
			"M" } ;

		public static Object Origens = new[] {
			new Tupla<string, string>("Manual ", "MANUAL" ),
			new Tupla<string, string>("Notas", "NOTA"),
			new Tupla<string, string>("Lançamento de Caixa", "CAIXA"),
			new Tupla<string, string>("Adiantamentos", "ADIANT"),
			new Tupla<string, string>("Depreciações", "DEPREC")
		};

		/// <summary>
		/// Lists the codes of Origens in the same order.
		/// </summary>
		public static String[] OrigensValidas = new String[]
			{
			"MANUAL",
			"NOTA",
			"CAIXA",
			"ADIANT",
			"DEPREC"};

		public int Numero { get; set; } = 0;
		public string CodPlano { get; set; } = Generico.Plano;
		public DateTime Data { get; set; } = DateTime.Now.Date;
		public string NomeContaDebito { get; set; } = "";
		public string CodContaDebito { get; set; } = "";
		public string NomeContaCredito { get; set; } = "";
		public string CodContaCredito { get; set; } = "";
		private decimal _Valor = decimal.Zero;
		public decimal Valor { get => _Valor; set => _Valor = value; }
		public string CodTexto { get; set; } = Generico.Texto;
		public string Historico { get; set; } = "";
		/// <summary>
		/// Starts as "N", one of TiposValidos; the setter accepts any string and checks nothing.
		/// </summary>
		public string TipoFechamento { get; set; } = "N";
		public string TipoValor { get; set; } = "Nota";
		public string CodRegra { get; set; } = "";
		public string Tic { get; set; } = "";
		/// <summary>
		/// Starts as "MANUAL", the first of OrigensValidas.
		/// </summary>
		public string CodOrigem { get; set; } = "MANUAL";
		public int SeqOrigem { get; set; } = 0;
		public string CodUsuario { get; set; } = "";
		public string Edicao { get; set; } = "";
	}
}
