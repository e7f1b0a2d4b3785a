/*
 * Maps one Sped record into a persistable row object holding parent, position and hash references.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegC141
{
	public long ID { get; set; }
	public long ID_PAI { get; set; }
	public long LINHA { get; set; }
	public long HASH { get; set; }
	public string REG { get; set; }
	public string NUM_PARC { get; set; }
	public DateTime? DT_VCTO { get; set; }
	public decimal? VL_PARC { get; set; }

	public SpfRegC141() { }

	/// <summary>
	/// Builds the row from the Sped record. ID stays 0 until an insert assigns one.
	/// </summary>
	public SpfRegC141(RegistroC141 spedObj,
						long idPai, long hash, long linha)
	{
		this.ID = 0;
		this.ID_PAI = idPai;
		this.LINHA = linha;
		this.HASH = hash;
		this.REG = Convert.ToString(spedObj.Reg);
		this.NUM_PARC = Convert.ToString(spedObj.NumParc);
		this.DT_VCTO = spedObj.DtVcto;
		this.VL_PARC = Convert.ToDecimal(spedObj.VlParc);
	}
}
