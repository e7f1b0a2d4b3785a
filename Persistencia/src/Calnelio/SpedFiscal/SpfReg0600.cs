/*
 * Property holder for SpfReg0600: keys ID, ID_PAI, LINHA and HASH, plus REG, DT_ALT, COD_CCUS and
 * CCUS, all settable.
 */
using FiscalBr.EFDFiscal.Bloco0;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public partial class SpfReg0600
    {
		
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		
		public DateTime? DT_ALT { get; set; }
		
		public string COD_CCUS { get; set; }
		public string CCUS { get; set; }


		public SpfReg0600() { }

		
    }
}
