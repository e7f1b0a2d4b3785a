/*
 * Holds one 1320 record as flat properties named after table columns. A second constructor copies
 * a FiscalBr Registro1320 into it, together with the parent id, hash and line supplied by the
 * caller.
 */
using System;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1320
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string NUM_BICO { get; set; }
		public string NR_INTERV { get; set; }
		public string MOT_INTERV { get; set; }
		public string NOM_INTERV { get; set; }
		public string CNPJ_INTERV { get; set; }
		public string CPF_INTERV { get; set; }
		public decimal? VAL_FECHA { get; set; }
		public decimal? VAL_ABERT { get; set; }
		public decimal? VOL_AFERI { get; set; }
		public decimal? VOL_VENDAS { get; set; }
		
		// NOVO CONSTRUTOR:
		public SpfReg1320() { }
		
		// CONVERSOR:
		public SpfReg1320(FiscalBr.EFDFiscal.Bloco1.Registro1320 spedObj, long idPai, long hash, long linha)
		{
			// ID starts at 0; only the three caller-supplied values tie the record to its source
			// at this point.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			
			REG = Convert.ToString(spedObj.Reg);
			NUM_BICO = Convert.ToString(spedObj.NumBico);
			NR_INTERV = Convert.ToString(spedObj.NrInterv);
			MOT_INTERV = Convert.ToString(spedObj.MotInterv);
			NOM_INTERV = Convert.ToString(spedObj.NomInterv);
			CNPJ_INTERV = Convert.ToString(spedObj.CnpjInterv);
			CPF_INTERV = Convert.ToString(spedObj.CpfInterv);
			// Convert.ToDecimal returns a plain decimal, so these four nullable properties are
			// always set, and never null, when built this way.
			VAL_FECHA = Convert.ToDecimal(spedObj.ValFecha);
			VAL_ABERT = Convert.ToDecimal(spedObj.ValAbert);
			VOL_AFERI = Convert.ToDecimal(spedObj.VolAferi);
			VOL_VENDAS = Convert.ToDecimal(spedObj.VolVendas);
		}
	}
}
