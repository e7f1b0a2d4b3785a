/*
 * Pairs an account sequence with a referential account sequence, both starting empty.
 */
using System;

namespace Modelo.Contabil
{
	public class ContContaReferencial
	{
		public String SeqConta { get; set; }
		public String SeqContaReferencial { get; set; }

		public ContContaReferencial()
		{
			SeqConta = "";
			SeqContaReferencial = "";
		}
	}
}
