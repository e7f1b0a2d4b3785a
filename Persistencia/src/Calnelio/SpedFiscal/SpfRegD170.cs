/*
 * Holds one D170 record in flat properties for storage; the second constructor copies a parsed
 * FiscalBr RegistroD170 into them, while the parameterless one leaves every property at its
 * default.
 */
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>Entidade SpfRegD170 </summary>
	public class SpfRegD170
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_PART_CONSG { get; set; }
		public string COD_PART_RED { get; set; }
		public string COD_MUN_ORIG { get; set; }
		public string COD_MUN_DEST { get; set; }
		public string OTM { get; set; }
		public string IND_NAT_FRT { get; set; }
		public decimal? VL_LIQ_FRT { get; set; }
		public decimal? VL_GRIS { get; set; }
		public decimal? VL_PDG { get; set; }
		public decimal? VL_OUT { get; set; }
		public decimal? VL_FRT { get; set; }
		public string VEIC_ID { get; set; }
		public string UF_ID { get; set; }

		public SpfRegD170() { }

		public SpfRegD170(RegistroD170 spedObj, long idPai, long hash, long linha)
		{
			// ID is 0 until the row is saved; idPai, hash and linha are stored unchanged as
			// ID_PAI, HASH and LINHA.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			// Text fields pass through Convert.ToString, so each library value becomes a string
			// whatever its own type.
			REG = System.Convert.ToString(spedObj.Reg);
			COD_PART_CONSG = System.Convert.ToString(spedObj.CodPartConsg);
			COD_PART_RED = System.Convert.ToString(spedObj.CodPartRed);
			COD_MUN_ORIG = System.Convert.ToString(spedObj.CodMunOrig);
			COD_MUN_DEST = System.Convert.ToString(spedObj.CodMunDest);
			OTM = System.Convert.ToString(spedObj.Otm);
			IND_NAT_FRT = System.Convert.ToString(spedObj.IndNatFrt);
			
			// VL_LIQ_FRT is read from spedObj like the other amounts.
			decimal n=System.Convert.ToDecimal(spedObj.VlLiqFrt);
			
			// Each amount is wrapped in a decimal? that has a value, so after this constructor all
			// five amount properties hold a value even though their type allows null.
			VL_LIQ_FRT = new decimal?(n);
			VL_GRIS = new decimal?(System.Convert.ToDecimal(spedObj.VlGris));
			VL_PDG = new decimal?(System.Convert.ToDecimal(spedObj.VlPdg));
			VL_OUT = new decimal?(System.Convert.ToDecimal(spedObj.VlOut));
			VL_FRT = new decimal?(System.Convert.ToDecimal(spedObj.VlFrt));
			VEIC_ID = System.Convert.ToString(spedObj.VeicId);
			UF_ID = System.Convert.ToString(spedObj.UfId);
		}
	}
}
