/*
 * Holds one SpfRegC400 row as plain properties, created either empty or from a parsed RegistroC400
 * record together with the parent ID, hash and line number supplied by the caller, with ID set to
 * 0 and each text field taken through Convert.ToString.
 */
using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC400
    {
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_MOD { get; set; }
		public string ECF_MOD { get; set; }
		public string ECF_FAB { get; set; }
		public string ECF_CX { get; set; }
		
		
		public SpfRegC400(){}
		public SpfRegC400(FiscalBr.EFDFiscal.BlocoC.RegistroC400 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_MOD = Convert.ToString(spedObj.CodMod);
			ECF_MOD = Convert.ToString(spedObj.EcfMod);
			ECF_FAB = Convert.ToString(spedObj.EcfFab);
			ECF_CX = Convert.ToString(spedObj.EcfCx);
		}
	}
}
