using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Essa classe deve ser sobreposta na Models\Calnelio\SpedFiscalBll\SpfRegC197.cs
    /// para aumentar funcionalidade do objeto que foi gerado pelo CodeMaid.
    /// </summary>
    public class SpfRegC197
    {
        public long ID { get; set; }

        public long ID_PAI { get; set; }

        public long LINHA { get; set; }

        public long HASH { get; set; }

        public string REG { get; set; }

        public string COD_AJ { get; set; }

        public string DESCR_COMPL_AJ { get; set; }

        public string COD_ITEM { get; set; }

        public decimal? VL_BC_ICMS { get; set; }

        public decimal? ALIQ_ICMS { get; set; }

        public decimal? VL_ICMS { get; set; }

        public decimal? VL_OUTROS { get; set; }

        public SpfRegC197()
		{
		}

		/// <summary>
		/// Esse construtor deve ser sobreposto na Models\Calnelio\SpedFiscalBll\SpfRegC197.cs
		/// para aumentar funcionalidade do objeto que foi gerado pelo CodeMaid.
		/// </summary>
		/// <param name="spedObj"></param>
		public SpfRegC197(RegistroC197 spedObj, long idPai, long hash, long linha)
        {
            // ID 0 marks a record not yet stored; the identity is assigned on insert.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_AJ = Convert.ToString(spedObj.CodAj);
            DESCR_COMPL_AJ = Convert.ToString(spedObj.DescrComplAj);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            // Convert.ToDecimal turns a null source into 0, so these nullable fields are never
            // null when built from a register and a missing value is stored as 0 instead of NULL.
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            VL_OUTROS = Convert.ToDecimal(spedObj.VlOutros);
        }
    }
}
