/*
 * Turns one parsed E310 entry from the FiscalBr library into a flat row of plain properties,
 * adding the caller's parent ID, hash and line number. Every amount goes through Convert.ToDecimal
 * and the two text fields through Convert.ToString, in the order the properties are declared.
 */
using FiscalBr.EFDFiscal.BlocoE;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE310
	{
		public long ID { get; set; }
		/// <summary>
		/// ID_PAI, HASH and LINHA come straight from the constructor arguments; nothing here checks
		/// or derives them.
		/// </summary>
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string IND_MOV_DIFAL { get; set; }
		/// <summary>
		/// These amounts are nullable, yet the converting constructor fills each of them with a
		/// non-null decimal, so a null only appears on an instance made with the parameterless
		/// constructor and left unset.
		/// </summary>
		public Decimal? VL_SLD_CRED_ANT_DIFAL { get; set; }
		public Decimal? VL_TOT_DEBITOS_DIFAL { get; set; }
		public Decimal? VL_OUT_DEB_DIFAL { get; set; }
		public Decimal? VL_TOT_CREDITOS_DIFAL { get; set; }
		public Decimal? VL_OUT_CRED_DIFAL { get; set; }
		public Decimal? VL_SLD_DEV_ANT_DIFAL { get; set; }
		public Decimal? VL_DEDUCOES_DIFAL { get; set; }
		public Decimal? VL_RECOL { get; set; }
		public Decimal? VL_SLD_CRED_TRANSPORTAR { get; set; }
		public Decimal? DEB_ESP_DIFAL { get; set; }
		public Decimal? VL_SLD_CRED_ANT_FCP { get; set; }
		public Decimal? VL_TOT_DEB_FCP { get; set; }
		public Decimal? VL_OUT_DEB_FCP { get; set; }
		public Decimal? VL_TOT_CRED_FCP { get; set; }
		public Decimal? VL_OUT_CRED_FCP { get; set; }
		public Decimal? VL_SLD_DEV_ANT_FCP { get; set; }
		public Decimal? VL_DEDUCOES_FCP { get; set; }
		public Decimal? VL_RECOL_FCP { get; set; }
		public Decimal? VL_SLD_CRED_TRANSPORTAR_FCP { get; set; }
		public Decimal? DEB_ESP_FCP { get; set; }

		/// <summary>
		/// Leaves the strings and amounts null and the numeric keys at 0, for code that sets the
		/// properties one by one.
		/// </summary>
		public SpfRegE310() { }

		public SpfRegE310(RegistroE310 spedObj, long idPai, long hash, long linha)
		{
			// ID always starts at 0 here; the constructor assigns no key of its own.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			// Convert.ToString turns whatever type the library uses for these fields into text.
			this.REG = Convert.ToString(spedObj.Reg);
			this.IND_MOV_DIFAL = Convert.ToString(spedObj.IndMovDifal);
			this.VL_SLD_CRED_ANT_DIFAL = Convert.ToDecimal(spedObj.VlSldCredAntDifal);
			this.VL_TOT_DEBITOS_DIFAL = Convert.ToDecimal(spedObj.VlTotDebitosDifal);
			this.VL_OUT_DEB_DIFAL = Convert.ToDecimal(spedObj.VlOutDebDifal);
			this.VL_TOT_CREDITOS_DIFAL = Convert.ToDecimal(spedObj.VlTotCreditosDifal);
			this.VL_OUT_CRED_DIFAL = Convert.ToDecimal(spedObj.VlOutCredDifal);
			this.VL_SLD_DEV_ANT_DIFAL = Convert.ToDecimal(spedObj.VlSldDevAntDifal);
			this.VL_DEDUCOES_DIFAL = Convert.ToDecimal(spedObj.VlDeducoesDifal);
			// VL_RECOL, VL_SLD_CRED_TRANSPORTAR and VL_DEDUCOES_FCP are taken from the parsed
			// entry like the other amounts.
			this.VL_RECOL = Convert.ToDecimal(spedObj.VlRecol);
			this.VL_SLD_CRED_TRANSPORTAR = Convert.ToDecimal(spedObj.VlSldCredTransportar);
			this.DEB_ESP_DIFAL = Convert.ToDecimal(spedObj.DebEspDifal);
			// The FCP amounts follow, converted the same way as the DIFAL ones above.
			this.VL_SLD_CRED_ANT_FCP = Convert.ToDecimal(spedObj.VlSldCredAntFcp);
			this.VL_TOT_DEB_FCP = Convert.ToDecimal(spedObj.VlTotDebFcp);
			this.VL_OUT_DEB_FCP = Convert.ToDecimal(spedObj.VlOutDebFcp);
			this.VL_TOT_CRED_FCP = Convert.ToDecimal(spedObj.VlTotCredFcp);
			this.VL_OUT_CRED_FCP = Convert.ToDecimal(spedObj.VlOutCredFcp);
			this.VL_SLD_DEV_ANT_FCP = Convert.ToDecimal(spedObj.VlSldDevAntFcp);
			this.VL_DEDUCOES_FCP = Convert.ToDecimal(spedObj.VlDeducoesFcp);
			this.VL_RECOL_FCP = Convert.ToDecimal(spedObj.VlRecolFCP);
			this.VL_SLD_CRED_TRANSPORTAR_FCP = Convert.ToDecimal(spedObj.VlSldCredTransportarFcp);
			this.DEB_ESP_FCP = Convert.ToDecimal(spedObj.DebEspFcp);
		}
	}
}
