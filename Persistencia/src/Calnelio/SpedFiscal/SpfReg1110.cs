/*
 * Holds one row of a 1110 record for persistence. The parameterless constructor leaves every
 * property at its default. The other constructor copies fields from a FiscalBr Registro1110 and
 * takes parent id, hash and line number from the caller.
 */
using System;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1110
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_PART { get; set; }
        public string COD_MOD { get; set; }
        public string SER { get; set; }
        public string NUM_DOC { get; set; }
        public DateTime? DT_DOC { get; set; }
        public string CHV_NFE { get; set; }
        public string NR_MEMO { get; set; }
        public decimal? QTD { get; set; }
        public string UNID { get; set; }

        public SpfReg1110() { }

        public SpfReg1110(Registro1110 spedObj, long idPai, long hash, long linha)
        {
            // ID starts at 0. The three bookkeeping values come from the arguments, not from
            // spedObj.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            REG = Convert.ToString(spedObj.Reg);
            COD_PART = Convert.ToString(spedObj.CodPart);
            COD_MOD = Convert.ToString(spedObj.CodMod);
            SER = string.Empty; // Registro1110 não possui SER
            NUM_DOC = Convert.ToString(spedObj.NumDoc);
            DT_DOC = spedObj.DtDoc;
            CHV_NFE = Convert.ToString(spedObj.ChvNfe);
            NR_MEMO = string.Empty; // Registro1110 não possui NR_MEMO
            // QTD is always assigned a value here, never null, because Convert.ToDecimal returns a
            // non-nullable decimal.
            QTD = Convert.ToDecimal(spedObj.Qtd);
            UNID = Convert.ToString(spedObj.Unid);
        }
    }
}
