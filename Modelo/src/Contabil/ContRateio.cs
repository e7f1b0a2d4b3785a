/*
 * An apportionment rule with its own plan, a list of account shares and a type of "CT" or "CC".
 */
using System.Collections.Generic;
using Modelo.Cadastro;

namespace Modelo.Contabil
{
	public class ContRateio
	{
		public static object Tipos = new[]
		{
			new Tupla<string, string>("Contábil", "CT"),
			new Tupla<string, string>("Custo", "CC")
		};

		public static string[] TiposValidos = new string[] { "CT", "CC" };

		public string Codigo { get; set; } = "";
		public string Nome { get; set; } = "";
		/// <summary>
		/// Each rule builds its own ContPlano, so its defaults come from ContPlano's constructor.
		/// </summary>
		public ContPlano Plano { get; set; } = new ContPlano();
		public string Tipo { get; set; } = "CT";
		/// <summary>
		/// A public field; each share carries its own percentage, and nothing here checks their
		/// total.
		/// </summary>
		public IList<ContRateioConta> Cotas = new List<ContRateioConta>();
	}
}
