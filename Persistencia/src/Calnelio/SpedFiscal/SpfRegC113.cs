/*
 * Holds one C113 record of an EFD Fiscal file as a flat object with one property per table column,
 * plus ID_PAI, LINHA and HASH, which the caller supplies.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC113
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_OPER { get; set; }
        public string IND_EMIT { get; set; }
        public string COD_PART { get; set; }
        public string COD_MOD { get; set; }
        public string SER { get; set; }
        public string SUB { get; set; }
        public string NUM_DOC { get; set; }
        public DateTime? DT_DOC { get; set; }
        public string CHV_DOCE { get; set; }


        public SpfRegC113() { }

        /// <summary>
        /// Copies the fields of a FiscalBr RegistroC113 into the matching properties. ID starts at
        /// 0, and idPai, hash and linha come from the caller rather than from spedObj. CHV_DOCE is
        /// always set to an empty string, whatever spedObj holds, and DT_DOC takes spedObj.DtDoc
        /// unchanged.
        /// </summary>
        public SpfRegC113(FiscalBr.EFDFiscal.BlocoC.RegistroC113 spedObj,
            long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.IND_OPER = Convert.ToString(spedObj.IndOper);
            this.IND_EMIT = Convert.ToString(spedObj.IndEmit);
            this.COD_PART = Convert.ToString(spedObj.CodPart);
            this.COD_MOD = Convert.ToString(spedObj.CodMod);
            this.SER = Convert.ToString(spedObj.Ser);
            this.SUB = Convert.ToString(spedObj.Sub);
            this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
            this.DT_DOC = spedObj.DtDoc;
            this.CHV_DOCE = string.Empty;
        }
    }
}
