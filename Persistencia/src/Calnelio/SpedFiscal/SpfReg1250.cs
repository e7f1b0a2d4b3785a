/*
 * Holds one register 1250 from Bloco 1 of an EFD fiscal file as a flat record for persistence. It
 * is created either empty or filled from a FiscalBr Registro1250, together with its parent ID,
 * hash and line number.
 */
using Modelo;
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1250
	{
		public Int64 ID {get; set;}
		public Int64 ID_PAI {get; set;}
		public Int64 LINHA {get; set;}
		public Int64 HASH {get; set;}
		public string REG {get; set;}
		public decimal? VL_CREDITO_ICMS_OP {get; set;}
		public decimal? VL_ICMS_ST_REST {get; set;}
		public decimal? VL_FCP_ST_REST {get; set;}
		public decimal? VL_ICMS_ST_COMPL {get; set;}
		public decimal? VL_FCP_ST_COMPL {get; set;}

		public SpfReg1250()
		{
		}

		/// <summary>
		/// Construtor para importação de dados do objeto FiscalBr.Registro1250
		/// </summary>
		public SpfReg1250(Registro1250 spedObj, long idPai, long hash, Int64 linha)
		{		
			// ID is set to 0. At this point only the caller-supplied parent, line and hash
			// identify the register.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			// Convert.ToDecimal returns a non-nullable decimal, so all five nullable value fields
			// hold a value once this constructor completes.
			this.VL_CREDITO_ICMS_OP = Convert.ToDecimal(spedObj.VlCreditoIcmsOp);
			this.VL_ICMS_ST_REST = Convert.ToDecimal(spedObj.VlIcmsStRest);
			this.VL_FCP_ST_REST = Convert.ToDecimal(spedObj.VlFcpStRest);
			this.VL_ICMS_ST_COMPL = Convert.ToDecimal(spedObj.VlIcmsStCompl);
			this.VL_FCP_ST_COMPL = Convert.ToDecimal(spedObj.VlFcpStCompl);
		}
	}
}
