/*
 * Holds one 0175 record for storage and fills it from a FiscalBr Registro0175 plus the parent ID,
 * hash and line number supplied by the caller.
 */
using FiscalBr.EFDFiscal.Bloco0;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg0175
    {

		public long ID {get;set;}
		public long ID_PAI {get;set;}
		public long LINHA {get;set;}
		public long HASH {get;set;}
		public string REG {get;set;}
		public DateTime? DT_ALT {get;set;}
		public string NR_CAMPO {get;set;}
		public string CONT_ANT {get;set;}
		public SpfReg0175() { }


		/// <summary>
		/// Copies the source fields as strings, keeps DtAlt as a nullable date, and sets ID to
		/// zero.
		/// </summary>
		public SpfReg0175(Registro0175 spedObj, long idPai, long hash, long linha)
        {

			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			DT_ALT = spedObj.DtAlt;
			NR_CAMPO = Convert.ToString(spedObj.NrCampo);
			CONT_ANT = Convert.ToString(spedObj.ContAnt);
		}

    }
}
