/*
 * Holds the fields of one Registro1391 record for storage, with nullable properties so an object
 * filled elsewhere can leave values empty. The second constructor builds one from a FiscalBr
 * Registro1391, taking the parent ID, hash and line number from the caller and leaving ID at 0.
 */
using System;
using FiscalBr.Common.Sped;
using Persistencia.Calnelio.SpedFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1391
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string? REG { get; set; }
		public DateTime? DT_REGISTRO { get; set; }
		public Decimal? QTD { get; set; }
		public Decimal? ESTQ_INI { get; set; }
		public Decimal? QTD_PRODUZ { get; set; }
		public Decimal? ENT_ANID_HID { get; set; }
		public Decimal? OUTR_ENTR { get; set; }
		public Decimal? PERDA { get; set; }
		public Decimal? CONS { get; set; }
		public Decimal? SAI_ANI_HID { get; set; }
		public Decimal? SAIDAS { get; set; }
		public Decimal? ESTQ_FIN { get; set; }
		public Decimal? ESTQ_INI_MEL { get; set; }
		public Decimal? PROD_DIA_MEL { get; set; }
		public Decimal? UTIL_MEL { get; set; }
		public Decimal? PROD_ALC_MEL { get; set; }
		public string? OBS { get; set; }
		public string? COD_ITEM { get; set; }
		public string? TP_RESIDUO { get; set; }
		public Decimal? QTD_RESIDUO { get; set; }
		public SpfReg1391()
		{

		}

		#region Construtor por RegistroBaseSped
		public SpfReg1391(
			FiscalBr.EFDFiscal.Bloco1.Registro1391 spedObj,
			long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai; 
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			// DT_REGISTRO is the only value copied without a Convert call.
			DT_REGISTRO = spedObj.DtRegistro;
			// QTD is set to 0 and is not read from spedObj.
			QTD = 0;
			// Convert.ToDecimal returns a plain decimal and turns a null source into 0. Together
			// with QTD, this means every decimal property ends up non-null after this constructor,
			// even though each type allows null.
			ESTQ_INI = Convert.ToDecimal(spedObj.EstqIni);
			QTD_PRODUZ = Convert.ToDecimal(spedObj.QtdProduz);
			ENT_ANID_HID = Convert.ToDecimal(spedObj.EntAnidHid);
			OUTR_ENTR = Convert.ToDecimal(spedObj.OutrEntr);
			PERDA = Convert.ToDecimal(spedObj.Perda);
			CONS = Convert.ToDecimal(spedObj.Cons);
			SAI_ANI_HID = Convert.ToDecimal(spedObj.SaiAniHid);
			SAIDAS = Convert.ToDecimal(spedObj.Saidas);
			ESTQ_FIN = Convert.ToDecimal(spedObj.EstqFin);
			ESTQ_INI_MEL = Convert.ToDecimal(spedObj.EstqIniMel);
			PROD_DIA_MEL = Convert.ToDecimal(spedObj.ProdDiaMel);
			UTIL_MEL = Convert.ToDecimal(spedObj.UtilMel);
			PROD_ALC_MEL = Convert.ToDecimal(spedObj.ProdAlcMel);
			// Text values pass through Convert.ToString before being stored in the nullable string
			// properties.
			OBS = Convert.ToString(spedObj.Obs);
			COD_ITEM = Convert.ToString(spedObj.CodItem);
			TP_RESIDUO = Convert.ToString(spedObj.TpResiduo);
			QTD_RESIDUO = Convert.ToDecimal(spedObj.QtdResiduo);
		}
		#endregion
	}
}
