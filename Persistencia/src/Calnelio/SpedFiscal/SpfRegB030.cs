/*
 * Defines SpfRegB030, a flat row object that a constructor fills from a parsed FiscalBr
 * RegistroB030 together with the parent id, hash and line number. ID starts at 0.
 */
using System;
using Microsoft.Data.SqlClient;

using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegB030
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string? REG { get; set; }
        public string? COD_MOD { get; set; }
        public string? SER { get; set; }
        public string? NUM_DOC_INI { get; set; }
        public string? NUM_DOC_FIN { get; set; }
        public DateTime? DT_DOC { get; set; }
        public string? QTD_CANC { get; set; }
        public decimal? VL_CONT { get; set; }
        public decimal? VL_ISNT_ISS { get; set; }
        public decimal? VL_BC_ISS { get; set; }
        public decimal? VL_ISS { get; set; }
        public string? COD_INF_OBS { get; set; }
        public SpfRegB030()
		{
			
		}

		/// <summary>
		/// The text fields are copied with Convert.ToString. DT_DOC is assigned as it stands.
		/// Convert.ToDecimal never returns null, so the four decimal properties are always set,
		/// even though they are nullable.
		/// </summary>
		public SpfRegB030(FiscalBr.EFDFiscal.BlocoB.RegistroB030 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			
			REG = Convert.ToString(spedObj.Reg);
COD_MOD = Convert.ToString(spedObj.CodMod);
SER = Convert.ToString(spedObj.Ser);
NUM_DOC_INI = Convert.ToString(spedObj.NumDocIni);
NUM_DOC_FIN = Convert.ToString(spedObj.NumDocFin);
DT_DOC = spedObj.DtDoc;
// QTD_CANC is taken from the entry.
QTD_CANC = Convert.ToString(spedObj.QtdCanc);
VL_CONT = Convert.ToDecimal(spedObj.VlCont);
VL_ISNT_ISS = Convert.ToDecimal(spedObj.VlIsntIss);
VL_BC_ISS = Convert.ToDecimal(spedObj.VlBcIss);
VL_ISS = Convert.ToDecimal(spedObj.VlIss);
COD_INF_OBS = Convert.ToString(spedObj.CodInfObs);

			
			
		}
    }
}
