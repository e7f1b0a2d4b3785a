/*
 * Holds a fiscal rule with a code, a name and its RegraFiscaItem lines; a new rule starts as code
 * LF11, name Padrão, with an empty, non-null item list.
 */
using System.Collections.Generic;

namespace Modelo.Cadastro
{
	//TABELA/CLASSE: regrfis
	//PK: Codigo
	//FKs: RegraFiscaItem
	public class RegraFiscal
	{
		#region "Atributos"

		#region "PK"

		public string Codigo { get; set; }

		#endregion
		#endregion

		#region "Propriedades"

		public string Nome { get; set; }

		#endregion

		#region "Coleções Tipadas"
		public IList<RegraFiscaItem> Itens;
		#endregion

		#region "Construtores"

		public RegraFiscal()
		{
			Codigo = "LF11";
			Nome = "Padrão";
			Itens = new List<RegraFiscaItem>();
		}

		#endregion
	}
}
