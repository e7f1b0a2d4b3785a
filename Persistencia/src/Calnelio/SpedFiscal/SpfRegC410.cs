/*
 * Holds one SpfRegC410 row in memory and can be built from a RegistroC410 with its parent ID, hash
 * and line number, ready for SpfRegC410DAL.Incluir.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC410
    {
        public long  ID { get; set; }
        public long  ID_PAI { get; set; }
        public long  LINHA { get; set; }
        public long  HASH { get; set; }
        public string  REG { get; set; }
        public decimal?  VL_PIS { get; set; }
        public decimal?  VL_COFINS { get; set; }

            public SpfRegC410 ()
            {
            }

            public SpfRegC410(RegistroC410 spedObj, long idPai, long hash, long linha)
            {
                // ID starts at 0 because Incluir never sends it and the table assigns the key.
                this.ID = 0;
                this.ID_PAI = idPai;
                this.LINHA = linha;
                this.HASH = hash;
                this.REG = Convert.ToString(spedObj.Reg);
                this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
                this.VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
            }


    }
}
