/*
 * One share of an apportionment: a code, a percentage and an account.
 */
namespace Modelo.Contabil
{
	public class ContRateioConta
	{
		public string Codigo { get; set; }
		public decimal Percentual { get; set; }
		public ContConta Conta { get; set; }

		public ContRateioConta()
		{
			Codigo = "";
			Percentual = decimal.Zero;
			// A new ContConta, which in turn allocates twelve zeroed ContSaldo entries.
			Conta = new ContConta();
		}
	}
}
