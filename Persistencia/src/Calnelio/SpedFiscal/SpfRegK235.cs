/*
 * Holds one K235 record as stored, with ID, parent ID, line and hash columns alongside the record
 * fields. The second constructor copies a FiscalBr RegistroK235 through Convert calls and sets ID
 * to 0.
 */
using FiscalBr.EFDFiscal.BlocoK;
using System;



namespace Persistencia.Calnelio.SpedFiscal
	{
	public class SpfRegK235
		{
		
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string? REG { get; set; }
		public DateTime? DT_SAIDA { get; set; }
		public string? COD_ITEM { get; set; }
		public decimal? QTD { get; set; }
		public string? COD_INS_SUBST { get; set; }

		public SpfRegK235()
			{

			}

		public SpfRegK235(RegistroK235 spedObj, long idPai, long hash, long linha)
			{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;


			REG = Convert.ToString(spedObj.Reg);
			DT_SAIDA = Convert.ToDateTime(spedObj.DtSaida);
			COD_ITEM = Convert.ToString(spedObj.CodItem);
			QTD = Convert.ToDecimal(spedObj.Qtd);
			COD_INS_SUBST = Convert.ToString(spedObj.CodInsSubst);

		}

		}
	}
