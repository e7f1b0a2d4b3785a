/*
 * Holds one B420 record as a flat row for persistence, with its ISS amounts next to ID, parent ID,
 * line and hash. The second constructor copies the fields from a RegistroB420, sets ID to 0 and
 * takes the parent ID, hash and line from the caller.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoB;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegB420
	{
    		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; } 
		public string REG { get; set; }
		public decimal? VL_CONT { get; set; }
		public decimal? VL_BC_ISS { get; set; }
		public decimal? ALIQ_ISS { get; set; }
		public decimal? VL_ISNT_ISS { get; set; }
		public decimal? VL_ISS { get; set; }
		public string COD_SERV { get; set; }

		public SpfRegB420 () { }

		public SpfRegB420(FiscalBr.EFDFiscal.BlocoB.RegistroB420 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			// Convert.ToDecimal returns a plain decimal, so these properties are never null after
			// this constructor.
			VL_CONT = Convert.ToDecimal(spedObj.VlCont);
			VL_BC_ISS = Convert.ToDecimal(spedObj.VlBcIss);
			ALIQ_ISS = Convert.ToDecimal(spedObj.AliqIss);
			VL_ISNT_ISS = Convert.ToDecimal(spedObj.VlIsntIss);
			VL_ISS = Convert.ToDecimal(spedObj.VlIss);
			COD_SERV = Convert.ToString(spedObj.CodServ);

		}
	}
}
