/*
 * Holds one SpfRegC165 record as properties named after the table's columns. The empty constructor
 * supports filling the properties by hand. The other constructor copies each field of a FiscalBr
 * RegistroC165 record, and the caller supplies the parent ID, hash and line number.
 */
using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC165
	{
		#region Constructor

		public SpfRegC165() { }
		public SpfRegC165( FiscalBr.EFDFiscal.BlocoC.RegistroC165 spedObj, long idPai, long hash, long linha )
		{
			// ID starts at 0 because the record has not been stored yet.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString( spedObj.Reg );
			this.COD_PART = Convert.ToString( spedObj.CodPart );
			this.VEIC_ID = Convert.ToString( spedObj.VeicId );
			this.COD_AUT = Convert.ToString( spedObj.CodAut );
			this.NR_PASSE = Convert.ToString( spedObj.NrPasse );
			this.HORA = Convert.ToString( spedObj.Hora );
			// Convert.ToDecimal returns a plain decimal, so this constructor always gives TEMPER
			// and the two weights a number and never leaves them null.
			this.TEMPER = Convert.ToDecimal( spedObj.Temper );
			this.QTD_VOL = Convert.ToString( spedObj.QtdVol );
			this.PESO_BRT = Convert.ToDecimal( spedObj.PesoBrt );
			this.PESO_LIQ = Convert.ToDecimal( spedObj.PesoLiq );
			this.NOM_MOT = Convert.ToString( spedObj.NomMot );
			this.CPF = Convert.ToString( spedObj.Cpf );
			this.UF_ID = Convert.ToString( spedObj.UfId );
		}
		
		#endregion

		#region Atributos Internos

		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_PART { get; set; }
		public string VEIC_ID { get; set; }
		public string COD_AUT { get; set; }
		public string NR_PASSE { get; set; }
		public string HORA { get; set; }
		/// <summary>
		/// TEMPER and the weights are nullable so that an instance built with the empty constructor
		/// can hold no value for them.
		/// </summary>
		public decimal? TEMPER { get; set; }
		public string QTD_VOL { get; set; }
		public decimal? PESO_BRT { get; set; }
		public decimal? PESO_LIQ { get; set; }
		public string NOM_MOT { get; set; }
		public string CPF { get; set; }
		public string UF_ID { get; set; }
		
		#endregion
	}
}
