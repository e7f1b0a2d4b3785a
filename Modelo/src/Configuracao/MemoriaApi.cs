/*
 * Holds one stored value keyed by table, field and category. Flags and FlagsValidos list the
 * alphanumeric and numeric codes A and N.
 */
using Modelo.Cadastro;
using System;

namespace Modelo.Configuracao
{
	public class MemoriaApi
	{
		public string Tabela { get; set; }

		public string Campo { get; set; }
		public string Categoria { get; set; }

		public string Descricao { get; set; }
		public string Conteudo { get; set; }

		public MemoriaApi()
		{
			Tabela = "";
			Campo = ""; Categoria = "";
			Conteudo = "";
		}

		/// <summary>
		/// Builds an entry with each argument trimmed. A null argument stays null instead of taking
		/// the constructor's empty default, and classificador is stored in Categoria.
		/// </summary>
		public static MemoriaApi AdicionaCodigoValor(string tabela, string campo, string classificador, string conteudo)
		{
			return new MemoriaApi() { Tabela = tabela?.Trim(), Campo = campo?.Trim(), Categoria = classificador?.Trim(), Conteudo = conteudo?.Trim() };
		}

		public static object Flags = new[] { new { Descricao = "Alfanumérico", Valor = "A" }, new { Descricao = "Numérico", Valor = "N" } };
		public static string[] FlagsValidos = { "A", "N" };
	}
}
