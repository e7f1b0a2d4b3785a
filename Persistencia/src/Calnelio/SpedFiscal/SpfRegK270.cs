/*
 * Holds one K270 register record as the key fields ID, ID_PAI, LINHA and HASH plus the register's
 * own values. One constructor leaves every property at its default. The other copies a FiscalBr
 * RegistroK270 and takes the parent ID, hash and line from the caller.
 */
using System;
using FiscalBr.EFDFiscal.BlocoK; // BlocoK

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK270
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public DateTime? DT_INI_AP { get; set; }
        public DateTime? DT_FIN_AP { get; set; }
        public string COD_OP_OS { get; set; }
        public string COD_ITEM { get; set; }
        public decimal? QTD_COR_POS { get; set; }
        public decimal? QTD_COR_NEG { get; set; }
        public string ORIGEM { get; set; }

        public SpfRegK270() { }

        public SpfRegK270(RegistroK270 spedObj, long idPai, long hash, long linha)
        {
            // ID is always 0 here; it is not taken from the source record.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            // Convert.ToDateTime and Convert.ToDecimal turn null into DateTime.MinValue and 0, so
            // after this constructor these nullable properties hold those values instead of null.
            DT_INI_AP = Convert.ToDateTime(spedObj.DtIniAP);
            DT_FIN_AP = Convert.ToDateTime(spedObj.DtFinAP);
            COD_OP_OS = Convert.ToString(spedObj.CodOpOs);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            QTD_COR_POS = Convert.ToDecimal(spedObj.QtdCorPos);
            QTD_COR_NEG = Convert.ToDecimal(spedObj.QtdCorNeg);
            ORIGEM = Convert.ToString(spedObj.Origem);
        }
    }
}
