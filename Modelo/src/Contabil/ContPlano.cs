/*
 * A chart-of-accounts plan with a code, name, type, cut-off month and first month. The constructor
 * sets the defaults, and a static table pairs labels with the type codes "C" and "T".
 */
using System;
using Modelo.Cadastro;

namespace Modelo.Contabil
{
	public class ContPlano
	{

		public static Object Tipos = new[]{
			new Tupla<string, string>("Contábil", "C"),
			new Tupla<string, string>("Custo", "T")
		};

		public static String[] TiposValidos = new String[] { "C", "T" };

		public string Codigo { get; set; }
		public string Nome { get; set; }
		public string Tipo { get; set; }
		public int MesCorte { get; set; }
		public DateTime PrimeiroMes { get; set; }

		public ContPlano()
		{
			Codigo = Generico.Plano;
			Nome = "";
			Tipo = "C";
			MesCorte = 1;
			// Keeps the current time of day too, unlike the date-only defaults in the other
			// classes here.
			PrimeiroMes = DateTime.Now;
		}
	}
}
