/*
 * Holds the data for printing a balance sheet. It keeps two lists of ContaBalanceteImpressao rows,
 * one for the asset side and one for the liability side. It also keeps one flat set of code, name,
 * D/C flag, degree and balance for each side.
 */
using System.Collections.Generic;

namespace Modelo.Contabil
{
	public class BalanceteImpressao
	{


		public List<ContaBalanceteImpressao> ListaContasAtivas { get; set; } = new List<ContaBalanceteImpressao>();

		public List<ContaBalanceteImpressao> ListaContasPassivas { get; set; } = new List<ContaBalanceteImpressao>();


		/// <summary>
		/// These flat fields have no initializer, so the strings start null and the numbers start
		/// at zero.
		/// </summary>
		public string CodigoAtivo { get; set; }
		public string NomeAtivo { get; set; }
		public string DCAtivo { get; set; }
		public int GrauAtivo { get; set; }
		public decimal SaldoAtivo { get; set; }


		public string CodigoPassivo { get; set; }
		public string NomePassivo { get; set; }
		public string DCPassivo { get; set; }
		public int GrauPassivo { get; set; }
		public decimal SaldoPassivo { get; set; }


		public BalanceteImpressao()
		{
		}

	}

}
