/*
 * An account in a chart of accounts. Public static tables pair codes with labels for its essence,
 * type and nature fields. Each instance also holds a fixed array of twelve ContSaldo balances and
 * a separate set of single balance figures. The constructor fills the array; the static tables are
 * shared by every instance.
 */
using System;
using Modelo.Cadastro;

namespace Modelo.Contabil
{
	public class ContConta
	{
		/// <summary>
		/// Each Tupla here is built as code first, then label; these are public static fields, so a
		/// change made through them is seen by every caller.
		/// </summary>
		public static Tupla[] Essencias = new[] {

			 new Tupla("D" , "Devedora"),
			 new Tupla("C" , "Credora")
		};

		public static Tupla[] Tipos = new[] {

			 new Tupla("A" , "Analítica"),
			 new Tupla("S" , "Sintética")
		};

		public static Tupla[] Naturezas = new[]
		{
			 new Tupla("1" , "Contas do Ativo - 1"),
			 new Tupla("2" , "Contas do Passivo - 2"),
			 new Tupla("3" , "Patrimônio Líquido - 3"),
			 new Tupla("4" , "Contas de Resultado - 4"),
			 new Tupla("5" , "Contas de Compensação - 5"),
			 new Tupla("9" , "Outras - 9")
		};

		public string CodPlano { get; set; } = Generico.Plano;
		public string Codigo { get; set; } = "";
		public string Nome { get; set; } = "";
		/// <summary>
		/// Essencia and EssenciaNome are separate properties; setting one does not update the
		/// other, so keep them matched to one Essencias pair.
		/// </summary>
		public string Essencia { get; set; } = "D";
		public string EssenciaNome { get; set; } = "Devedora";
		/// <summary>
		/// Starts as "S", the code that Tipos pairs with Sintética.
		/// </summary>
		public string Tipo { get; set; } = "S";
		public string CodContaSuperior { get; set; } = "";

		public int Grau { get; set; } = 0;
		public string Natureza { get; set; } = "1";
		public DateTime DataImplantacao { get; set; } = DateTime.Now.Date;

		public ContSaldo[] Saldos { get; set; }

		public ContConta()
		{
			// Twelve entries, indexed 0 to 11, each built here; Saldos has a public setter, so a
			// caller may replace it with an array of another length.
			Saldos = new ContSaldo[12];
			for (int i = 0; i < 12; i++)
			{
				Saldos[i] = new ContSaldo();
				// Every figure is zeroed explicitly, so all twelve entries start at zero whatever
				// ContSaldo's own defaults are.
				Saldos[i].SaldoAnterior = decimal.Zero;
				Saldos[i].Debito = decimal.Zero;
				Saldos[i].Credito = decimal.Zero;
				Saldos[i].SaldoAtual = decimal.Zero;
				Saldos[i].DebitoMensal = decimal.Zero;
				Saldos[i].CreditoMensal = decimal.Zero;
				Saldos[i].SaldoMensal = decimal.Zero;
			}
		}

		/// <summary>
		/// These single figures are kept apart from Saldos; nothing here keeps them in step with
		/// the array.
		/// </summary>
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
