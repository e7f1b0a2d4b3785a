/*
 * Holds one B350 record as flat properties named after its columns. It is built either empty or
 * from a parsed RegistroB350 together with the parent ID, hash and line number supplied by the
 * caller.
 */
using System;
using FiscalBr.EFDFiscal.BlocoB;

namespace Persistencia.Calnelio.SpedFiscal {
	public class SpfRegB350 {
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_CTD { get; set; }
		public string CTA_ISS { get; set; }
		public string CTA_COSIF { get; set; }
		public string QTD_OCOR { get; set; }
		public string COD_SERV { get; set; }
		public decimal? VL_CONT { get; set; }
		public decimal? VL_BC_ISS { get; set; }
		public decimal? ALIQ_ISS { get; set; }
		public decimal? VL_ISS { get; set; }
		public string COD_INF_OBS { get; set; }
		

		//CONSTRUTORES ############################################################################################
		public SpfRegB350(){}

		/// <summary>
		/// ID starts at 0 because the record has no database key yet. Convert.ToDecimal turns a
		/// null source value into 0, so the four decimal properties are never null when set by this
		/// constructor.
		/// </summary>
		public SpfRegB350(RegistroB350 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg );
			this.COD_CTD = Convert.ToString(spedObj.CodCtd );
			this.CTA_ISS = Convert.ToString(spedObj.CtaIss );
			this.CTA_COSIF = Convert.ToString(spedObj.CtaCosif );
			this.QTD_OCOR = Convert.ToString(spedObj.QtdOcor );
			this.COD_SERV = Convert.ToString(spedObj.CodServ );
			this.VL_CONT = Convert.ToDecimal(spedObj.VlCont) ;
			this.VL_BC_ISS = Convert.ToDecimal(spedObj.VlBcIss) ;
			this.ALIQ_ISS = Convert.ToDecimal(spedObj.AliqIss) ;
			this.VL_ISS = Convert.ToDecimal(spedObj.VlIss) ;
			this.COD_INF_OBS = Convert.ToString(spedObj.CodInfObs );
		}
	 }
 }
