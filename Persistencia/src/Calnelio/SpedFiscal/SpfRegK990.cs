/*
 * Holds one SpfRegK990 table row as plain properties. It can be built empty, or from a FiscalBr
 * K990 record plus the parent ID, hash and line number. QTD_LIN_K is stored as text through
 * Convert.ToString.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK990
    {
	public long ID { get; set; }
	public long ID_PAI { get; set; }
	public long LINHA { get; set; }
	public long HASH { get; set; }
	public string REG { get; set; }
	public string QTD_LIN_K { get; set; }

        public SpfRegK990()
        {        }

        public SpfRegK990(FiscalBr.EFDFiscal.BlocoK.RegistroK990 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.QTD_LIN_K = Convert.ToString(spedObj.QtdLinK);
        }
    }

}
