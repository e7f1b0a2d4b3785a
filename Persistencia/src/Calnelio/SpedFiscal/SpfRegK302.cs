/*
 * Holds one SpfRegK302 table row as plain properties. It can be built empty, or from a FiscalBr
 * K302 record plus the parent ID, hash and line number. ID stays 0 until the database assigns one
 * on insert.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK302
    {
	public long ID { get; set; }
	public long ID_PAI { get; set; }
	public long LINHA { get; set; }
	public long HASH { get; set; }
	public string REG { get; set; }
	public string COD_ITEM { get; set; }
	public decimal? QTD { get; set; }

        public SpfRegK302()
        {        }

        public SpfRegK302(FiscalBr.EFDFiscal.BlocoK.RegistroK302 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_ITEM = Convert.ToString(spedObj.CodItem);
			// Convert.ToDecimal returns a plain decimal, so QTD is never null when built this way;
			// a null Qtd becomes 0.
			this.QTD = Convert.ToDecimal(spedObj.Qtd);
        }
    }

}
