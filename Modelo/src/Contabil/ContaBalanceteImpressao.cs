/*
 * One printable balance row: code, name, D/C flag, degree and balance.
 */
namespace Modelo.Contabil
{
	public class ContaBalanceteImpressao
	{
		public string Codigo { get; set; } = "";
		public string Nome { get; set; } = "";
		public string DC { get; set; } = "";
		public int Grau { get; set; } = 1;
		private decimal _Saldo = decimal.Zero;
		public decimal Saldo { get => _Saldo; set => _Saldo = value; }

		/// <summary>
		/// Stores the arguments as given, null strings included.
		/// </summary>
		public ContaBalanceteImpressao(string codigo, string nome, string dC, int grau, decimal saldo)
		{
			Codigo = codigo;
			Nome = nome;
			DC = dC;
			Grau = grau;
			Saldo = saldo;
		}

		/// <summary>
		/// Keeps the initializer values: empty strings, degree 1 and balance zero.
		/// </summary>
		public ContaBalanceteImpressao()
		{
		}

	}
}
