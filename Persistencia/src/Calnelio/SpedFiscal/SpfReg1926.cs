/*
 * Holds one register 1926 entry of the EFD fiscal file as a flat object whose properties match
 * table columns. A second constructor copies the parsed FiscalBr Registro1926 values and attaches
 * the parent ID, hash and line position supplied by the caller.
 */
using System;
using Modelo;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1926
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public String REG { get; set; }
        public String COD_OR { get; set; }
        public decimal? VL_OR { get; set; }
        public DateTime? DT_VCTO { get; set; }
        public String COD_REC { get; set; }
        public String NUM_PROC { get; set; }
        public String IND_PROC { get; set; }
        public String PROCESSO { get; set; }
        public String TXT_COMPL { get; set; }
        public String MES_REF { get; set; }
        public SpfReg1926() { }
        public SpfReg1926(FiscalBr.EFDFiscal.Bloco1.Registro1926 spedObj, long idPai, long hash, long linha)
        {
            // ID starts at 0 instead of coming from the source object.
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_OR = Convert.ToString(spedObj.CodOr);
            // Convert.ToDecimal always produces a value, so VL_OR is never null after this
            // constructor despite its nullable type.
            this.VL_OR = Convert.ToDecimal(spedObj.VlOr);
            this.DT_VCTO = spedObj.DtVcto;
            this.COD_REC = Convert.ToString(spedObj.CodRec);
            this.NUM_PROC = Convert.ToString(spedObj.NumProc);
            this.IND_PROC = Convert.ToString(spedObj.IndProc);
            // PROCESSO is not read from the source object and starts as an empty string.
            this.PROCESSO = String.Empty;
            this.TXT_COMPL = Convert.ToString(spedObj.TxtCompl);
            this.MES_REF = Convert.ToString(spedObj.MesRef);
        }

    }
}
