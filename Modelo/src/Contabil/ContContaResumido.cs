/*
 * A slim view of an account: code, name, essence and type. Two constructors take these four values
 * either as strings or as objects.
 */
using Modelo._Util;

namespace Modelo.Contabil
{
	public class ContContaResumido
	{
		public string Codigo { get; set; } = "";
		public string Nome { get; set; } = "";
		public string Essencia { get; set; } = "";
		public string Tipo { get; set; } = "";

		/// <summary>
		/// Chosen when all four arguments are typed as string; the values are stored as given,
		/// nulls included.
		/// </summary>
		public ContContaResumido(string codigo, string nome, string essencia, string tipo)
		{
			Codigo = codigo;
			Essencia = essencia;
			Nome = nome;
			Tipo = tipo;
		}

		/// <summary>
		/// Chosen when any argument is typed as object; each value passes through
		/// Util.ConverteParaString before it is stored.
		/// </summary>
		public ContContaResumido(object codigo, object nome, object essencia, object tipo)
		{
			Codigo = Util.ConverteParaString(codigo);
			Essencia = Util.ConverteParaString(essencia);
			Nome = Util.ConverteParaString(nome);
			Tipo = Util.ConverteParaString(tipo);
		}
	}
}
