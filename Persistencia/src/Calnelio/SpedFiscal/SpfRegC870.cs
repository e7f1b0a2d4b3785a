/*
 * Holds one C870 record in the same shape as its table row, with parent ID, line number and hash
 * kept alongside the record's own fields. The empty constructor suits mapping from rows. The other
 * constructor copies a FiscalBr RegistroC870 and leaves ID at zero until the database assigns it.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC870
    {
        #region Campos

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_ITEM { get; set; }
        public decimal? QTD { get; set; }
        public string UNID { get; set; }
        public string CST_ICMS { get; set; }
        public string CFOP { get; set; }

        #endregion

        public SpfRegC870() { }

        public SpfRegC870(RegistroC870 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            // Convert.ToDecimal returns a non-nullable decimal, so this constructor always sets
            // QTD even though the property can hold null.
            QTD = Convert.ToDecimal(spedObj.Qtd);
            UNID = Convert.ToString(spedObj.Unid);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
        }
    }
}
