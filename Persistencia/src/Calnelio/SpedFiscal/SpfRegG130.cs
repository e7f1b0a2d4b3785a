using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Row model of [dbo].[SpfRegG130] (document of a CIAP asset entry), the fields that
	/// SpfRegG130DAL reads and writes.
	/// </summary>
	public class SpfRegG130
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string IND_EMIT { get; set; }
		public string COD_PART { get; set; }
		public string COD_MOD { get; set; }
		public string SERIE { get; set; }
		public string NUM_DOC { get; set; }
		public string CHV_NFE_CTE { get; set; }
		public DateTime? DT_DOC { get; set; }
		public string NUM_DA { get; set; }
	}
}
