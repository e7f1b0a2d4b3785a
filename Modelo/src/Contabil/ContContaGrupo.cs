/*
 * A named group of account codes within a plan, plus a static table that maps fixed group keys to
 * descriptions. The table holds 31 entries: 17 with keys starting "DR" and 14 with keys starting
 * "ANS".
 */
using System.Collections.Generic;
using Modelo.Cadastro;

namespace Modelo.Contabil
{
	public class ContContaGrupo
	{
		/// <summary>
		/// Read from Generico.Plano each time an instance is built.
		/// </summary>
		public string CodPlano { get; set; } = Generico.Plano;
		public string Id { get; set; } = "";
		public string Nome { get; set; } = "";
		/// <summary>
		/// A public field rather than a property, starting as an empty list of account codes;
		/// nothing here stops duplicates.
		/// </summary>
		public IList<string> Contas = new List<string>();

		/// <summary>
		/// Keys must stay unique, since a repeated key in this initializer would throw the first
		/// time the class is used; lookups use the default string comparer, so they are
		/// case-sensitive.
		/// </summary>
		public static Dictionary<string, string> Grupos = new Dictionary<string, string>
		{
			 {"DR0110", "Receita Operacional Bruta com Vendas" },
			 {"DR0120", "Receita Operacional Bruta com Serviço" },
			 {"DR0210", "Dedução de Receitas de Vendas" },
			 {"DR0220", "Descontos Incondicionais e Abatimentos" },
			 {"DR0260", "Impostos sobre Venda - COFINS" },
			 {"DR0265", "Impostos sobre Venda - PIS" },
			 {"DR0270", "Impostos sobre Venda - ICMS" },
			 {"DR0275", "Impostos sobre Venda - ISS" },
			 {"DR0400", "Custo das Mercadorias Vendidas" },
			 {"DR0510", "Despesas Operacionais com Vendas" },
			 {"DR0520", "Despesas Operacionais Administrativas" },
			 {"DR0530", "Despesas Operacionais Financeiras" },
			 {"DR0720", "Outras Receitas" },
			 {"DR0730", "Outras Despesas" },
			 {"DR0820", "Provisão do IRPJ" },
			 {"DR0830", "Adicional do IRPJ" },
			 {"DR0840", "Adicional do CSLL" },
			 {"ANS010", "Disponível" },
			 {"ANS020", "Realizável a Curato Prazo" },
			 {"ANS030", "Realizavel a Longo Prazo" },
			 {"ANS040", "Exigível a Curo Prazo" },
			 {"ANS050", "Exígivel a Longo Prazo" },
			 {"ANS080", "Estoque" },
			 {"ANS100", "Capital de Terceiros a Curto Prazo" },
			 {"ANS110", "Capital de Terceiros a Longo Prazo" },
			 {"ANS120", "Capital Próprio (Patrimônio Líquido)" },
			 {"ANS130", "Capital Total" },
			 {"ANS140", "Receita Líquida" },
			 {"ANS150", "Lucro Líquido" },
			 {"ANS160", "Venda Líquida" },
			 {"ANS170", "Ativo" }
		};
	}
}
