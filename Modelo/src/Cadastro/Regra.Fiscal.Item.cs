/*
 * Describes one line of a fiscal rule: the tax it concerns (TipoImposto), the book column it feeds
 * (Coluna), the value it takes (TipoValor), and whether that value is added or subtracted
 * (FlagSoma). Static tables pair display labels with codes for these four fields. Each table has a
 * string array listing only its codes, in the same order.
 */
namespace Modelo.Cadastro
{
	public class RegraFiscaItem
	{
		#region "Atributos"

		#region "PK"

		public string Codigo { get; set; }

		#endregion

		#endregion

		#region "Propriedades"

		public string TipoImposto { get; set; }
		public string Coluna { get; set; }
		public string TipoValor { get; set; }
		public string FlagSoma { get; set; }

		#endregion

		#region "Coleções Tipadas"
		/// <summary>
		/// Typed as object, but it holds (label, code) tuples. The label "ICMR (ST)" maps to the
		/// code ICMR, so the text shown and the code stored differ for that entry.
		/// </summary>
		public static object Impostos = new (string, string)[] {
				("IPI", "IPI"),
				("ICMS", "ICMS"),
				("ICMR (ST)", "ICMR"),
				("ISS", "ISS"),
		};

		public static string[] ImpostosValidos = { "IPI", "ICMS", "ICMR", "ISS" };

		/// <summary>
		/// Sixteen columns. Codes starting with P go with the Livro Padrão labels and codes
		/// starting with M with the Livro Magnético labels. The M group also has suspended,
		/// deferred, non-incident, unapproved, base-reduction and substitution columns. Several
		/// labels end in a space.
		/// </summary>
		public static object Colunas = new (string, string)[] {
			("Valor Contábil - Livro Padrão ", "PCONT"),
			("Base de Cálculo - Livro Padrão ", "PBASE"),
			("Valor Tributado - Livro Padrão ", "PTRIB"),
			("Valor Isento - Livro Padrão ", "PISEN"),
			("Valor Outros - Livro Padrão ", "POUT"),
			("Valor Contábil - Livro Magnético ", "MCONT"),
			("Base de Cálculo - Livro Magnético ", "MBASE"),
			("Valor Tributado - Livro Magnético ", "MTRIB"),
			("Valor Isento - Livro Magnético ", "MISEN"),
			("Valor Outros - Livro Magnético ", "MOUT"),
			("Valor Suspenso - Livro Magnético ", "MSUSP"),
			("Valor Diferido - Livro Magnético ", "MDIF"),
			("Valor Não Incidente - Livro Magnético ", "MNINC"),
			("Valor Sem Aprovação - Livro Magnético ", "MSTRI"),
			("Valor Redução da Base - Livro Magnético ", "MREDB"),
			("Valor Subst Tributária - Livro Magnético ", "MST"),
		};

		public static string[] ColunasValidas = { "PCONT", "PBASE", "PTRIB", "PISEN", "POUT", "MCONT", "MBASE", "MTRIB", "MISEN", "MOUT", "MSUSP",  "MDIF", "MNINC",  "MSTRI", "MREDB", "MST" };

		/// <summary>
		/// Thirty-five value codes: tax amounts, calculation bases (B plus the tax), base
		/// reductions (R plus the tax), tax reductions (RVR plus the tax), then FCPST, DESICMS,
		/// AICMR, the DED deductions, and SERVICO and MERCAD.
		/// </summary>
		public static object Valores = new (string, string)[] {
			("Valor Imposto ICMS ", "ICMS"),
			("Valor Imposto ICMR ", "ICMR"),
			("Valor Imposto IPI", "IPI"),
			("Valor Imposto ISS", "ISS"),
			("Valor Imposto PIS", "PIS"),
			("Valor Imposto COFINS ", "COF"),
			("Valor da Nota ", "NOTA"),
			("Base Cálculo ICMS", "BICMS"),
			("Base Cálculo ICMR", "BICMR"),
			("Base Cálculo IPI", "BIPI"),
			("Base Cálculo ISS", "BISS"),
			("Base Cálculo PIS", "BPIS"),
			("Base Cálculo COFINS ", "BCOF"),
			("Redução da Base ICMS", "RICMS"),
			("Redução da Base ICMR", "RICMR"),
			("Redução da Base IPI", "RIPI"),
			("Redução da Base ISS", "RISS"),
			("Redução da Base PIS", "RPIS"),
			("Redução da Base COFINS", "RCOF"),
			("Redução do Imposto ICMS", "RVRICMS"),
			("Redução do Imposto ICMR", "RVRICMR"),
			("Redução do Imposto IPI", "RVRIPI"),
			("Redução do Imposto ISS", "RVRISS"),
			("Redução do Imposto PIS", "RVRPIS"),
			("Redução do Imposto COFINS", "RVRCOF"),
			("FCP/FEM Subst Tributária ", "FCPST"),
			("Desoneração ICMS", "DESICMS"),
			("Agregado ICMR", "AICMR"),
			("Dedução Previdência ", "DEDPREV"),
			("Dedução APESP ", "DEDAPESP"),
			("Dedução IR ", "DEDIR"),
			("Dedução Outros ", "DEDOUTRO"), 
			("Dedução SEST ", "DEDSEST"),
            ("Serviço ", "SERVICO"),
            ("Mercadoria", "MERCAD"),
        };

		/// <summary>
		/// Holds the same 35 codes as Valores, in the same order; a code added to one list has to
		/// be added to the other.
		/// </summary>
		public static string[] ValoresValidos = { "ICMS", "ICMR", "IPI", "ISS", "PIS", "COF", "NOTA", "BICMS", "BICMR", "BIPI", "BISS", "BPIS", "BCOF", "RICMS", "RICMR", "RIPI", "RISS", "RPIS", "RCOF", "RVRICMS",
			"RVRICMR", "RVRIPI", "RVRISS", "RVRPIS", "RVRCOF", "FCPST", "DESICMS", "AICMR", "DEDPREV", "DEDAPESP", "DEDIR", "DEDOUTRO", "DEDSEST", "SERVICO", "MERCAD" };

		public static object Operacoes = new (string, string)[] {
			("Soma", "+"),
			("Subtrai", "-"),
		};

		public static string[] OperacoesValidas = { "+", "-" };

		#endregion

		#region "Construtores"

		/// <summary>
		/// By default the line adds the ICMS value into column MCONT for tax ICMS, under code LF01.
		/// </summary>
		public RegraFiscaItem()
		{
			Codigo = "LF01";
			TipoImposto = "ICMS";
			Coluna = "MCONT";
			TipoValor = "ICMS";
			FlagSoma = "+";
		}

		#endregion
	}
}
