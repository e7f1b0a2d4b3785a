/*
 * Links one account code to one group code within a plan; all three start as empty strings.
 */
using System;

namespace Modelo.Contabil
{
	public class ContContaGrupoConta
	{
		public String CodPlano { get; set; }
		public String CodGrupo { get; set; }
		public String CodConta { get; set; }

		public ContContaGrupoConta()
		{
			CodGrupo = "";
			CodPlano = "";
			CodConta = "";
		}
	}
}
