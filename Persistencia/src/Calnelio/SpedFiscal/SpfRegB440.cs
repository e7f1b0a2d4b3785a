using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Row model of [dbo].[SpfRegB440] (ISS retained at source, by participant), the fields that
	/// SpfRegB440DAL reads and writes.
	/// </summary>
	public class SpfRegB440
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string IND_OPER { get; set; }
		public string COD_PART { get; set; }
		public decimal? VL_CONT_RT { get; set; }
		public decimal? VL_BC_ISS_RT { get; set; }
		public decimal? VL_ISS_RT { get; set; }
	}
}
