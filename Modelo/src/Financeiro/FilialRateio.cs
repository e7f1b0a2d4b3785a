/*
 * A branch's share: a percentage with its branch and nature, both built new for each instance.
 */
using Modelo.Cadastro;

namespace Modelo.Financeiro
{
	public class FilialRateio
	{
		private decimal _Percentual = decimal.Zero;
		public decimal Percentual { get => _Percentual; set => _Percentual = value; }
		public Filial Filial { get; set; } = new Filial();
		public Natureza Natureza { get; set; } = new Natureza();
	}
}
