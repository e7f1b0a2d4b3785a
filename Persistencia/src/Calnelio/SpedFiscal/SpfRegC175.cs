/*
 * Holds one C175 record as flat properties matching the [dbo].[SpfRegC175] columns. It has an
 * empty constructor for row mapping and one that copies a parsed RegistroC175.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC175
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_VEIC_OPER { get; set; }
        public string CNPJ { get; set; }
        public string UF { get; set; }
        public string CHASSI_VEIC { get; set; }

        public SpfRegC175() { }

        /// <summary>
        /// Sets ID to 0 because the database assigns it on insert. Each record field passes through
        /// Convert.ToString, so a value of any type is stored as its text form.
        /// </summary>
        public SpfRegC175(RegistroC175 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.IND_VEIC_OPER = Convert.ToString(spedObj.IndVeicOper);
            this.CNPJ = Convert.ToString(spedObj.Cnpj);
            this.UF = Convert.ToString(spedObj.Uf);
            this.CHASSI_VEIC = Convert.ToString(spedObj.ChassiVeic);
        }
    }
}
