/*
 * One line of an analytic ledger printout, pairing an account with its counterpart for a single
 * entry; every value is stored as set and nothing is computed here.
 */
using System;

namespace Modelo.Contabil
{
	public class ContAnaliticoImpressao
	{
		/// <summary>
		/// Initializers run for each new instance, so each row starts dated to the day it was
		/// built, with the time of day cut off.
		/// </summary>
		public DateTime DataLancamento { get; set; } = DateTime.Now.Date;
		public int NumeroLancamento { get; set; } = 0;
		public string ContaCodigo { get; set; } = "";
		public string ContaNome { get; set; } = "";
		public string ContraPartidaCodigo { get; set; } = "";
		public string ContraPartidaNome { get; set; } = "";
		public string Historico { get; set; } = "";
		private decimal _Debito = decimal.Zero;
		public decimal Debito { get => _Debito; set => _Debito = value; }

		private decimal _Credito = decimal.Zero;
		public decimal Credito { get => _Credito; set => _Credito = value; }

		private decimal _SaldoAnterior = decimal.Zero;
		public decimal SaldoAnterior { get => _SaldoAnterior; set => _SaldoAnterior = value; }

		private decimal _SaldoFinal = decimal.Zero;
		public decimal SaldoFinal { get => _SaldoFinal; set => _SaldoFinal = value; }

		private decimal _SaldoLinha = decimal.Zero;
		public decimal SaldoLinha { get => _SaldoLinha; set => _SaldoLinha = value; }

		/// <summary>
		/// Starts as "D", the code that ContConta.Essencias pairs with Devedora.
		/// </summary>
		public string DC { get; set; } = "D";
	}
}
