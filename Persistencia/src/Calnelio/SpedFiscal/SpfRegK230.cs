/*
 * Holds one K230 record as properties matching the table's columns, and can be built from a
 * FiscalBr RegistroK230 together with its parent ID, hash and line number.
 */
#region using
using System;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.BlocoK;
#endregion

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK230
    {

		public Int64 ID {get; set;}

		public Int64 ID_PAI { get; set; }

		public Int64 LINHA { get; set; }

		public Int64 HASH { get; set; }

		public string REG { get; set; }

		public DateTime? DT_INI_OP { get; set; }

		public DateTime? DT_FIN_OP { get; set; }

		public string COD_DOC_OP { get; set; }

		public string COD_ITEM { get; set; }

		public decimal? QTD_ENC { get; set; }


		public SpfRegK230 ()
		{

		}

        /// <summary>
        /// Because of the Convert calls, both dates and QTD_ENC are always non-null after this
        /// constructor runs. ID is set to 0.
        /// </summary>
        public SpfRegK230(RegistroK230 spedObj, long idPai, long hash, long linha)
        {
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			DT_INI_OP = Convert.ToDateTime(spedObj.DtIniOp);
			DT_FIN_OP = Convert.ToDateTime(spedObj.DtFinOp);
			COD_DOC_OP = Convert.ToString(spedObj.CodDocOp);
			COD_ITEM = Convert.ToString(spedObj.CodItem);
			QTD_ENC = Convert.ToDecimal(spedObj.QtdEnc);
		}
	}
}
