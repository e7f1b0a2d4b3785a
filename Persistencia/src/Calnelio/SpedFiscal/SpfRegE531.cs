/*
 * Holds one E531 record from the FiscalBr EFD model as a row shape, with the same ID, ID_PAI,
 * LINHA and HASH columns as SpfRegE530 alongside the record's own fields.
 */
using FiscalBr.EFDFiscal.BlocoE;
using System;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegE531
{
	#region Propriedades

	public long ID { get; set; }

	public long ID_PAI { get; set; }

	public long LINHA { get; set; }

	public long HASH { get; set; }

	public string REG { get; set; }

	public string COD_PART { get; set; }

	public string COD_MOD { get; set; }

	public string? SER { get; set; }

	public string? SUB { get; set; }

	public string NUM_DOC { get; set; }

	public DateTime? DT_DOC { get; set; }

	public string COD_ITEM { get; set; }

	public decimal? VL_AJ_ITEM { get; set; }

	public string? CHV_NFE { get; set; }

	#endregion
	#region Construtor

	public SpfRegE531() { }

	/// <summary>
	/// Copies a parsed RegistroE531 field by field through Convert. ID is set to 0, and the parent
	/// id, hash and line number come from the caller rather than from the record.
	/// </summary>
	public SpfRegE531(RegistroE531 spedObj, long idPai, long hash, long linha)
	{
		ID = 0;

		ID_PAI = idPai;
		LINHA = linha;
		HASH = hash;

		REG = Convert.ToString(spedObj.Reg);
		COD_PART = Convert.ToString(spedObj.CodPart);
		COD_MOD = Convert.ToString(spedObj.CodMod);
		SER = Convert.ToString(spedObj.Ser);
		SUB = Convert.ToString(spedObj.Sub);
		NUM_DOC = Convert.ToString(spedObj.NumDoc);
		DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
		COD_ITEM = Convert.ToString(spedObj.CodItem);
		VL_AJ_ITEM = Convert.ToDecimal(spedObj.VlAjItem);
		CHV_NFE = Convert.ToString(spedObj.ChvNfe);
	}

	#endregion
}
