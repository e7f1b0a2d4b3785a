/*
 * Balance figures of one account for one year and month: previous balance, debit, credit, current
 * balance and monthly balance, all starting at zero.
 */
namespace Modelo.Contabil
{
	public class ContContaSaldo
	{
		public string IdConta { get; set; } = "";
		/// <summary>
		/// With the defaults of year 2000 and month 1, a period that is never set reads as January
		/// 2000.
		/// </summary>
		public int Ano { get; set; } = 2000;
		public int Mes { get; set; } = 1;

		private decimal _SaldoAnterior = decimal.Zero;
		public decimal SaldoAnterior { get => _SaldoAnterior; set => _SaldoAnterior = value; }


		private decimal _Debito = decimal.Zero;
		public decimal Debito { get => _Debito; set => _Debito = value; }

		private decimal _Credito = decimal.Zero;
		public decimal Credito { get => _Credito; set => _Credito = value; }

		private decimal _SaldoAtual = decimal.Zero;
		public decimal SaldoAtual { get => _SaldoAtual; set => _SaldoAtual = value; }

		private decimal _SaldoMensal = decimal.Zero;
		public decimal SaldoMensal { get => _SaldoMensal; set => _SaldoMensal = value; }
	}
}
