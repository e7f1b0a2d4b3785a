/*
 * Holds one C191 record parsed by FiscalBr as a flat row with the same ID, ID_PAI, LINHA and HASH
 * layout as SpfRegC190. The second constructor copies three decimal amounts from a RegistroC191.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC191
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }

        public string? REG { get; set; }

        public decimal? VL_FCP_OP { get; set; }
        public decimal? VL_FCP_ST { get; set; }
        public decimal? VL_FCP_RET { get; set; }

        public SpfRegC191() { }
        public SpfRegC191(RegistroC191 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            REG = Convert.ToString(spedObj.Reg);

            // Convert.ToDecimal(object) yields 0 for a null source value, so a missing nullable
            // amount is stored as 0.
            VL_FCP_OP = Convert.ToDecimal(spedObj.VlFcpOp);
            VL_FCP_ST = Convert.ToDecimal(spedObj.VlFcpSt);
            VL_FCP_RET = Convert.ToDecimal(spedObj.VlFcpRet);
        }
    }
}
