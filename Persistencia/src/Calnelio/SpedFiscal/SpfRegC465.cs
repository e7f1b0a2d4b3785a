/*
 * Holds one SpfRegC465 row, built from a parsed FiscalBr RegistroC465 record together with its
 * parent id, hash and line number. REG, CHV_CFE and NUM_CCF are copied as strings, and ID stays 0.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
    using System;
    using Modelo;
    using FiscalBr.EFDFiscal.BlocoC;
    using FiscalBr.EFDFiscal.BlocoD;
    using Microsoft.Data.SqlClient;

    public class SpfRegC465
    {
        public long ID { get; set; } = 0;
        public long ID_PAI { get; set; } = 0;
        public long LINHA { get; set; } = 0;
        public long HASH { get; set; } = 0;
        public string REG { get; set; } = null;

        public string CHV_CFE { get; set; } = null;

        public string NUM_CCF { get; set; } = null;

        public SpfRegC465() { }
        /// <summary>
        /// idPai, hash and linha are stored unchanged. Only the three record fields pass through
        /// Convert.ToString.
        /// </summary>
        public SpfRegC465(FiscalBr.EFDFiscal.BlocoC.RegistroC465 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.CHV_CFE = Convert.ToString(spedObj.ChvCfe);
            this.NUM_CCF = Convert.ToString(spedObj.NumCcf);
        }
    }
}
