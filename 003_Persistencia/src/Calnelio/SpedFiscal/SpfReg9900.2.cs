namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Row shape of [dbo].[SpfReg9900]; numeric counts are kept as text.
	/// </summary>
	public class SpfReg9900
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string? REG { get; set; }
		public string? SpfRegBLC { get; set; }
		public string? QTD_SpfRegBLC { get; set; }
	}
}
